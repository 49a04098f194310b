/*
 * Loads alert subscriptions from the server into a grid, lets the delivery check boxes be changed,
 * and sends one update per row back through the same AlertAccess. Load fills the rows and stores
 * each subscription in its row's Tag. The OK handler reads the id from that Tag and reads the four
 * check box columns by index. The dialog closes only on a successful send or on cancel; validation
 * and server failures keep it open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// The user's alert subscriptions with their delivery choices, changed and sent to the server.
    /// </summary>
    public partial class AlertSubscribe : Form
    {
        private Label labelInfo;
        internal DataGridView gridSubscriptions;
        private DataGridViewTextBoxColumn columnName;
        private DataGridViewTextBoxColumn columnDescription;
        private DataGridViewTextBoxColumn columnCategory;
        private DataGridViewCheckBoxColumn columnEmail;
        private DataGridViewCheckBoxColumn columnPager;
        private DataGridViewCheckBoxColumn columnDashboard;
        private DataGridViewCheckBoxColumn columnCell;
        private FlowLayoutPanel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// Supplied by the caller and used both to fetch the subscriptions on load and to send the
        /// updates on OK.
        /// </summary>
        private AlertAccess alertAccess;
        /// <summary>
        /// Set during Load; when the server returns nothing it stays null and the form closes
        /// before any row exists.
        /// </summary>
        private AlertSubscriptions subscriptions;

        public AlertSubscribe(AlertAccess alertAccess)
        {
            // Chosen here because the designer turns on RightToLeftLayout, which mirrors the form
            // only when RightToLeft is Yes.
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.alertAccess = alertAccess;

            InitializeComponent();

            labelInfo.Text = Resources.AlertSubscriptions_info;
            columnName.HeaderText = Resources.Alert_name;
            columnDescription.HeaderText = Resources.Alert_description;
            columnCategory.HeaderText = Resources.Alert_category;
            columnEmail.HeaderText = Resources.Alert_email;
            columnPager.HeaderText = Resources.Alert_pager;
            columnDashboard.HeaderText = Resources.Alert_dashboard;
            columnCell.HeaderText = Resources.Alert_cell;
            buttonOK.Text = Resources.Button_OK;
            buttonCancel.Text = Resources.Button_Cancel;
            Util.setButtonWidth(buttonOK);
            Util.setButtonWidth(buttonCancel);

            this.Text = Resources.AlertSubscriptions_Alert_Subscriptions;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Modal; the using block disposes the form after it closes, and the dialog result is not
        /// passed back to the caller.
        /// </summary>
        public static void ShowTheForm(AlertAccess alertAccess)
        {
            Logger.MethodStart();
            using (AlertSubscribe form = new AlertSubscribe(alertAccess))
            {
                form.ShowDialog();
            }
            Logger.MethodEnd();
        }

        /// <summary>
        /// Lists the subscriptions; closes again when the server could not give them (reported).
        /// </summary>
        private void AlertSubscribe_Load(object sender, EventArgs e)
        {
            Logger.MethodStart();
            subscriptions = alertAccess.getAlertsSubscriptionsFromServer();
            if (subscriptions == null)
            {
                // Closing from inside Load ends the modal dialog before the user can act on it.
                Close();
                Logger.MethodEndAbort();
                return;
            }
            // With no subscriptions the grid stays empty, and OK then sends an update whose list
            // is empty.
            if (subscriptions.alertSubscriptions.Count == 0) labelInfo.Text = Resources.AlertSubscriptions_No_Cg;
            foreach (AlertSubscription s in subscriptions.alertSubscriptions)
            {
                // Values go in the designer's column order, so the four delivery flags land in the
                // check box columns that OK reads back by index.
                int row = gridSubscriptions.Rows.Add(s.name, s.description, s.category, s.email, s.pager, s.dashboard, s.cell);
                gridSubscriptions.Rows[row].Tag = s;
            }
            Logger.MethodEnd();
        }

        /// <summary>
        /// Sends the delivery choices; each subscription needs at least one of them.
        /// </summary>
        internal void buttonOK_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            // Commits the cell still being edited, so a check box toggled just before pressing OK
            // is read with its new value.
            gridSubscriptions.EndEdit();
            AlertSubscriptionsUpdate updates = new AlertSubscriptionsUpdate();
            updates.alertSubscriptions = new List<AlertSubscriptionUpdate>();
            for (int i = 0; i < gridSubscriptions.Rows.Count; i++)
            {
                DataGridViewCellCollection cells = gridSubscriptions.Rows[i].Cells;
                AlertSubscriptionUpdate update = new AlertSubscriptionUpdate();
                // The id comes from the subscription stored in Tag at load, not from the visible
                // cells.
                update.id = ((AlertSubscription)gridSubscriptions.Rows[i].Tag).id;
                update.email = (bool)cells[columnEmail.Index].Value;
                update.pager = (bool)cells[columnPager.Index].Value;
                update.dashboard = (bool)cells[columnDashboard.Index].Value;
                update.cell = (bool)cells[columnCell.Index].Value;
                // A single row with all four boxes cleared aborts the whole send, so nothing goes
                // to the server. Because buttonOK has no DialogResult of its own, the dialog stays
                // open for correction.
                if (!update.email && !update.pager && !update.dashboard && !update.cell)
                {
                    Util.messageShow(Resources.AlertSubscriptions_Delivery_err, Resources.MessageBox_ERROR,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.MethodEndAbort();
                    return;
                }
                updates.alertSubscriptions.Add(update);
            }
            try
            {
                alertAccess.updateAlertSubscriptions(updates);
            }
            catch (Exception ex)
            {
                // The dialog stays open after a failed send, so the edited choices are kept for
                // another try.
                Logger.Error(" Problem updating the alert subscriptions: " + ex.Message);
                Util.messageShow(String.Format(Resources.AlertSubscriptions_Update_err, ex.Message), Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.MethodEndAbort();
                return;
            }
            Util.messageShow(Resources.AlertSubscriptions_Options_Upd, Resources.MessageBox_INFO,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Setting DialogResult closes the modal dialog, and this is reached only after the
            // server accepted the updates.
            DialogResult = DialogResult.OK;
            Logger.MethodEnd();
        }
    }
}
