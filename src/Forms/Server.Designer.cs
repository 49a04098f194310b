namespace com.ibm.wbimonitor.addin.excel.Forms
{
    partial class Server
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
            this.tabConnection = new System.Windows.Forms.TabPage();
            this.tabFormatters = new System.Windows.Forms.TabPage();
            this.tabMisc = new System.Windows.Forms.TabPage();
            this.connectionTable = new System.Windows.Forms.TableLayoutPanel();
            this.addressLabel = new System.Windows.Forms.Label();
            this.addressText = new System.Windows.Forms.TextBox();
            this.userLabel = new System.Windows.Forms.Label();
            this.userText = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordText = new System.Windows.Forms.TextBox();
            this.timeoutLabel = new System.Windows.Forms.Label();
            this.timeoutText = new System.Windows.Forms.TextBox();
            this.timeoutUnit = new System.Windows.Forms.Label();
            this.refreshLabel = new System.Windows.Forms.Label();
            this.refreshText = new System.Windows.Forms.TextBox();
            this.refreshUnit = new System.Windows.Forms.Label();
            this.refreshCheck = new System.Windows.Forms.CheckBox();
            this.pageSizeLabel = new System.Windows.Forms.Label();
            this.pageSizeText = new System.Windows.Forms.TextBox();
            this.testButton = new System.Windows.Forms.Button();
            this.formatTable = new System.Windows.Forms.TableLayoutPanel();
            this.formatHeading = new System.Windows.Forms.Label();
            this.stringLabel = new System.Windows.Forms.Label();
            this.stringText = new System.Windows.Forms.TextBox();
            this.stringExample = new System.Windows.Forms.Label();
            this.booleanLabel = new System.Windows.Forms.Label();
            this.booleanText = new System.Windows.Forms.TextBox();
            this.booleanExample = new System.Windows.Forms.Label();
            this.decimalLabel = new System.Windows.Forms.Label();
            this.decimalText = new System.Windows.Forms.TextBox();
            this.decimalExample = new System.Windows.Forms.Label();
            this.integerLabel = new System.Windows.Forms.Label();
            this.integerText = new System.Windows.Forms.TextBox();
            this.integerExample = new System.Windows.Forms.Label();
            this.dateLabel = new System.Windows.Forms.Label();
            this.dateText = new System.Windows.Forms.TextBox();
            this.dateExample = new System.Windows.Forms.Label();
            this.timeLabel = new System.Windows.Forms.Label();
            this.timeText = new System.Windows.Forms.TextBox();
            this.timeExample = new System.Windows.Forms.Label();
            this.dateTimeLabel = new System.Windows.Forms.Label();
            this.dateTimeText = new System.Windows.Forms.TextBox();
            this.dateTimeExample = new System.Windows.Forms.Label();
            this.durationLabel = new System.Windows.Forms.Label();
            this.durationText = new System.Windows.Forms.TextBox();
            this.durationExample = new System.Windows.Forms.Label();
            this.defaultsButton = new System.Windows.Forms.Button();
            this.miscTable = new System.Windows.Forms.TableLayoutPanel();
            this.traceIntro = new System.Windows.Forms.Label();
            this.traceLabel = new System.Windows.Forms.Label();
            this.traceCombo = new System.Windows.Forms.ComboBox();
            this.logFolderLabel = new System.Windows.Forms.Label();
            this.logFolderText = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabConnection.SuspendLayout();
            this.tabFormatters.SuspendLayout();
            this.tabMisc.SuspendLayout();
            this.connectionTable.SuspendLayout();
            this.formatTable.SuspendLayout();
            this.miscTable.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Name = "tabControl";
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Size = new System.Drawing.Size(480, 300);
            // 
            // tabConnection
            // 
            this.tabConnection.Name = "tabConnection";
            this.tabConnection.Size = new System.Drawing.Size(472, 274);
            this.tabControl.Controls.Add(this.tabConnection);
            // 
            // tabFormatters
            // 
            this.tabFormatters.Name = "tabFormatters";
            this.tabFormatters.Size = new System.Drawing.Size(472, 274);
            this.tabControl.Controls.Add(this.tabFormatters);
            // 
            // tabMisc
            // 
            this.tabMisc.Name = "tabMisc";
            this.tabMisc.Size = new System.Drawing.Size(472, 274);
            this.tabControl.Controls.Add(this.tabMisc);
            // 
            // connectionTable
            // 
            this.connectionTable.Name = "connectionTable";
            this.connectionTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectionTable.Size = new System.Drawing.Size(472, 274);
            this.connectionTable.Padding = new System.Windows.Forms.Padding(6);
            this.connectionTable.ColumnCount = 3;
            this.connectionTable.RowCount = 9;
            this.connectionTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.connectionTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.connectionTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tabConnection.Controls.Add(this.connectionTable);
            // 
            // addressLabel
            // 
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.AutoSize = true;
            this.addressLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.connectionTable.Controls.Add(this.addressLabel, 0, 0);
            // 
            // addressText
            // 
            this.addressText.Name = "addressText";
            this.addressText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectionTable.Controls.Add(this.addressText, 1, 0);
            // 
            // userLabel
            // 
            this.userLabel.Name = "userLabel";
            this.userLabel.AutoSize = true;
            this.userLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.connectionTable.Controls.Add(this.userLabel, 0, 1);
            // 
            // userText
            // 
            this.userText.Name = "userText";
            this.userText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectionTable.Controls.Add(this.userText, 1, 1);
            // 
            // passwordLabel
            // 
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.passwordLabel.Text = "Password";
            this.connectionTable.Controls.Add(this.passwordLabel, 0, 2);
            // 
            // passwordText
            // 
            this.passwordText.Name = "passwordText";
            this.passwordText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.passwordText.UseSystemPasswordChar = true;
            this.connectionTable.Controls.Add(this.passwordText, 1, 2);
            // 
            // timeoutLabel
            // 
            this.timeoutLabel.Name = "timeoutLabel";
            this.timeoutLabel.AutoSize = true;
            this.timeoutLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.connectionTable.Controls.Add(this.timeoutLabel, 0, 3);
            // 
            // timeoutText
            // 
            this.timeoutText.Name = "timeoutText";
            this.timeoutText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectionTable.Controls.Add(this.timeoutText, 1, 3);
            // 
            // timeoutUnit
            // 
            this.timeoutUnit.Name = "timeoutUnit";
            this.timeoutUnit.AutoSize = true;
            this.timeoutUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.connectionTable.Controls.Add(this.timeoutUnit, 2, 3);
            // 
            // refreshLabel
            // 
            this.refreshLabel.Name = "refreshLabel";
            this.refreshLabel.AutoSize = true;
            this.refreshLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.connectionTable.Controls.Add(this.refreshLabel, 0, 4);
            // 
            // refreshText
            // 
            this.refreshText.Name = "refreshText";
            this.refreshText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectionTable.Controls.Add(this.refreshText, 1, 4);
            // 
            // refreshUnit
            // 
            this.refreshUnit.Name = "refreshUnit";
            this.refreshUnit.AutoSize = true;
            this.refreshUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.connectionTable.Controls.Add(this.refreshUnit, 2, 4);
            // 
            // refreshCheck
            // 
            this.refreshCheck.Name = "refreshCheck";
            this.refreshCheck.AutoSize = true;
            this.connectionTable.Controls.Add(this.refreshCheck, 1, 5);
            // 
            // pageSizeLabel
            // 
            this.pageSizeLabel.Name = "pageSizeLabel";
            this.pageSizeLabel.AutoSize = true;
            this.pageSizeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.connectionTable.Controls.Add(this.pageSizeLabel, 0, 6);
            // 
            // pageSizeText
            // 
            this.pageSizeText.Name = "pageSizeText";
            this.pageSizeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectionTable.Controls.Add(this.pageSizeText, 1, 6);
            // 
            // testButton
            // 
            this.testButton.Name = "testButton";
            this.testButton.Click += new System.EventHandler(this.testButton_Click);
            this.connectionTable.Controls.Add(this.testButton, 1, 7);
            // 
            // formatTable
            // 
            this.formatTable.Name = "formatTable";
            this.formatTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTable.Size = new System.Drawing.Size(472, 274);
            this.formatTable.Padding = new System.Windows.Forms.Padding(6);
            this.formatTable.ColumnCount = 3;
            this.formatTable.RowCount = 11;
            this.formatTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.formatTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.formatTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tabFormatters.Controls.Add(this.formatTable);
            // 
            // formatHeading
            // 
            this.formatHeading.Name = "formatHeading";
            this.formatHeading.AutoSize = true;
            this.formatHeading.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.formatHeading, 1, 0);
            // 
            // stringLabel
            // 
            this.stringLabel.Name = "stringLabel";
            this.stringLabel.AutoSize = true;
            this.stringLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.stringLabel, 0, 1);
            // 
            // stringText
            // 
            this.stringText.Name = "stringText";
            this.stringText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTable.Controls.Add(this.stringText, 1, 1);
            // 
            // stringExample
            // 
            this.stringExample.Name = "stringExample";
            this.stringExample.AutoSize = true;
            this.stringExample.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.stringExample, 2, 1);
            // 
            // booleanLabel
            // 
            this.booleanLabel.Name = "booleanLabel";
            this.booleanLabel.AutoSize = true;
            this.booleanLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.booleanLabel, 0, 2);
            // 
            // booleanText
            // 
            this.booleanText.Name = "booleanText";
            this.booleanText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTable.Controls.Add(this.booleanText, 1, 2);
            // 
            // booleanExample
            // 
            this.booleanExample.Name = "booleanExample";
            this.booleanExample.AutoSize = true;
            this.booleanExample.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.booleanExample, 2, 2);
            // 
            // decimalLabel
            // 
            this.decimalLabel.Name = "decimalLabel";
            this.decimalLabel.AutoSize = true;
            this.decimalLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.decimalLabel, 0, 3);
            // 
            // decimalText
            // 
            this.decimalText.Name = "decimalText";
            this.decimalText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTable.Controls.Add(this.decimalText, 1, 3);
            // 
            // decimalExample
            // 
            this.decimalExample.Name = "decimalExample";
            this.decimalExample.AutoSize = true;
            this.decimalExample.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.decimalExample, 2, 3);
            // 
            // integerLabel
            // 
            this.integerLabel.Name = "integerLabel";
            this.integerLabel.AutoSize = true;
            this.integerLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.integerLabel, 0, 4);
            // 
            // integerText
            // 
            this.integerText.Name = "integerText";
            this.integerText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTable.Controls.Add(this.integerText, 1, 4);
            // 
            // integerExample
            // 
            this.integerExample.Name = "integerExample";
            this.integerExample.AutoSize = true;
            this.integerExample.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.integerExample, 2, 4);
            // 
            // dateLabel
            // 
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.AutoSize = true;
            this.dateLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.dateLabel, 0, 5);
            // 
            // dateText
            // 
            this.dateText.Name = "dateText";
            this.dateText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTable.Controls.Add(this.dateText, 1, 5);
            // 
            // dateExample
            // 
            this.dateExample.Name = "dateExample";
            this.dateExample.AutoSize = true;
            this.dateExample.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.dateExample, 2, 5);
            // 
            // timeLabel
            // 
            this.timeLabel.Name = "timeLabel";
            this.timeLabel.AutoSize = true;
            this.timeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.timeLabel, 0, 6);
            // 
            // timeText
            // 
            this.timeText.Name = "timeText";
            this.timeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTable.Controls.Add(this.timeText, 1, 6);
            // 
            // timeExample
            // 
            this.timeExample.Name = "timeExample";
            this.timeExample.AutoSize = true;
            this.timeExample.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.timeExample, 2, 6);
            // 
            // dateTimeLabel
            // 
            this.dateTimeLabel.Name = "dateTimeLabel";
            this.dateTimeLabel.AutoSize = true;
            this.dateTimeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.dateTimeLabel, 0, 7);
            // 
            // dateTimeText
            // 
            this.dateTimeText.Name = "dateTimeText";
            this.dateTimeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTable.Controls.Add(this.dateTimeText, 1, 7);
            // 
            // dateTimeExample
            // 
            this.dateTimeExample.Name = "dateTimeExample";
            this.dateTimeExample.AutoSize = true;
            this.dateTimeExample.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.dateTimeExample, 2, 7);
            // 
            // durationLabel
            // 
            this.durationLabel.Name = "durationLabel";
            this.durationLabel.AutoSize = true;
            this.durationLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.durationLabel, 0, 8);
            // 
            // durationText
            // 
            this.durationText.Name = "durationText";
            this.durationText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatTable.Controls.Add(this.durationText, 1, 8);
            // 
            // durationExample
            // 
            this.durationExample.Name = "durationExample";
            this.durationExample.AutoSize = true;
            this.durationExample.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.formatTable.Controls.Add(this.durationExample, 2, 8);
            // 
            // defaultsButton
            // 
            this.defaultsButton.Name = "defaultsButton";
            this.defaultsButton.Click += new System.EventHandler(this.defaultsButton_Click);
            this.formatTable.Controls.Add(this.defaultsButton, 1, 9);
            // 
            // miscTable
            // 
            this.miscTable.Name = "miscTable";
            this.miscTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.miscTable.Size = new System.Drawing.Size(472, 274);
            this.miscTable.Padding = new System.Windows.Forms.Padding(6);
            this.miscTable.ColumnCount = 3;
            this.miscTable.RowCount = 4;
            this.miscTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.miscTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.miscTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tabMisc.Controls.Add(this.miscTable);
            // 
            // traceIntro
            // 
            this.traceIntro.Name = "traceIntro";
            this.traceIntro.AutoSize = true;
            this.traceIntro.MaximumSize = new System.Drawing.Size(440, 0);
            this.miscTable.Controls.Add(this.traceIntro, 0, 0);
            this.miscTable.SetColumnSpan(this.traceIntro, 3);
            // 
            // traceLabel
            // 
            this.traceLabel.Name = "traceLabel";
            this.traceLabel.AutoSize = true;
            this.traceLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.traceLabel.Text = "Trace Level";
            this.miscTable.Controls.Add(this.traceLabel, 0, 1);
            // 
            // traceCombo
            // 
            this.traceCombo.Name = "traceCombo";
            this.traceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.miscTable.Controls.Add(this.traceCombo, 1, 1);
            // 
            // logFolderLabel
            // 
            this.logFolderLabel.Name = "logFolderLabel";
            this.logFolderLabel.AutoSize = true;
            this.logFolderLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.miscTable.Controls.Add(this.logFolderLabel, 0, 2);
            // 
            // logFolderText
            // 
            this.logFolderText.Name = "logFolderText";
            this.logFolderText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.miscTable.Controls.Add(this.logFolderText, 1, 2);
            // 
            // browseButton
            // 
            this.browseButton.Name = "browseButton";
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            this.miscTable.Controls.Add(this.browseButton, 2, 2);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.buttonPanel.Height = 40;
            this.buttonPanel.Padding = new System.Windows.Forms.Padding(6);
            // 
            // cancelButton
            // 
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonPanel.Controls.Add(this.cancelButton);
            // 
            // okButton
            // 
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.buttonPanel.Controls.Add(this.okButton);
            // 
            // Server
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(480, 340);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Server";
            this.RightToLeftLayout = true;
            this.ShowInTaskbar = false;
            this.Text = "Preferences";
            this.buttonPanel.ResumeLayout(false);
            this.miscTable.ResumeLayout(false);
            this.formatTable.ResumeLayout(false);
            this.connectionTable.ResumeLayout(false);
            this.tabMisc.ResumeLayout(false);
            this.tabFormatters.ResumeLayout(false);
            this.tabConnection.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabConnection;
        private System.Windows.Forms.TabPage tabFormatters;
        private System.Windows.Forms.TabPage tabMisc;
        private System.Windows.Forms.TableLayoutPanel connectionTable;
        private System.Windows.Forms.Label addressLabel;
        private System.Windows.Forms.TextBox addressText;
        private System.Windows.Forms.Label userLabel;
        private System.Windows.Forms.TextBox userText;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordText;
        private System.Windows.Forms.Label timeoutLabel;
        private System.Windows.Forms.TextBox timeoutText;
        private System.Windows.Forms.Label timeoutUnit;
        private System.Windows.Forms.Label refreshLabel;
        private System.Windows.Forms.TextBox refreshText;
        private System.Windows.Forms.Label refreshUnit;
        private System.Windows.Forms.CheckBox refreshCheck;
        private System.Windows.Forms.Label pageSizeLabel;
        private System.Windows.Forms.TextBox pageSizeText;
        private System.Windows.Forms.Button testButton;
        private System.Windows.Forms.TableLayoutPanel formatTable;
        private System.Windows.Forms.Label formatHeading;
        private System.Windows.Forms.Label stringLabel;
        private System.Windows.Forms.TextBox stringText;
        private System.Windows.Forms.Label stringExample;
        private System.Windows.Forms.Label booleanLabel;
        private System.Windows.Forms.TextBox booleanText;
        private System.Windows.Forms.Label booleanExample;
        private System.Windows.Forms.Label decimalLabel;
        private System.Windows.Forms.TextBox decimalText;
        private System.Windows.Forms.Label decimalExample;
        private System.Windows.Forms.Label integerLabel;
        private System.Windows.Forms.TextBox integerText;
        private System.Windows.Forms.Label integerExample;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.TextBox dateText;
        private System.Windows.Forms.Label dateExample;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.TextBox timeText;
        private System.Windows.Forms.Label timeExample;
        private System.Windows.Forms.Label dateTimeLabel;
        private System.Windows.Forms.TextBox dateTimeText;
        private System.Windows.Forms.Label dateTimeExample;
        private System.Windows.Forms.Label durationLabel;
        private System.Windows.Forms.TextBox durationText;
        private System.Windows.Forms.Label durationExample;
        private System.Windows.Forms.Button defaultsButton;
        private System.Windows.Forms.TableLayoutPanel miscTable;
        private System.Windows.Forms.Label traceIntro;
        private System.Windows.Forms.Label traceLabel;
        private System.Windows.Forms.ComboBox traceCombo;
        private System.Windows.Forms.Label logFolderLabel;
        private System.Windows.Forms.TextBox logFolderText;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.FlowLayoutPanel buttonPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
    }
}
