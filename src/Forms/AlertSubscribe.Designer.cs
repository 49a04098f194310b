namespace com.ibm.wbimonitor.addin.excel.Forms
{
    partial class AlertSubscribe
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
            this.labelInfo = new System.Windows.Forms.Label();
            this.gridSubscriptions = new System.Windows.Forms.DataGridView();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnEmail = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnPager = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnDashboard = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnCell = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.panelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridSubscriptions)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelInfo.Location = new System.Drawing.Point(0, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Padding = new System.Windows.Forms.Padding(6);
            this.labelInfo.Size = new System.Drawing.Size(700, 76);
            this.labelInfo.TabIndex = 0;
            // 
            // gridSubscriptions
            // 
            this.gridSubscriptions.AllowUserToAddRows = false;
            this.gridSubscriptions.AllowUserToDeleteRows = false;
            this.gridSubscriptions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.columnDescription,
            this.columnCategory,
            this.columnEmail,
            this.columnPager,
            this.columnDashboard,
            this.columnCell});
            this.gridSubscriptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSubscriptions.Location = new System.Drawing.Point(0, 76);
            this.gridSubscriptions.Name = "gridSubscriptions";
            this.gridSubscriptions.RowHeadersVisible = false;
            this.gridSubscriptions.Size = new System.Drawing.Size(700, 189);
            this.gridSubscriptions.TabIndex = 1;
            // 
            // columnName
            // 
            this.columnName.Name = "columnName";
            this.columnName.ReadOnly = true;
            this.columnName.Width = 120;
            // 
            // columnDescription
            // 
            this.columnDescription.Name = "columnDescription";
            this.columnDescription.ReadOnly = true;
            this.columnDescription.Width = 240;
            // 
            // columnCategory
            // 
            this.columnCategory.Name = "columnCategory";
            this.columnCategory.ReadOnly = true;
            this.columnCategory.Width = 120;
            // 
            // columnEmail
            // 
            this.columnEmail.Name = "columnEmail";
            this.columnEmail.Width = 55;
            // 
            // columnPager
            // 
            this.columnPager.Name = "columnPager";
            this.columnPager.Width = 55;
            // 
            // columnDashboard
            // 
            this.columnDashboard.Name = "columnDashboard";
            this.columnDashboard.Width = 70;
            // 
            // columnCell
            // 
            this.columnCell.Name = "columnCell";
            this.columnCell.Width = 40;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelButtons.Location = new System.Drawing.Point(0, 265);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(700, 35);
            this.panelButtons.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 0;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // AlertSubscribe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(700, 300);
            this.Controls.Add(this.gridSubscriptions);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.panelButtons);
            this.Name = "AlertSubscribe";
            this.RightToLeftLayout = true;
            this.Text = "AlertSubscribe";
            this.Load += new System.EventHandler(this.AlertSubscribe_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridSubscriptions)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
