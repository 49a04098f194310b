namespace com.ibm.wbimonitor.addin.excel.Forms
{
    partial class AlertConfiguration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabColumns = new System.Windows.Forms.TabPage();
            this.tabFilters = new System.Windows.Forms.TabPage();
            this.tabTime = new System.Windows.Forms.TabPage();
            this.tabView = new System.Windows.Forms.TabPage();
            this.labelColumns = new System.Windows.Forms.Label();
            this.listColumns = new System.Windows.Forms.CheckedListBox();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.groupFilters = new System.Windows.Forms.GroupBox();
            this.comboField = new System.Windows.Forms.ComboBox();
            this.comboOperator = new System.Windows.Forms.ComboBox();
            this.textValue = new System.Windows.Forms.TextBox();
            this.checkCase = new System.Windows.Forms.CheckBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.listFilters = new System.Windows.Forms.ListView();
            this.headerEnabled = new System.Windows.Forms.ColumnHeader();
            this.headerField = new System.Windows.Forms.ColumnHeader();
            this.headerOperator = new System.Windows.Forms.ColumnHeader();
            this.headerValue = new System.Windows.Forms.ColumnHeader();
            this.headerCase = new System.Windows.Forms.ColumnHeader();
            this.groupRead = new System.Windows.Forms.GroupBox();
            this.radioRead = new System.Windows.Forms.RadioButton();
            this.radioUnread = new System.Windows.Forms.RadioButton();
            this.radioBoth = new System.Windows.Forms.RadioButton();
            this.groupTime = new System.Windows.Forms.GroupBox();
            this.labelType = new System.Windows.Forms.Label();
            this.comboType = new System.Windows.Forms.ComboBox();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.comboPeriod = new System.Windows.Forms.ComboBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.textAmount = new System.Windows.Forms.TextBox();
            this.labelFrom = new System.Windows.Forms.Label();
            this.pickerFrom = new System.Windows.Forms.DateTimePicker();
            this.labelTo = new System.Windows.Forms.Label();
            this.pickerTo = new System.Windows.Forms.DateTimePicker();
            this.labelLimit = new System.Windows.Forms.Label();
            this.labelRead = new System.Windows.Forms.Label();
            this.buttonReadBack = new System.Windows.Forms.Button();
            this.buttonReadFore = new System.Windows.Forms.Button();
            this.labelUnread = new System.Windows.Forms.Label();
            this.buttonUnreadBack = new System.Windows.Forms.Button();
            this.buttonUnreadFore = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabColumns.SuspendLayout();
            this.tabFilters.SuspendLayout();
            this.tabTime.SuspendLayout();
            this.tabView.SuspendLayout();
            this.groupFilters.SuspendLayout();
            this.groupRead.SuspendLayout();
            this.groupTime.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabColumns);
            this.tabControl.Controls.Add(this.tabFilters);
            this.tabControl.Controls.Add(this.tabTime);
            this.tabControl.Controls.Add(this.tabView);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(560, 330);
            this.tabControl.TabIndex = 0;
            // 
            // tabColumns
            // 
            this.tabColumns.Controls.Add(this.labelColumns);
            this.tabColumns.Controls.Add(this.listColumns);
            this.tabColumns.Controls.Add(this.buttonUp);
            this.tabColumns.Controls.Add(this.buttonDown);
            this.tabColumns.Location = new System.Drawing.Point(4, 22);
            this.tabColumns.Name = "tabColumns";
            this.tabColumns.Padding = new System.Windows.Forms.Padding(3);
            this.tabColumns.Size = new System.Drawing.Size(552, 304);
            this.tabColumns.TabIndex = 0;
            this.tabColumns.UseVisualStyleBackColor = true;
            // 
            // tabFilters
            // 
            this.tabFilters.Controls.Add(this.groupFilters);
            this.tabFilters.Controls.Add(this.groupRead);
            this.tabFilters.Location = new System.Drawing.Point(4, 22);
            this.tabFilters.Name = "tabFilters";
            this.tabFilters.Padding = new System.Windows.Forms.Padding(3);
            this.tabFilters.Size = new System.Drawing.Size(552, 304);
            this.tabFilters.TabIndex = 1;
            this.tabFilters.UseVisualStyleBackColor = true;
            // 
            // tabTime
            // 
            this.tabTime.Controls.Add(this.groupTime);
            this.tabTime.Location = new System.Drawing.Point(4, 22);
            this.tabTime.Name = "tabTime";
            this.tabTime.Padding = new System.Windows.Forms.Padding(3);
            this.tabTime.Size = new System.Drawing.Size(552, 304);
            this.tabTime.TabIndex = 2;
            this.tabTime.UseVisualStyleBackColor = true;
            // 
            // tabView
            // 
            this.tabView.Controls.Add(this.labelRead);
            this.tabView.Controls.Add(this.buttonReadBack);
            this.tabView.Controls.Add(this.buttonReadFore);
            this.tabView.Controls.Add(this.labelUnread);
            this.tabView.Controls.Add(this.buttonUnreadBack);
            this.tabView.Controls.Add(this.buttonUnreadFore);
            this.tabView.Location = new System.Drawing.Point(4, 22);
            this.tabView.Name = "tabView";
            this.tabView.Padding = new System.Windows.Forms.Padding(3);
            this.tabView.Size = new System.Drawing.Size(552, 304);
            this.tabView.TabIndex = 3;
            this.tabView.UseVisualStyleBackColor = true;
            // 
            // labelColumns
            // 
            this.labelColumns.AutoSize = true;
            this.labelColumns.Location = new System.Drawing.Point(12, 12);
            this.labelColumns.Name = "labelColumns";
            this.labelColumns.TabIndex = 0;
            // 
            // listColumns
            // 
            this.listColumns.CheckOnClick = true;
            this.listColumns.Location = new System.Drawing.Point(12, 32);
            this.listColumns.Name = "listColumns";
            this.listColumns.Size = new System.Drawing.Size(300, 260);
            this.listColumns.TabIndex = 1;
            // 
            // buttonUp
            // 
            this.buttonUp.Location = new System.Drawing.Point(330, 32);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.TabIndex = 2;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Location = new System.Drawing.Point(330, 64);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.TabIndex = 3;
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // groupFilters
            // 
            this.groupFilters.Controls.Add(this.comboField);
            this.groupFilters.Controls.Add(this.comboOperator);
            this.groupFilters.Controls.Add(this.textValue);
            this.groupFilters.Controls.Add(this.checkCase);
            this.groupFilters.Controls.Add(this.buttonAdd);
            this.groupFilters.Controls.Add(this.buttonRemove);
            this.groupFilters.Controls.Add(this.listFilters);
            this.groupFilters.Location = new System.Drawing.Point(6, 6);
            this.groupFilters.Name = "groupFilters";
            this.groupFilters.Size = new System.Drawing.Size(540, 230);
            this.groupFilters.TabIndex = 0;
            this.groupFilters.TabStop = false;
            // 
            // comboField
            // 
            this.comboField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboField.Location = new System.Drawing.Point(10, 22);
            this.comboField.Name = "comboField";
            this.comboField.Size = new System.Drawing.Size(130, 21);
            this.comboField.TabIndex = 0;
            // 
            // comboOperator
            // 
            this.comboOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOperator.Location = new System.Drawing.Point(146, 22);
            this.comboOperator.Name = "comboOperator";
            this.comboOperator.Size = new System.Drawing.Size(130, 21);
            this.comboOperator.TabIndex = 1;
            // 
            // textValue
            // 
            this.textValue.Location = new System.Drawing.Point(282, 22);
            this.textValue.Name = "textValue";
            this.textValue.Size = new System.Drawing.Size(140, 20);
            this.textValue.TabIndex = 2;
            // 
            // checkCase
            // 
            this.checkCase.AutoSize = true;
            this.checkCase.Location = new System.Drawing.Point(430, 24);
            this.checkCase.Name = "checkCase";
            this.checkCase.TabIndex = 3;
            this.checkCase.UseVisualStyleBackColor = true;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(10, 50);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(110, 50);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.TabIndex = 5;
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // listFilters
            // 
            this.listFilters.CheckBoxes = true;
            this.listFilters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerEnabled,
            this.headerField,
            this.headerOperator,
            this.headerValue,
            this.headerCase});
            this.listFilters.FullRowSelect = true;
            this.listFilters.HideSelection = false;
            this.listFilters.Location = new System.Drawing.Point(10, 82);
            this.listFilters.Name = "listFilters";
            this.listFilters.Size = new System.Drawing.Size(520, 138);
            this.listFilters.TabIndex = 6;
            this.listFilters.UseCompatibleStateImageBehavior = false;
            this.listFilters.View = System.Windows.Forms.View.Details;
            // 
            // headerEnabled
            // 
            this.headerEnabled.Width = 60;
            // 
            // headerField
            // 
            this.headerField.Width = 110;
            // 
            // headerOperator
            // 
            this.headerOperator.Width = 120;
            // 
            // headerValue
            // 
            this.headerValue.Width = 140;
            // 
            // headerCase
            // 
            this.headerCase.Width = 70;
            // 
            // groupRead
            // 
            this.groupRead.Controls.Add(this.radioRead);
            this.groupRead.Controls.Add(this.radioUnread);
            this.groupRead.Controls.Add(this.radioBoth);
            this.groupRead.Location = new System.Drawing.Point(6, 242);
            this.groupRead.Name = "groupRead";
            this.groupRead.Size = new System.Drawing.Size(540, 50);
            this.groupRead.TabIndex = 1;
            this.groupRead.TabStop = false;
            // 
            // radioRead
            // 
            this.radioRead.AutoSize = true;
            this.radioRead.Location = new System.Drawing.Point(10, 20);
            this.radioRead.Name = "radioRead";
            this.radioRead.TabIndex = 0;
            this.radioRead.TabStop = true;
            this.radioRead.UseVisualStyleBackColor = true;
            // 
            // radioUnread
            // 
            this.radioUnread.AutoSize = true;
            this.radioUnread.Location = new System.Drawing.Point(180, 20);
            this.radioUnread.Name = "radioUnread";
            this.radioUnread.TabIndex = 1;
            this.radioUnread.TabStop = true;
            this.radioUnread.UseVisualStyleBackColor = true;
            // 
            // radioBoth
            // 
            this.radioBoth.AutoSize = true;
            this.radioBoth.Location = new System.Drawing.Point(350, 20);
            this.radioBoth.Name = "radioBoth";
            this.radioBoth.TabIndex = 2;
            this.radioBoth.TabStop = true;
            this.radioBoth.UseVisualStyleBackColor = true;
            // 
            // groupTime
            // 
            this.groupTime.Controls.Add(this.labelType);
            this.groupTime.Controls.Add(this.comboType);
            this.groupTime.Controls.Add(this.labelPeriod);
            this.groupTime.Controls.Add(this.comboPeriod);
            this.groupTime.Controls.Add(this.labelAmount);
            this.groupTime.Controls.Add(this.textAmount);
            this.groupTime.Controls.Add(this.labelFrom);
            this.groupTime.Controls.Add(this.pickerFrom);
            this.groupTime.Controls.Add(this.labelTo);
            this.groupTime.Controls.Add(this.pickerTo);
            this.groupTime.Controls.Add(this.labelLimit);
            this.groupTime.Location = new System.Drawing.Point(6, 6);
            this.groupTime.Name = "groupTime";
            this.groupTime.Size = new System.Drawing.Size(540, 290);
            this.groupTime.TabIndex = 0;
            this.groupTime.TabStop = false;
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(10, 25);
            this.labelType.Name = "labelType";
            this.labelType.TabIndex = 0;
            // 
            // comboType
            // 
            this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboType.Location = new System.Drawing.Point(130, 22);
            this.comboType.Name = "comboType";
            this.comboType.Size = new System.Drawing.Size(200, 21);
            this.comboType.TabIndex = 1;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // labelPeriod
            // 
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new System.Drawing.Point(10, 55);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.TabIndex = 2;
            // 
            // comboPeriod
            // 
            this.comboPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPeriod.Location = new System.Drawing.Point(130, 52);
            this.comboPeriod.Name = "comboPeriod";
            this.comboPeriod.Size = new System.Drawing.Size(200, 21);
            this.comboPeriod.TabIndex = 3;
            // 
            // labelAmount
            // 
            this.labelAmount.AutoSize = true;
            this.labelAmount.Location = new System.Drawing.Point(10, 85);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.TabIndex = 4;
            // 
            // textAmount
            // 
            this.textAmount.Location = new System.Drawing.Point(130, 82);
            this.textAmount.Name = "textAmount";
            this.textAmount.Size = new System.Drawing.Size(80, 20);
            this.textAmount.TabIndex = 5;
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(10, 115);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.TabIndex = 6;
            // 
            // pickerFrom
            // 
            this.pickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.pickerFrom.Location = new System.Drawing.Point(130, 112);
            this.pickerFrom.Name = "pickerFrom";
            this.pickerFrom.Size = new System.Drawing.Size(200, 20);
            this.pickerFrom.TabIndex = 7;
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(10, 145);
            this.labelTo.Name = "labelTo";
            this.labelTo.TabIndex = 8;
            // 
            // pickerTo
            // 
            this.pickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.pickerTo.Location = new System.Drawing.Point(130, 142);
            this.pickerTo.Name = "pickerTo";
            this.pickerTo.Size = new System.Drawing.Size(200, 20);
            this.pickerTo.TabIndex = 9;
            // 
            // labelLimit
            // 
            this.labelLimit.AutoSize = false;
            this.labelLimit.Location = new System.Drawing.Point(10, 178);
            this.labelLimit.Size = new System.Drawing.Size(520, 100);
            this.labelLimit.Name = "labelLimit";
            this.labelLimit.TabIndex = 10;
            // 
            // labelRead
            // 
            this.labelRead.Location = new System.Drawing.Point(12, 20);
            this.labelRead.Name = "labelRead";
            this.labelRead.Size = new System.Drawing.Size(200, 24);
            this.labelRead.TabIndex = 0;
            this.labelRead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonReadBack
            // 
            this.buttonReadBack.Location = new System.Drawing.Point(230, 20);
            this.buttonReadBack.Name = "buttonReadBack";
            this.buttonReadBack.TabIndex = 1;
            this.buttonReadBack.Size = new System.Drawing.Size(40, 24);
            this.buttonReadBack.UseVisualStyleBackColor = false;
            this.buttonReadBack.Click += new System.EventHandler(this.buttonColour_Click);
            // 
            // buttonReadFore
            // 
            this.buttonReadFore.Location = new System.Drawing.Point(280, 20);
            this.buttonReadFore.Name = "buttonReadFore";
            this.buttonReadFore.TabIndex = 2;
            this.buttonReadFore.Size = new System.Drawing.Size(40, 24);
            this.buttonReadFore.UseVisualStyleBackColor = false;
            this.buttonReadFore.Click += new System.EventHandler(this.buttonColour_Click);
            // 
            // labelUnread
            // 
            this.labelUnread.Location = new System.Drawing.Point(12, 56);
            this.labelUnread.Name = "labelUnread";
            this.labelUnread.Size = new System.Drawing.Size(200, 24);
            this.labelUnread.TabIndex = 3;
            this.labelUnread.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonUnreadBack
            // 
            this.buttonUnreadBack.Location = new System.Drawing.Point(230, 56);
            this.buttonUnreadBack.Name = "buttonUnreadBack";
            this.buttonUnreadBack.TabIndex = 4;
            this.buttonUnreadBack.Size = new System.Drawing.Size(40, 24);
            this.buttonUnreadBack.UseVisualStyleBackColor = false;
            this.buttonUnreadBack.Click += new System.EventHandler(this.buttonColour_Click);
            // 
            // buttonUnreadFore
            // 
            this.buttonUnreadFore.Location = new System.Drawing.Point(280, 56);
            this.buttonUnreadFore.Name = "buttonUnreadFore";
            this.buttonUnreadFore.TabIndex = 5;
            this.buttonUnreadFore.Size = new System.Drawing.Size(40, 24);
            this.buttonUnreadFore.UseVisualStyleBackColor = false;
            this.buttonUnreadFore.Click += new System.EventHandler(this.buttonColour_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelButtons.Location = new System.Drawing.Point(0, 330);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(560, 35);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(0, 0);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 0;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(0, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // AlertConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(560, 365);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlertConfiguration";
            this.RightToLeftLayout = true;
            this.Text = "AlertConfiguration";
            this.tabControl.ResumeLayout(false);
            this.tabColumns.ResumeLayout(false);
            this.tabColumns.PerformLayout();
            this.tabFilters.ResumeLayout(false);
            this.tabFilters.PerformLayout();
            this.tabTime.ResumeLayout(false);
            this.tabTime.PerformLayout();
            this.tabView.ResumeLayout(false);
            this.tabView.PerformLayout();
            this.groupFilters.ResumeLayout(false);
            this.groupFilters.PerformLayout();
            this.groupRead.ResumeLayout(false);
            this.groupRead.PerformLayout();
            this.groupTime.ResumeLayout(false);
            this.groupTime.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
