using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// Asks whether to trust a server certificate that did not validate; ShowDialog answers Yes to trust it.
    /// </summary>
    public partial class CertificateValidation : Form
    {
        private FlowLayoutPanel panelButtons;
        private Button buttonCancel;

        private X509Certificate certificate;

        public CertificateValidation(X509Certificate certificate)
        {
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.certificate = certificate;

            InitializeComponent();

            buttonCancel.Text = Resources.Button_Cancel;
            Util.setButtonWidth(buttonCancel);

            this.Text = Resources.CertificateValidation_FormTitle;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
