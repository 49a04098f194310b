using System;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// Picks the user to forward alerts to from the server's users matching a filter.
    /// </summary>
    public partial class AlertForward : Form
    {
        private Label labelUser;
        internal TextBox textFilter;
        private Button buttonFilter;
        internal ListBox listUsers;
        private FlowLayoutPanel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;

        private AlertAccess alertAccess;

        public AlertForward(AlertAccess alertAccess)
        {
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.alertAccess = alertAccess;

            InitializeComponent();

            labelUser.Text = Resources.AlertForward_Userid;
            buttonFilter.Text = Resources.Alerts_Filter;
            buttonOK.Text = Resources.Button_OK;
            buttonCancel.Text = Resources.Button_Cancel;
            Util.setButtonWidth(buttonFilter);
            Util.setButtonWidth(buttonOK);
            Util.setButtonWidth(buttonCancel);

            this.Text = Resources.AlertForward_Forward_Alert;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Shows the dialog; returns the user picked, null when none is picked or it is cancelled.
        /// </summary>
        public static string ShowTheForm(AlertAccess alertAccess)
        {
            Logger.MethodStart();
            string userid = null;
            using (AlertForward form = new AlertForward(alertAccess))
            {
                if (form.ShowDialog() == DialogResult.OK) userid = form.listUsers.SelectedItem as string;
            }
            Logger.MethodEnd();
            return userid;
        }

        /// <summary>
        /// Lists the users matching the filter (all of them for an empty one).
        /// </summary>
        internal void buttonFilter_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            Users users = alertAccess.getUsers(textFilter.Text);
            listUsers.Items.Clear();
            if (users != null) listUsers.Items.AddRange(users.users.ToArray());
            Logger.MethodEnd();
        }
    }
}
