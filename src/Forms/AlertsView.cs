using System;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// The alerts view: the user's alerts and subscriptions, and its view configuration.
    /// </summary>
    public partial class AlertsView : Form
    {
        private FlowLayoutPanel panelButtons;
        private Button buttonCancel;

        private AlertAccess alertAccess;
        private excel.Alerts alerts;

        public AlertsView(AlertAccess alertAccess, excel.Alerts alerts)
        {
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.alertAccess = alertAccess;
            this.alerts = alerts;

            InitializeComponent();

            buttonCancel.Text = Resources.Button_Cancel;
            Util.setButtonWidth(buttonCancel);

            this.Text = Resources.AlertsView_Alerts_View;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Creates the form and shows it as a dialog; returns it once closed.
        /// </summary>
        public static AlertsView ShowTheForm(AlertAccess alertAccess, excel.Alerts alerts)
        {
            AlertsView form = new AlertsView(alertAccess, alerts);
            form.ShowDialog();
            return form;
        }
    }
}
