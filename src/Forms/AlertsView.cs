/*
 * Shows the user's alerts from the server in a list whose columns, filters and colours come from a
 * view configuration kept in the workbook. ShowTheForm opens the form as a dialog. The Load
 * handler fetches the configuration, or builds a default one, and then calls readAlerts.
 * readAlerts fills alertList and calls showAlerts, which rebuilds the list through the data
 * filters and inTime. The button handlers work on the selected items, whose Tag holds the Alert.
 * Most of them call the server and then read the alerts again, so the list always shows what the
 * server returned last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// The alerts view: the user's alerts as the view configuration saved in the active workbook
    /// shows them, the actions on the selected alerts, the subscriptions and the configuration.
    /// </summary>
    public partial class AlertsView : Form
    {
        internal ListView listAlerts;
        internal Label labelMessage;
        private ImageList imageRead;
        private ContextMenuStrip menuAlerts;
        private ToolStripMenuItem menuDetails;
        private ToolStripMenuItem menuRead;
        private ToolStripMenuItem menuUnread;
        private ToolStripMenuItem menuDelete;
        private ToolStripMenuItem menuForward;
        private FlowLayoutPanel panelButtons;
        private Button buttonRefresh;
        private Button buttonDetails;
        private Button buttonRead;
        private Button buttonUnread;
        private Button buttonDelete;
        private Button buttonForward;
        private Button buttonCopy;
        private Button buttonSubscription;
        private Button buttonConfiguration;
        private Button buttonClose;

        /// <summary>
        /// Server access used for reading, updating, removing and forwarding alerts, and passed on
        /// to the forward and subscription dialogs.
        /// </summary>
        private AlertAccess alertAccess;
        /// <summary>
        /// Workbook side: reads and writes the view configuration, formats alert values into
        /// columns and copies alerts to a worksheet.
        /// </summary>
        private excel.Alerts alerts;
        /// <summary>
        /// Set in the Load handler before the first showAlerts and replaced only by a changed
        /// configuration, so showAlerts and inTime can rely on it being non-null.
        /// </summary>
        internal AlertViewConfig config;
        /// <summary>
        /// False while the view shows the default configuration because none is saved.
        /// </summary>
        private bool saved = true;
        /// <summary>
        /// Unfiltered alerts from the last successful read; filtering happens only when the list is
        /// shown.
        /// </summary>
        private List<Alert> alertList = new List<Alert>();
        /// <summary>
        /// Visible columns sorted by index, rebuilt on each showAlerts; the worksheet copy uses
        /// them so the sheet matches the list.
        /// </summary>
        private List<DisplayName> shownColumns = new List<DisplayName>();

        public AlertsView(AlertAccess alertAccess, excel.Alerts alerts)
        {
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.alertAccess = alertAccess;
            this.alerts = alerts;

            InitializeComponent();

            // Image index 0 is read and 1 is unread; showAlerts picks the index from the
            // acknowledged flag, so this order must stay.
            imageRead.Images.Add(Resources.read);
            imageRead.Images.Add(Resources.unread);
            buttonRefresh.Text = Resources.Button_Refresh;
            buttonDetails.Text = Resources.AlertsView_Details;
            buttonRead.Text = Resources.AlertsView_Mrk_Read;
            buttonUnread.Text = Resources.AlertsView_Mrk_Unread;
            buttonDelete.Text = Resources.Button_Delete;
            buttonForward.Text = Resources.AlertsView_Forward;
            buttonCopy.Text = Resources.AlertsView_Wrksheet_Cpy;
            buttonSubscription.Text = Resources.AlertsView_Subscription;
            buttonConfiguration.Text = Resources.AlertsView_Configuration;
            buttonClose.Text = Resources.Button_Close;
            // Each button is first sized to its own text, then every button gets the widest width
            // so the column lines up. For example, widths of 75, 110 and 90 all become 110, and
            // the panel becomes 118.
            int widest = 0;
            foreach (Button button in panelButtons.Controls)
            {
                Util.setButtonWidth(button);
                widest = Math.Max(widest, button.Width);
            }
            foreach (Button button in panelButtons.Controls) button.Width = widest;
            panelButtons.Width = widest + 8;
            menuDetails.Text = Resources.TOOLSTRIP_details;
            menuRead.Text = Resources.TOOLSTRIP_markRead;
            menuUnread.Text = Resources.TOOLSTRIP_markUnread;
            menuDelete.Text = Resources.TOOLSTRIP_delete;
            menuForward.Text = Resources.TOOLSTRIP_forward;

            this.Text = Resources.AlertsView_Alerts_View;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Creates the form and shows it as a dialog; returns it once closed.
        /// </summary>
        public static AlertsView ShowTheForm(AlertAccess alertAccess, excel.Alerts alerts)
        {
            Logger.MethodStart();
            AlertsView form = new AlertsView(alertAccess, alerts);
            // ShowDialog blocks until the user closes the form, so the returned form is already
            // closed.
            form.ShowDialog();
            Logger.MethodEnd();
            return form;
        }

        /// <summary>
        /// Starts from the configuration saved in the workbook (the default one when none is
        /// saved or it cannot be read) and reads the alerts.
        /// </summary>
        private void AlertsView_Load(object sender, EventArgs e)
        {
            Logger.MethodStart();
            try
            {
                // A null result means no configuration is saved; saved turns false and showAlerts
                // shows the hint to configure. If reading throws, saved keeps its initial true and
                // the default below is used without that hint.
                config = alerts.getConfig();
                saved = config != null;
            }
            catch (Exception ex)
            {
                Logger.Error(" Problem reading the alert view configuration: " + ex.Message);
                Util.messageShow(Resources.AlertsView_unableGetAlertConfig, Resources.MessageBox_WARNING,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (config == null)
            {
                // The default configuration lists every attributed column with its own Show flag,
                // uses no data filters and a new TimeFilter, and gives read alerts grey text on
                // white. The colour names are later parsed by ColorTranslator.FromHtml.
                config = new AlertViewConfig();
                config.columns = alertColumns(false);
                config.dataFilters = new List<DataFilter>();
                config.timeFilter = new TimeFilter();
                config.readbackground = config.unreadbackground = "White";
                config.readforeground = "Gray";
                config.unreadforeground = "Black";
            }
            readAlerts();
            Logger.MethodEnd();
        }

        /// <summary>
        /// The alert fields marked with ColumnNameAttribute as columns in their order; with
        /// filterable only those that allow a data filter.
        /// </summary>
        internal static List<DisplayName> alertColumns(bool filterable)
        {
            List<DisplayName> columns = new List<DisplayName>();
            // GetFields returns only public fields and in no guaranteed order, which is why the
            // result is sorted by the attribute's index afterwards.
            foreach (FieldInfo field in typeof(Alert).GetFields())
            {
                ColumnNameAttribute attribute = (ColumnNameAttribute)Attribute.GetCustomAttribute(field, typeof(ColumnNameAttribute));
                if (attribute == null || (filterable && !attribute.DataFilter)) continue;
                DisplayName column = new DisplayName();
                // The attribute holds a resource key, not the text; GetString returns null when
                // the key is missing.
                column.displayName = Resources.ResourceManager.GetString(attribute.Name, Resources.Culture);
                column.dataName = field.Name;
                column.type = attribute.SystemType;
                column.index = attribute.Index;
                column.show = attribute.Show;
                columns.Add(column);
            }
            // List.Sort is not stable, so two columns with the same index may come out in either
            // order.
            columns.Sort((a, b) => a.index.CompareTo(b.index));
            return columns;
        }

        /// <summary>
        /// Reads the alerts from the server; after a failure (already reported) the list shown
        /// before stays.
        /// </summary>
        private void readAlerts()
        {
            Data.Alerts read = alertAccess.getAlertsFromServer();
            // A null result leaves the previous alertList in place, yet the list is still redrawn
            // from it.
            if (read != null) alertList = read.getAlerts();
            showAlerts();
        }

        /// <summary>
        /// Lists the alerts that pass the data and time filters in the configured columns and
        /// read or unread colours.
        /// </summary>
        private void showAlerts()
        {
            Logger.MethodStart();
            // FindAll returns a new list, so the sort below does not reorder config.columns.
            shownColumns = config.columns.FindAll(c => c.show);
            shownColumns.Sort((a, b) => a.index.CompareTo(b.index));
            // Redrawing is suspended while all items and columns are removed and rebuilt, and
            // resumes at EndUpdate.
            listAlerts.BeginUpdate();
            listAlerts.Items.Clear();
            // The columns are rebuilt every time because a new configuration can change which
            // columns are shown and in what order.
            listAlerts.Columns.Clear();
            foreach (DisplayName column in shownColumns) listAlerts.Columns.Add(column.displayName, 150);
            foreach (Alert alert in alertList)
            {
                // An alert must pass every data filter and the time filter. TrueForAll on an empty
                // filter list is true, so with no data filters only the time filter applies.
                if (!config.dataFilters.TrueForAll(f => f.apply(alert)) || !inTime(alert)) continue;
                // Only a case-insensitive "true" counts as read; null or any other value shows the
                // alert as unread.
                bool read = "true".Equals(alert.acknowledged, StringComparison.OrdinalIgnoreCase);
                ListViewItem item = new ListViewItem(excel.Alerts.values(alert, shownColumns), read ? 0 : 1);
                item.BackColor = ColorTranslator.FromHtml(read ? config.readbackground : config.unreadbackground);
                item.ForeColor = ColorTranslator.FromHtml(read ? config.readforeground : config.unreadforeground);
                // The Tag lets selectedAlerts map selected rows back to their Alert objects.
                item.Tag = alert;
                listAlerts.Items.Add(item);
            }
            listAlerts.EndUpdate();
            // The message checks go in order: no alerts at all, then every alert filtered out,
            // then the unsaved-configuration hint, otherwise no text.
            if (alertList.Count == 0) labelMessage.Text = Resources.AlertsView_noAlerts;
            else if (listAlerts.Items.Count == 0) labelMessage.Text = Resources.AlertsView_allAlertsFiltered;
            else if (!saved) labelMessage.Text = Resources.AlertsView_clickConfigurationForAlerts;
            else labelMessage.Text = "";
            Logger.MethodEnd();
        }

        /// <summary>
        /// Whether the alert's creation time (local) lies in the time filter's interval: a fixed
        /// one, the daily, monthly, quarterly or yearly period in progress or the one before it,
        /// or the last amount of hours, days, months or years.
        /// </summary>
        private bool inTime(Alert alert)
        {
            TimeFilter filter = config.timeFilter;
            if (filter == null || filter.type == TimeFilter.types.noFilter) return true;
            // AssumeUniversal reads a timestamp without an offset as UTC, and the result is
            // converted to local time so it can be compared with DateTime.Now. A timestamp that
            // does not parse makes DateTime.Parse throw a FormatException.
            DateTime created = DateTime.Parse(alert.creationTimestamp, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
            DateTime now = DateTime.Now;
            // start and end only matter for a fixed interval; every other filter type overwrites
            // both.
            DateTime from = filter.start, to = filter.end;
            if (filter.type == TimeFilter.types.rollingInterval)
            {
                to = now;
                switch ((TimeFilter.periods)filter.period)
                {
                    case TimeFilter.periods.hours: from = now.AddHours(-filter.amount); break;
                    case TimeFilter.periods.days: from = now.AddDays(-filter.amount); break;
                    case TimeFilter.periods.months: from = now.AddMonths(-filter.amount); break;
                    case TimeFilter.periods.years: from = now.AddYears(-filter.amount); break;
                    default: from = now.AddMinutes(-filter.amount); break;
                }
            }
            else if (filter.type != TimeFilter.types.fixedInterval)
            {
                // The period selects the length in months: 0 means a day, then 1, 3 and 12 months
                // for monthly, quarterly and yearly. A period outside 0 to 3 throws
                // IndexOutOfRangeException.
                int months = new int[] { 0, 1, 3, 12 }[filter.period];
                // The month is rounded down to the start of its period. For example, in August (8)
                // with quarters, (8-1)/3*3+1 = 7 gives 1 July. With years, (8-1)/12*12+1 = 1 gives
                // 1 January.
                from = months == 0 ? now.Date : new DateTime(now.Year, (now.Month - 1) / months * months + 1, 1);
                to = now;
                if (filter.type == TimeFilter.types.previousPeriod)
                {
                    // The previous period ends one tick before the current period starts and
                    // begins one period earlier. In August with quarters, it runs from 1 April to
                    // the last tick of 30 June.
                    to = from.AddTicks(-1);
                    from = months == 0 ? from.AddDays(-1) : from.AddMonths(-months);
                }
            }
            // Both ends of the interval are included.
            return created >= from && created <= to;
        }

        private List<Alert> selectedAlerts()
        {
            List<Alert> selected = new List<Alert>();
            // The cast holds because showAlerts puts an Alert in the Tag of every item.
            foreach (ListViewItem item in listAlerts.SelectedItems) selected.Add((Alert)item.Tag);
            return selected;
        }

        /// <summary>
        /// Builds a request that carries only the alert id and the acknowledged value; deletion
        /// passes null for the flag.
        /// </summary>
        private static UpdateAlert update(Alert alert, string acknowledged)
        {
            UpdateAlert update = new UpdateAlert();
            update.id = alert.id;
            update.acknowledged = acknowledged;
            return update;
        }

        internal void buttonRefresh_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            readAlerts();
            Logger.MethodEnd();
        }

        /// <summary>
        /// Shows the details of the first selected alert as the server gives them.
        /// </summary>
        internal void buttonDetails_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            List<Alert> selected = selectedAlerts();
            if (selected.Count > 0)
            {
                // Only the first selected alert is used, and its details are fetched fresh from
                // the server.
                Alert alert = alertAccess.getAlertDetails(selected[0].id);
                // A result without an id is treated as a failed fetch, and nothing is shown.
                if (alert.id != null)
                {
                    string[] labels = { Resources.AlertBody_Alert_ID, Resources.AlertBody_Subject,
                        Resources.AlertBody_Creation_time, Resources.AlertBody_Model_ID, Resources.AlertBody_Context_ID,
                        Resources.AlertBody_Instance_ID, Resources.AlertBody_Event, Resources.AlertBody_Body };
                    string[] values = { alert.id, alert.subject, alert.creationTimestampLocalized, alert.modelid,
                        alert.contextid, alert.instanceid, alert.alertEvent, alert.body };
                    string details = "";
                    // labels and values are paired by position, so both arrays must keep the same
                    // order.
                    for (int i = 0; i < labels.Length; i++) details += labels[i] + ": " + values[i] + "\n";
                    Util.messageShow(details, Resources.AlertBody_Alert_Details, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            Logger.MethodEnd();
        }

        internal void buttonRead_Click(object sender, EventArgs e)
        {
            setRead("true");
        }

        internal void buttonUnread_Click(object sender, EventArgs e)
        {
            setRead("false");
        }

        /// <summary>
        /// Sets the read flag of the selected alerts on the server, then reads the alerts again.
        /// </summary>
        private void setRead(string acknowledged)
        {
            Logger.MethodStart();
            List<UpdateAlert> updates = new List<UpdateAlert>();
            // All selected alerts go to the server together in a single updateAlerts call made
            // with Constants.PUT_METHOD.
            foreach (Alert alert in selectedAlerts()) updates.Add(update(alert, acknowledged));
            if (updates.Count > 0)
            {
                try
                {
                    // A failure is only logged, and the alerts are read again anyway, so the list
                    // shows whatever state the server holds.
                    alertAccess.updateAlerts(updates, Constants.PUT_METHOD);
                }
                catch (Exception ex)
                {
                    Logger.Error(" Problem updating the read status: " + ex.Message);
                }
                readAlerts();
            }
            Logger.MethodEnd();
        }

        /// <summary>
        /// Removes the selected alerts from the server once the user confirms.
        /// </summary>
        internal void buttonDelete_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            List<Alert> selected = selectedAlerts();
            // Because of the && short-circuit, the confirmation is asked only when something is
            // selected.
            if (selected.Count > 0 && Util.messageShow(Resources.Alerts_deleteAlertConfirmation, Resources.MessageBox_WARNING,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // Each alert is removed with its own call. An exception stops the loop, so
                    // later alerts stay, and the reread below shows which ones were removed.
                    foreach (Alert alert in selected) alertAccess.removeAlert(update(alert, null));
                }
                catch (Exception ex)
                {
                    Logger.Error(" Problem removing an alert: " + ex.Message);
                }
                readAlerts();
            }
            Logger.MethodEnd();
        }

        /// <summary>
        /// Forwards the selected alerts to the user picked in the forward dialog.
        /// </summary>
        internal void buttonForward_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            List<ForwardID> ids = new List<ForwardID>();
            foreach (Alert alert in selectedAlerts())
            {
                ForwardID id = new ForwardID();
                id.id = alert.id;
                ids.Add(id);
            }
            // The user picker opens only when alerts are selected. A null user id, whether from no
            // selection or a cancelled dialog, sends nothing.
            string userid = ids.Count > 0 ? AlertForward.ShowTheForm(alertAccess) : null;
            if (userid != null)
            {
                try
                {
                    // All selected ids go to the chosen user in one request. A failure is only
                    // logged, and the list is not read again.
                    alertAccess.forwardAlerts(new Forward(ids, userid));
                }
                catch (Exception ex)
                {
                    Logger.Error(" Problem forwarding alerts: " + ex.Message);
                }
            }
            Logger.MethodEnd();
        }

        /// <summary>
        /// Copies the selected alerts, in the columns shown, to a new worksheet.
        /// </summary>
        internal void buttonCopy_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            List<Alert> selected = selectedAlerts();
            if (selected.Count == 0)
            {
                Util.messageShow(Resources.AlertsView_noAlertsForWorksheet, Resources.MessageBox_INFO, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // shownColumns comes from the last showAlerts, so the sheet gets the same columns
                // in the same order as the list.
                alerts.copyToWorksheet(selected, shownColumns);
            }
            Logger.MethodEnd();
        }

        internal void buttonSubscription_Click(object sender, EventArgs e)
        {
            AlertSubscribe.ShowTheForm(alertAccess);
        }

        /// <summary>
        /// Edits the view configuration; a changed one is saved in the workbook and shown.
        /// </summary>
        internal void buttonConfiguration_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            // A null result means the dialog was left without a change, and the current view stays
            // as it is.
            AlertViewConfig changed = AlertConfiguration.ShowTheForm(config);
            if (changed != null)
            {
                config = changed;
                // Setting saved here clears the configure hint. The configuration is written to
                // the workbook before the list is redrawn, but the alerts are not read again from
                // the server.
                saved = true;
                alerts.putConfig(config);
                showAlerts();
            }
            Logger.MethodEnd();
        }
    }
}
