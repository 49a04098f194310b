/*
 * Runs a modal dialog that edits an alerts view configuration: which columns are shown and in what
 * order, data filters, a read status filter, a time filter and the read and unread colours. The
 * constructor copies an AlertViewConfig into the controls, and ShowTheForm displays the form and
 * hands back the result field. buttonOK_Click validates the time filter and builds a new
 * AlertViewConfig into result, so result stays null unless OK succeeds. The read status radio
 * buttons stand for an enabled "equals" filter on the acknowledged field: the constructor turns
 * such a filter into radio state, and OK turns the radio state back into a filter. Colours are
 * kept as HTML colour strings and edited as the BackColor of four buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// The alerts view configuration: columns shown and their order, data filters, read status
    /// filter, time filter on the creation time, and the read and unread colours.
    /// </summary>
    public partial class AlertConfiguration : Form
    {
        private TabControl tabControl;
        private TabPage tabColumns;
        private TabPage tabFilters;
        private TabPage tabTime;
        private TabPage tabView;
        private Label labelColumns;
        internal CheckedListBox listColumns;
        private Button buttonUp;
        private Button buttonDown;
        private GroupBox groupFilters;
        internal ComboBox comboField;
        internal ComboBox comboOperator;
        internal TextBox textValue;
        internal CheckBox checkCase;
        internal Button buttonAdd;
        private Button buttonRemove;
        internal ListView listFilters;
        private ColumnHeader headerEnabled;
        private ColumnHeader headerField;
        private ColumnHeader headerOperator;
        private ColumnHeader headerValue;
        private ColumnHeader headerCase;
        private GroupBox groupRead;
        internal RadioButton radioRead;
        internal RadioButton radioUnread;
        internal RadioButton radioBoth;
        private GroupBox groupTime;
        private Label labelType;
        internal ComboBox comboType;
        private Label labelPeriod;
        internal ComboBox comboPeriod;
        private Label labelAmount;
        internal TextBox textAmount;
        private Label labelFrom;
        internal DateTimePicker pickerFrom;
        private Label labelTo;
        internal DateTimePicker pickerTo;
        private Label labelLimit;
        private Label labelRead;
        private Label labelUnread;
        private Button buttonReadBack;
        private Button buttonReadFore;
        private Button buttonUnreadBack;
        private Button buttonUnreadFore;
        private FlowLayoutPanel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// The fields a data filter can use.
        /// </summary>
        private List<DisplayName> fields = AlertsView.alertColumns(true);
        private AlertViewConfig result;

        public AlertConfiguration(AlertViewConfig config)
        {
            // Right-to-left layout comes from Connect.right2left and is set before the controls
            // are created.
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            InitializeComponent();

            tabColumns.Text = Resources.Alerts_selectColumnTabTitle;
            tabFilters.Text = Resources.Alerts_Filter;
            tabTime.Text = Resources.Alerts_Sel_Time_Filter;
            tabView.Text = Resources.Alerts_View;
            labelColumns.Text = Resources.Alerts_selectCols;
            buttonUp.Text = Resources.Button_Up;
            buttonDown.Text = Resources.Button_down;
            groupFilters.Text = Resources.Alerts_groupboxDataFilters;
            checkCase.Text = Resources.Alerts_col_caseSensitive;
            buttonAdd.Text = Resources.Alerts_Add_Filter;
            buttonRemove.Text = Resources.Alerts_Delete_Filter;
            headerEnabled.Text = Resources.Alerts_col_enabled;
            headerField.Text = Resources.Alerts_col_fieldName;
            headerOperator.Text = Resources.Alerts_col_fieldOperator;
            headerValue.Text = Resources.Alerts_col_matchingCondition;
            headerCase.Text = Resources.Alerts_col_caseSensitive;
            groupRead.Text = Resources.Alerts_groupboxReadStatus;
            radioRead.Text = Resources.Alerts_ReadAlerts;
            radioUnread.Text = Resources.Alerts_UnreadAlerts;
            radioBoth.Text = Resources.Alerts_ReadUnreadAlerts;
            groupTime.Text = Resources.Alerts_groupboxTimeFilters;
            labelType.Text = Resources.Alerts_Filter_Type_msg;
            labelPeriod.Text = Resources.Alerts_Period;
            labelAmount.Text = Resources.Alerts_Amount;
            labelFrom.Text = Resources.Alerts_From;
            labelTo.Text = Resources.Alerts_To;
            labelLimit.Text = Resources.Alerts_timeFilterLimit;
            labelRead.Text = Resources.Alerts_ReadAlerts;
            labelUnread.Text = Resources.Alerts_UnreadAlerts;
            buttonOK.Text = Resources.Button_OK;
            buttonCancel.Text = Resources.Button_Cancel;
            foreach (Button button in new Button[] { buttonUp, buttonDown, buttonAdd, buttonRemove, buttonOK, buttonCancel })
            {
                Util.setButtonWidth(button);
            }
            // Both pickers show date and time in the current culture's short patterns, for example
            // "M/d/yyyy h:mm tt" under en-US.
            pickerFrom.CustomFormat = pickerTo.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

            foreach (DisplayName column in config.columns)
            {
                // The list holds copies of the columns, in configuration order, and each item's
                // check state is its show flag, so edits don't touch config.columns.
                listColumns.Items.Add(column.getCopy(), column.show);
            }
            foreach (DisplayName field in fields) comboField.Items.Add(field);
            comboOperator.Items.AddRange(Instances.operatorLabels);
            // comboField holds the entries of fields in the same order, so its SelectedIndex also
            // indexes fields in buttonAdd_Click.
            comboField.SelectedIndex = comboOperator.SelectedIndex = 0;
            // The read status filter is the data filter on the read flag the radio buttons make.
            radioBoth.Checked = true;
            foreach (DataFilter filter in config.dataFilters)
            {
                // Because radioBoth.Checked is part of the test, only the first enabled equals
                // filter on acknowledged becomes radio state; any later one is listed as an
                // ordinary filter. The value is upper-cased before comparing, so "true" and "True"
                // both mean read, and any other value means unread.
                if (radioBoth.Checked && filter.enabled && filter.fieldName == nameof(Alert.acknowledged)
                    && filter.fieldOperator == (int)DataFilter.fieldOperators.equals)
                {
                    if (filter.matching.ToUpper() == "TRUE") radioRead.Checked = true;
                    else radioUnread.Checked = true;
                }
                else addFilter(filter);
            }
            // Item positions in comboType match the TimeFilter.types values, so the type is stored
            // and restored by index.
            comboType.Items.AddRange(Instances.typeLabels);
            TimeFilter time = config.timeFilter;
            comboType.SelectedIndex = (int)time.type;
            // Rolling interval periods are stored counting from 1 (hour = 1 to year = 4), while
            // the other types count from 0. A stored rolling period of 2 therefore selects index
            // 1, day. comboPeriod gets its items only in comboType_SelectedIndexChanged, so this
            // line relies on that handler having run for this type.
            comboPeriod.SelectedIndex = time.type == TimeFilter.types.rollingInterval ? time.period - 1 : time.period;
            textAmount.Text = time.amount.ToString();
            pickerFrom.Value = time.start;
            pickerTo.Value = time.end;
            // ColorTranslator.FromHtml reads names such as "Red" as well as "#RRGGBB" strings.
            buttonReadBack.BackColor = ColorTranslator.FromHtml(config.readbackground);
            buttonReadFore.BackColor = ColorTranslator.FromHtml(config.readforeground);
            buttonUnreadBack.BackColor = ColorTranslator.FromHtml(config.unreadbackground);
            buttonUnreadFore.BackColor = ColorTranslator.FromHtml(config.unreadforeground);
            showColours();

            this.Text = Resources.Alerts_View_Cfg;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Shows the dialog on a copy of the configuration; returns the changed one, null when
        /// cancelled.
        /// </summary>
        public static AlertViewConfig ShowTheForm(AlertViewConfig config)
        {
            Logger.MethodStart();
            AlertViewConfig changed = null;
            // The using block disposes the form, so result is read before the block ends.
            using (AlertConfiguration form = new AlertConfiguration(config))
            {
                // result is set only by a successful buttonOK_Click, so a cancelled or closed
                // dialog returns null.
                if (form.ShowDialog() == DialogResult.OK) changed = form.result;
            }
            Logger.MethodEnd();
            return changed;
        }

        private void addFilter(DataFilter filter)
        {
            // The first sub-item is left blank because that column shows the check box for
            // Enabled. The field's display name is found by its dataName, and the operator label
            // is taken from the stored operator index.
            ListViewItem item = new ListViewItem(new string[] { "", fields.Find(f => f.dataName == filter.fieldName).displayName,
                Instances.operatorLabels[filter.fieldOperator], filter.matching, filter.caseSensitive ? Resources.True : Resources.False });
            item.Checked = filter.enabled;
            // The Tag keeps the DataFilter itself so that buttonOK_Click can collect it; only its
            // enabled flag is refreshed from the check box.
            item.Tag = filter;
            listFilters.Items.Add(item);
        }

        internal void buttonAdd_Click(object sender, EventArgs e)
        {
            // Relies on comboField and fields sharing the same order.
            DisplayName field = fields[comboField.SelectedIndex];
            DataFilter filter = new DataFilter();
            filter.enabled = true;
            filter.fieldName = field.dataName;
            filter.fieldType = field.type;
            filter.fieldOperator = comboOperator.SelectedIndex;
            filter.matching = textValue.Text;
            filter.caseSensitive = checkCase.Checked;
            addFilter(filter);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listFilters.SelectedItems) listFilters.Items.Remove(item);
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            moveColumn(-1);
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            moveColumn(1);
        }

        private void moveColumn(int step)
        {
            int index = listColumns.SelectedIndex;
            // Does nothing when no column is selected or when the move would pass either end. For
            // example, index 0 with step -1 gives -1 and returns.
            if (index < 0 || index + step < 0 || index + step >= listColumns.Items.Count) return;
            object column = listColumns.Items[index];
            // The check state is read first because removing the item discards it; it is applied
            // again at the new position.
            bool shown = listColumns.GetItemChecked(index);
            listColumns.Items.RemoveAt(index);
            listColumns.Items.Insert(index + step, column);
            listColumns.SetItemChecked(index + step, shown);
            // Reselecting the moved item lets repeated clicks keep moving the same column.
            listColumns.SelectedIndex = index + step;
        }

        /// <summary>
        /// Offers the periods of the time filter type, and only the fields it uses.
        /// </summary>
        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Item positions in comboType equal the enum values.
            TimeFilter.types type = (TimeFilter.types)comboType.SelectedIndex;
            comboPeriod.Items.Clear();
            if (type == TimeFilter.types.rollingInterval)
            {
                // These four units are in stored order, so an index plus 1 gives the stored period
                // from 1 to 4.
                comboPeriod.Items.AddRange(new object[] { Resources.AlertTimeFilterPeriod_hour, Resources.AlertTimeFilterPeriod_day,
                    Resources.AlertTimeFilterPeriod_month, Resources.AlertTimeFilterPeriod_year });
            }
            else
            {
                comboPeriod.Items.AddRange(Instances.repeatingLabels);
            }
            // Changing the type resets the period to the first entry; the constructor then
            // overrides this with the saved period.
            comboPeriod.SelectedIndex = 0;
            // Only the fields that matter for the chosen type are enabled: period for the period
            // and rolling types, amount for rolling only, and the dates for fixed only.
            comboPeriod.Enabled = type == TimeFilter.types.periodInProgress || type == TimeFilter.types.previousPeriod
                || type == TimeFilter.types.rollingInterval;
            textAmount.Enabled = type == TimeFilter.types.rollingInterval;
            pickerFrom.Enabled = pickerTo.Enabled = type == TimeFilter.types.fixedInterval;
        }

        /// <summary>
        /// Picks the colour of one of the colour buttons (background, then foreground, of read and
        /// of unread alerts).
        /// </summary>
        private void buttonColour_Click(object sender, EventArgs e)
        {
            // One handler serves all four colour buttons; the sender identifies which one, and its
            // BackColor is the stored colour.
            Button button = (Button)sender;
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = button.BackColor;
                if (dialog.ShowDialog() == DialogResult.OK) button.BackColor = dialog.Color;
            }
            showColours();
        }

        /// <summary>
        /// The two sample labels preview each state, with the background button's colour as
        /// BackColor and the foreground button's colour as ForeColor.
        /// </summary>
        private void showColours()
        {
            labelRead.BackColor = buttonReadBack.BackColor;
            labelRead.ForeColor = buttonReadFore.BackColor;
            labelUnread.BackColor = buttonUnreadBack.BackColor;
            labelUnread.ForeColor = buttonUnreadFore.BackColor;
        }

        /// <summary>
        /// Checks the time filter, then builds the configuration and closes.
        /// </summary>
        internal void buttonOK_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            TimeFilter time = new TimeFilter();
            time.type = (TimeFilter.types)comboType.SelectedIndex;
            // Inverse of the constructor's mapping: for rolling intervals, index 1 (day) is stored
            // as 2.
            time.period = comboPeriod.SelectedIndex + (time.type == TimeFilter.types.rollingInterval ? 1 : 0);
            // If the text doesn't parse, amount stays 0, which the rolling interval check rejects;
            // the other types ignore amount.
            int.TryParse(textAmount.Text, out time.amount);
            time.start = pickerFrom.Value;
            time.end = pickerTo.Value;
            // Clears the red highlight left by an earlier failed attempt.
            textAmount.BackColor = SystemColors.Window;
            // A fixed interval whose start and end are equal is rejected. Returning without
            // setting DialogResult keeps the dialog open with result unset.
            if (time.type == TimeFilter.types.fixedInterval && time.start == time.end)
            {
                Util.messageShow(Resources.AlertTimeFilter_fixedTimetheSame, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.MethodEndAbort();
                return;
            }
            if (time.type == TimeFilter.types.rollingInterval && time.amount <= 0)
            {
                textAmount.BackColor = Color.Red;
                Util.messageShow(Resources.AlertTimeFilter_requiredFieldNeedsValue, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.MethodEndAbort();
                return;
            }
            result = new AlertViewConfig();
            result.timeFilter = time;
            result.columns = new List<DisplayName>();
            for (int i = 0; i < listColumns.Items.Count; i++)
            {
                DisplayName column = (DisplayName)listColumns.Items[i];
                // Each column's index is rewritten to its list position and its show flag to its
                // check state, which stores the order the user chose.
                column.index = i;
                column.show = listColumns.GetItemChecked(i);
                result.columns.Add(column);
            }
            result.dataFilters = new List<DataFilter>();
            foreach (ListViewItem item in listFilters.Items)
            {
                DataFilter filter = (DataFilter)item.Tag;
                filter.enabled = item.Checked;
                result.dataFilters.Add(filter);
            }
            // When the read or unread radio is chosen, the acknowledged filter is added after all
            // listed filters, so the constructor can turn it back into radio state.
            if (!radioBoth.Checked)
            {
                DataFilter filter = new DataFilter();
                filter.enabled = true;
                filter.fieldName = nameof(Alert.acknowledged);
                filter.fieldType = fields.Find(f => f.dataName == filter.fieldName).type;
                // Lower-case values still match the constructor's upper-cased comparison with
                // "TRUE".
                filter.matching = radioRead.Checked ? "true" : "false";
                result.dataFilters.Add(filter);
            }
            // ToHtml produces names or "#RRGGBB" strings that FromHtml in the constructor reads
            // back.
            result.readbackground = ColorTranslator.ToHtml(buttonReadBack.BackColor);
            result.readforeground = ColorTranslator.ToHtml(buttonReadFore.BackColor);
            result.unreadbackground = ColorTranslator.ToHtml(buttonUnreadBack.BackColor);
            result.unreadforeground = ColorTranslator.ToHtml(buttonUnreadFore.BackColor);
            // Setting DialogResult closes the modal form, and ShowDialog in ShowTheForm then
            // returns OK.
            DialogResult = DialogResult.OK;
            Logger.MethodEnd();
        }
    }
}
