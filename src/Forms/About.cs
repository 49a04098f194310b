/*
 * Builds the localized About dialog. The constructor sets the reading direction from
 * Connect.right2left, then builds the designer controls, then replaces their texts with resource
 * strings, sizes the OK button and centers the form on screen. The OK button's click handler
 * closes the form.
 */
using System;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// The About box: product, version, copyright, company and description.
    /// </summary>
    public partial class About : Form
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelProductName;
        private Label labelVersion;
        private Label labelCopyright;
        private Label labelCompanyName;
        private TextBox textBoxDescription;
        private FlowLayoutPanel panelButtons;
        private Button buttonOK;

        public About()
        {
            // The designer turns on RightToLeftLayout, which mirrors the form only while
            // RightToLeft is Yes.
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            InitializeComponent();

            this.Text = Resources.About_About0 + " " + Resources.About_ProductName;
            labelProductName.Text = Resources.About_ProductName;
            labelVersion.Text = Resources.About_Version0;
            labelCopyright.Text = Resources.About_Copyright;
            labelCompanyName.Text = Resources.About_Company_Name;
            textBoxDescription.Text = Resources.About_Description;
            buttonOK.Text = Resources.About_Button_OK;
            // This runs after the localized text is set, so the width is computed from the text
            // the button actually shows.
            Util.setButtonWidth(buttonOK);
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Closes the box; Connect shows it modeless, so the button's DialogResult alone would not.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
