using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// Asks whether an https server's untrusted certificate is accepted; ShowDialog returns
    /// DialogResult.Yes or DialogResult.No.
    /// </summary>
    public partial class CertificateValidation : Form
    {
        public CertificateValidation(X509Certificate certificate)
        {
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            InitializeComponent();

            this.Text = Resources.CertificateValidation_FormTitle;
            question.Text = Resources.Util_ValidateCertificate;
            // Subject, issuer, serial number and validity dates of the certificate.
            details.Text = new X509Certificate(certificate).ToString(true).Replace("\n", Environment.NewLine);
            yesButton.Text = Resources.Button_Yes;
            noButton.Text = Resources.Button_No;
            Util.setButtonWidth(yesButton);
            Util.setButtonWidth(noButton);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        }
    }
}
