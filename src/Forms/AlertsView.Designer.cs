namespace com.ibm.wbimonitor.addin.excel.Forms
{
    partial class AlertsView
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
            this.components = new System.ComponentModel.Container();
            this.listAlerts = new System.Windows.Forms.ListView();
            this.menuAlerts = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRead = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUnread = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuForward = new System.Windows.Forms.ToolStripMenuItem();
            this.imageRead = new System.Windows.Forms.ImageList(this.components);
            this.labelMessage = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonDetails = new System.Windows.Forms.Button();
            this.buttonRead = new System.Windows.Forms.Button();
            this.buttonUnread = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonForward = new System.Windows.Forms.Button();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonSubscription = new System.Windows.Forms.Button();
            this.buttonConfiguration = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.menuAlerts.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // listAlerts
            // 
            this.listAlerts.ContextMenuStrip = this.menuAlerts;
            this.listAlerts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listAlerts.FullRowSelect = true;
            this.listAlerts.HideSelection = false;
            this.listAlerts.Location = new System.Drawing.Point(0, 24);
            this.listAlerts.Name = "listAlerts";
            this.listAlerts.Size = new System.Drawing.Size(600, 376);
            this.listAlerts.SmallImageList = this.imageRead;
            this.listAlerts.TabIndex = 0;
            this.listAlerts.UseCompatibleStateImageBehavior = false;
            this.listAlerts.View = System.Windows.Forms.View.Details;
            // 
            // menuAlerts
            // 
            this.menuAlerts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDetails,
            this.menuRead,
            this.menuUnread,
            this.menuDelete,
            this.menuForward});
            this.menuAlerts.Name = "menuAlerts";
            this.menuAlerts.Size = new System.Drawing.Size(150, 114);
            // 
            // menuDetails
            // 
            this.menuDetails.Name = "menuDetails";
            this.menuDetails.Size = new System.Drawing.Size(149, 22);
            this.menuDetails.Text = "&Details...";
            this.menuDetails.Click += new System.EventHandler(this.buttonDetails_Click);
            // 
            // menuRead
            // 
            this.menuRead.Name = "menuRead";
            this.menuRead.Size = new System.Drawing.Size(149, 22);
            this.menuRead.Text = "&Mark Read";
            this.menuRead.Click += new System.EventHandler(this.buttonRead_Click);
            // 
            // menuUnread
            // 
            this.menuUnread.Name = "menuUnread";
            this.menuUnread.Size = new System.Drawing.Size(149, 22);
            this.menuUnread.Text = "Mar&k Unread";
            this.menuUnread.Click += new System.EventHandler(this.buttonUnread_Click);
            // 
            // menuDelete
            // 
            this.menuDelete.Name = "menuDelete";
            this.menuDelete.Size = new System.Drawing.Size(149, 22);
            this.menuDelete.Text = "&Delete";
            this.menuDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // menuForward
            // 
            this.menuForward.Name = "menuForward";
            this.menuForward.Size = new System.Drawing.Size(149, 22);
            this.menuForward.Text = "F&orward";
            this.menuForward.Click += new System.EventHandler(this.buttonForward_Click);
            // 
            // imageRead
            // 
            this.imageRead.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageRead.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelMessage.Location = new System.Drawing.Point(0, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Padding = new System.Windows.Forms.Padding(3);
            this.labelMessage.Size = new System.Drawing.Size(600, 24);
            this.labelMessage.TabIndex = 1;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonRefresh);
            this.panelButtons.Controls.Add(this.buttonDetails);
            this.panelButtons.Controls.Add(this.buttonRead);
            this.panelButtons.Controls.Add(this.buttonUnread);
            this.panelButtons.Controls.Add(this.buttonDelete);
            this.panelButtons.Controls.Add(this.buttonForward);
            this.panelButtons.Controls.Add(this.buttonCopy);
            this.panelButtons.Controls.Add(this.buttonSubscription);
            this.panelButtons.Controls.Add(this.buttonConfiguration);
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButtons.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelButtons.Location = new System.Drawing.Point(600, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(200, 400);
            this.panelButtons.TabIndex = 2;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.TabIndex = 0;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonDetails
            // 
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.TabIndex = 1;
            this.buttonDetails.UseVisualStyleBackColor = true;
            this.buttonDetails.Click += new System.EventHandler(this.buttonDetails_Click);
            // 
            // buttonRead
            // 
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.TabIndex = 2;
            this.buttonRead.UseVisualStyleBackColor = true;
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            // 
            // buttonUnread
            // 
            this.buttonUnread.Name = "buttonUnread";
            this.buttonUnread.TabIndex = 3;
            this.buttonUnread.UseVisualStyleBackColor = true;
            this.buttonUnread.Click += new System.EventHandler(this.buttonUnread_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.TabIndex = 4;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonForward
            // 
            this.buttonForward.Name = "buttonForward";
            this.buttonForward.TabIndex = 5;
            this.buttonForward.UseVisualStyleBackColor = true;
            this.buttonForward.Click += new System.EventHandler(this.buttonForward_Click);
            // 
            // buttonCopy
            // 
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.TabIndex = 6;
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // buttonSubscription
            // 
            this.buttonSubscription.Name = "buttonSubscription";
            this.buttonSubscription.TabIndex = 7;
            this.buttonSubscription.UseVisualStyleBackColor = true;
            this.buttonSubscription.Click += new System.EventHandler(this.buttonSubscription_Click);
            // 
            // buttonConfiguration
            // 
            this.buttonConfiguration.Name = "buttonConfiguration";
            this.buttonConfiguration.TabIndex = 8;
            this.buttonConfiguration.UseVisualStyleBackColor = true;
            this.buttonConfiguration.Click += new System.EventHandler(this.buttonConfiguration_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.TabIndex = 9;
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // AlertsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Controls.Add(this.listAlerts);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.panelButtons);
            this.Name = "AlertsView";
            this.RightToLeftLayout = true;
            this.Text = "AlertsView";
            this.Load += new System.EventHandler(this.AlertsView_Load);
            this.menuAlerts.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
