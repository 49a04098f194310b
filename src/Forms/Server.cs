using System;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// The Preferences dialog: the server settings of ServerConfig.
    /// </summary>
    public partial class Server : Form
    {
        private FlowLayoutPanel panelButtons;
        private Button buttonCancel;

        private ServerConfig serverConfig;
        private Connect connect;

        /// <summary>
        /// Set by Connect.getServerConfig before the dialog is shown; it stays set unless the settings
        /// are completed and stored.
        /// </summary>
        public bool Incomplete = false;

        public Server(ServerConfig serverConfig, Connect connect)
        {
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.serverConfig = serverConfig;
            this.connect = connect;

            InitializeComponent();

            buttonCancel.Text = Resources.Button_Cancel;
            Util.setButtonWidth(buttonCancel);

            this.Text = Resources.Ribbon_preferences;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
