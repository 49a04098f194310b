/*
 * Shows a ServerConfig's connection, cell format and trace settings in a dialog, checks what the
 * user types and writes it back into that same ServerConfig object. The constructor sets localized
 * texts from Resources and copies the current values into the controls. takeConnection serves both
 * buttons. Test Connection puts the checked connection values into serverConfig and then calls
 * ModelAccess.testServer. OK goes through takeConnection, checks that the log folder can be
 * written, copies the formats and the trace level, and calls store. Only after store succeeds does
 * it update Logger and the auto refresh on Connect.
 */
using System;
using System.IO;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// Preferences dialog: the monitor server connection, the cell formats and the trace settings.
    /// OK stores them in the ServerConfig it was given.
    /// </summary>
    public partial class Server : Form
    {
        /// <summary>
        /// Set by the caller when no settings are stored yet; OK clears it, Cancel leaves it.
        /// </summary>
        public bool Incomplete = false;

        /// <summary>
        /// The caller's object, edited in place: Test Connection and OK both write into it, and
        /// Cancel does not undo what Test Connection wrote.
        /// </summary>
        private ServerConfig serverConfig;
        /// <summary>
        /// Used only by OK, to turn the ribbon's auto refresh on or off.
        /// </summary>
        private Connect connect;

        public Server(ServerConfig serverConfig, Connect connect)
        {
            // Set before InitializeComponent, so the controls are created with this layout
            // direction.
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.serverConfig = serverConfig;
            this.connect = connect;

            // This must come before the assignments below, because it creates the controls they
            // set; moved after them, the first assignment would throw NullReferenceException.
            InitializeComponent();

            this.Text = Resources.Ribbon_preferences;
            tabConnection.Text = Resources.Perf_tab_connection;
            tabFormatters.Text = Resources.Pref_tab_formatters;
            tabMisc.Text = Resources.pref_tab_misc;
            addressLabel.Text = Resources.Server_IP;
            userLabel.Text = Resources.Server_User_ID;
            timeoutLabel.Text = Resources.Server_Timeout;
            timeoutUnit.Text = Resources.InstancesFilter_Second;
            refreshLabel.Text = Resources.Server_Refresh_interval;
            refreshUnit.Text = Resources.InstanceTimeFilterPeriod_minutes;
            refreshCheck.Text = Resources.Server_Data_refresh;
            pageSizeLabel.Text = Resources.Server_Pagesize;
            testButton.Text = Resources.Server_Test_Connection;
            formatHeading.Text = Resources.pref_heading_format;
            stringLabel.Text = Resources.format_string;
            booleanLabel.Text = Resources.format_boolean;
            decimalLabel.Text = Resources.format_decimal;
            integerLabel.Text = Resources.format_integer;
            dateLabel.Text = Resources.format_date;
            timeLabel.Text = Resources.format_time;
            dateTimeLabel.Text = Resources.format_datetime;
            durationLabel.Text = Resources.format_duration;
            stringExample.Text = Resources.perf_string_format;
            booleanExample.Text = Resources.perf_bool_format;
            decimalExample.Text = Resources.perf_decimal_format;
            integerExample.Text = Resources.perf_integer_format;
            dateExample.Text = Resources.perf_date_format;
            timeExample.Text = Resources.perf_time_format;
            dateTimeExample.Text = Resources.perf_datetime_format;
            durationExample.Text = Resources.perf_duration_format;
            defaultsButton.Text = Resources.Server_loadDefaults;
            traceIntro.Text = Resources.Server_tracelogintro;
            // The order of the items is the trace level: index 0 is NONE and 4 is VERBOSE.
            // SelectedIndex is stored as TraceLevel and passed to Logger.setTraceLevel, so
            // reordering these items would change the stored levels.
            traceCombo.Items.AddRange(new object[] { Resources.TraceLevel_NONE, Resources.TraceLevel_ERROR,
                Resources.TraceLevel_WARNING, Resources.TraceLevel_INFO, Resources.TraceLevel_VERBOSE });
            logFolderLabel.Text = Resources.Server_Log_Folder;
            browseButton.Text = Resources.Button_Browse;
            okButton.Text = Resources.Button_OK;
            cancelButton.Text = Resources.Button_Cancel;
            foreach (Button button in new Button[] { testButton, defaultsButton, browseButton, okButton, cancelButton })
                Util.setButtonWidth(button);

            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

            addressText.Text = serverConfig.NonUriAddress;
            userText.Text = serverConfig.Username;
            passwordText.Text = serverConfig.Password;
            timeoutText.Text = serverConfig.Timeout;
            refreshText.Text = serverConfig.RefreshRate;
            refreshCheck.Checked = serverConfig.AutoRefreshActive;
            pageSizeText.Text = serverConfig.PageSize.ToString();
            showFormats();
            // TraceLevel is stored as the combo index in text form; text that is not a number
            // makes int.Parse throw, and a number outside 0..4 makes SelectedIndex throw.
            traceCombo.SelectedIndex = int.Parse(serverConfig.TraceLevel);
            logFolderText.Text = serverConfig.LogFolderName;
        }

        /// <summary>
        /// Called by the constructor and again after Load Defaults changes the formats in
        /// serverConfig.
        /// </summary>
        private void showFormats()
        {
            stringText.Text = serverConfig.StringFormat;
            booleanText.Text = serverConfig.BooleanFormat;
            decimalText.Text = serverConfig.DecimalFormat;
            integerText.Text = serverConfig.IntegerFormat;
            dateText.Text = serverConfig.DateFormat;
            timeText.Text = serverConfig.TimeFormat;
            dateTimeText.Text = serverConfig.DateTimeFormat;
            durationText.Text = serverConfig.DurationFormat;
        }

        /// <summary>
        /// Shows message when value is not a whole number from 1 to max; false then.
        /// </summary>
        private static bool inRange(string value, int max, string message)
        {
            int number;
            // int.TryParse accepts surrounding spaces and a sign and fails on overflow. For
            // example, "300" with max 300 passes, while "0", "1.5" and "99999999999" all fail and
            // show the message.
            if (int.TryParse(value, out number) && number >= 1 && number <= max)
                return true;
            Util.messageShow(message, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Checks the connection values and puts them into the ServerConfig; false, after a
        /// message, when one is missing or out of range.
        /// </summary>
        private bool takeConnection()
        {
            // The trimmed text is the one checked for emptiness and the one stored.
            string address = addressText.Text.Trim();
            if (address.Length == 0)
            {
                Util.messageShow(Resources.Server_addressRequired, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // A user ID needs a password; with no user, any password typed is still stored, but
            // UsingPassword becomes false.
            if (userText.Text.Length > 0 && passwordText.Text.Length == 0)
            {
                Util.messageShow(Resources.Server_Password, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The || short-circuits, so only the first failing field shows a message. The ranges
            // are: timeout 1–300 seconds, refresh 1–1440 minutes, page size 1–5000 rows.
            if (!inRange(timeoutText.Text, 300, Resources.Server_Timeout + " " + Resources.Server_notRange_1_300)
                || !inRange(refreshText.Text, 1440, Resources.Server_Refresh_interval + " " + Resources.Server_notRange_1_1440)
                || !inRange(pageSizeText.Text, 5000, Resources.Server_Pagesize_1_5000))
                return false;

            // Kept as typed (NonUriAddress); Address puts http:// in front when no scheme is given.
            serverConfig.Address = address;
            // An address that makes no URI (a port that is not a number, say) is refused like a
            // missing one: every request to the server builds its URI from it.
            Uri uri;
            if (!Uri.TryCreate(serverConfig.Address, UriKind.Absolute, out uri))
            {
                Util.messageShow(Resources.Server_addressRequired, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            serverConfig.Username = userText.Text;
            serverConfig.Password = passwordText.Text;
            // Whether a password is used depends only on the user box being filled.
            serverConfig.UsingPassword = userText.Text.Length > 0;
            // Timeout and refresh are kept as text that inRange has already accepted as whole
            // numbers.
            serverConfig.Timeout = timeoutText.Text;
            serverConfig.RefreshRate = refreshText.Text;
            serverConfig.AutoRefreshActive = refreshCheck.Checked;
            // inRange has already accepted this text, so the parse succeeds here.
            serverConfig.PageSize = int.Parse(pageSizeText.Text);
            return true;
        }

        /// <summary>
        /// The values under test are written into serverConfig before the test runs, even if the
        /// dialog is later cancelled.
        /// </summary>
        private void testButton_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            // testServer shows its own message when it fails.
            if (takeConnection() && new ModelAccess(serverConfig).testServer())
            {
                Util.messageShow(Resources.Server_ableConnect, Resources.MessageBox_INFO, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Logger.MethodEnd();
        }

        private void defaultsButton_Click(object sender, EventArgs e)
        {
            // Only the formats are reset, in serverConfig; showFormats then copies them into the
            // boxes. The connection and trace tabs keep what was typed.
            serverConfig.loadFormats(true);
            showFormats();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // The browser opens at the folder already in the box.
            dialog.SelectedPath = logFolderText.Text;
            if (dialog.ShowDialog() == DialogResult.OK)
                logFolderText.Text = dialog.SelectedPath;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            // The connection is checked first, so a bad connection stops OK before the log folder
            // is tried.
            if (!takeConnection())
            {
                Logger.MethodEndAbort();
                return;
            }
            try
            {
                // A file is written and removed to learn whether the folder can take the log.
                Directory.CreateDirectory(logFolderText.Text);
                // A random file name keeps the probe from overwriting a file that is already in
                // the folder.
                string probe = Path.Combine(logFolderText.Text, Path.GetRandomFileName());
                File.WriteAllText(probe, "");
                File.Delete(probe);
            }
            catch (Exception ex)
            {
                Logger.Error(" Log folder not writable: " + logFolderText.Text + " " + ex.Message);
                Util.messageShow(Resources.Server_notValidFolder, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.MethodEndAbort();
                return;
            }
            // The formats are not checked; they are stored exactly as typed.
            serverConfig.StringFormat = stringText.Text;
            serverConfig.BooleanFormat = booleanText.Text;
            serverConfig.DecimalFormat = decimalText.Text;
            serverConfig.IntegerFormat = integerText.Text;
            serverConfig.DateFormat = dateText.Text;
            serverConfig.TimeFormat = timeText.Text;
            serverConfig.DateTimeFormat = dateTimeText.Text;
            serverConfig.DurationFormat = durationText.Text;
            // Stored as text, and read back with int.Parse in the constructor.
            serverConfig.TraceLevel = traceCombo.SelectedIndex.ToString();
            serverConfig.LogFolderName = logFolderText.Text;
            try
            {
                // If store throws, the new values stay in serverConfig, but Logger and the auto
                // refresh are left unchanged and the dialog stays open.
                serverConfig.store();
            }
            catch (Exception ex)
            {
                Logger.Error(" Problem storing the server information: " + ex.Message + "\n" + ex.StackTrace);
                Util.messageShow(Resources.Server_failStoreInfo, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.MethodEndAbort();
                return;
            }
            // The trace level and folder take effect only after the values were stored.
            Logger.setTraceLevel(traceCombo.SelectedIndex);
            Logger.LogFolderName = serverConfig.LogFolderName;

            // The ribbon's auto refresh menu follows the stored setting.
            connect.AutoRefreshAvailable = serverConfig.AutoRefreshActive;
            if (serverConfig.AutoRefreshActive)
                connect.startAutoRefresh();
            else
                connect.pauseAutoRefresh();

            // Cleared only on this path, so Cancel or closing the window leaves Incomplete as the
            // caller set it.
            Incomplete = false;
            // Gives ShowDialog's caller the OK result, which tells it the settings were stored.
            DialogResult = DialogResult.OK;
            Close();
            Logger.MethodEnd();
        }
    }
}
