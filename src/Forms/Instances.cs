/*
 * Collects the choices for fetching a monitoring context's instances from the server into a
 * workbook table, either a new table or an existing one being updated. The constructor localises
 * the controls, fills the operator, time filter type and time zone lists, then loads the model
 * tree and an empty context. Choosing a tree node or an existing table calls loadContext.
 * loadContext fetches the context's metrics and fills the column lists, the filter metric combos
 * and the saved filters, time filter and maximum. The Metrics and Filters tabs edit listToList,
 * listFilters and the time filter controls. buttonOK_Click reads these, checks them and saves them
 * for the context in the workbook, then fetches the first page and hands it to InstancesProgress.
 * The fields context, tables, table and tableColumns carry the state between these handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// Get Instances: the model, version, monitoring context, metrics, title, maximum and filters of
    /// a new instances table; or, for Update Instances, the metrics and filters of an existing one.
    /// </summary>
    public partial class Instances : Form
    {
        /// <summary>
        /// A table asks for fewer instances than this (Instances_max_invalid).
        /// </summary>
        internal const int MAX_INSTANCES = 15000;

        /// <summary>
        /// Controls created and laid out by InitializeComponent; the constructor replaces their
        /// texts with the localised resources.
        /// </summary>
        internal TabControl tabControl1;
        internal TabPage tabContext;
        internal RadioButton radioNew;
        internal RadioButton radioUpdate;
        internal Label labelTable;
        /// <summary>
        /// Holds the userTitle of each entry of tables, in the same order, so a SelectedIndex here
        /// indexes tables directly.
        /// </summary>
        internal ComboBox comboTables;
        internal CheckBox checkAllVersions;
        internal Label labelContext;
        /// <summary>
        /// Model and version nodes carry no Tag; each monitoring context node carries a
        /// MonitorContextMetrics built by contextOf.
        /// </summary>
        internal TreeView treeContexts;
        internal TabPage tabMetrics;
        internal Label labelAvailable;
        internal ListBox listAvailable;
        internal FlowLayoutPanel panelMove;
        internal Button buttonAdd;
        internal Button buttonRemove;
        internal Button buttonRemoveAll;
        internal Button buttonUp;
        internal Button buttonDown;
        internal Label labelToList;
        /// <summary>
        /// The table's columns in order, as DisplayName items; metrics and columns the user added
        /// to the table both appear here.
        /// </summary>
        internal ListBox listToList;
        internal Label labelMove;
        internal TabPage tabFilters;
        internal GroupBox groupData;
        internal Label labelFMetric;
        internal ComboBox comboFMetric;
        internal Label labelOperator;
        internal ComboBox comboOperator;
        internal Label labelValues;
        internal TextBox textValues;
        internal Label labelValuesHint;
        internal CheckBox checkCase;
        internal FlowLayoutPanel panelDuration;
        internal NumericUpDown numDays;
        internal Label labelDays;
        internal NumericUpDown numHours;
        internal Label labelHours;
        internal NumericUpDown numMinutes;
        internal Label labelMinutes;
        internal NumericUpDown numSeconds;
        internal Label labelSeconds;
        internal Button buttonAddValue;
        /// <summary>
        /// Items are MetricDataFilter objects; each check mark is kept equal to that filter's
        /// enabled flag by listFilters_ItemCheck.
        /// </summary>
        internal CheckedListBox listFilters;
        internal Button buttonAddFilter;
        internal Button buttonDeleteFilter;
        internal GroupBox groupTime;
        internal Label labelTMetric;
        internal ComboBox comboTMetric;
        internal Label labelTType;
        internal ComboBox comboTType;
        internal Label labelPeriod;
        internal ComboBox comboPeriod;
        internal Label labelAmount;
        internal NumericUpDown numAmount;
        internal Label labelFrom;
        internal DateTimePicker dateFrom;
        internal Label labelTo;
        internal DateTimePicker dateTo;
        internal Label labelZone;
        /// <summary>
        /// Items are the zone id strings read from the resources, sorted ordinally.
        /// </summary>
        internal ComboBox comboZone;
        internal Label labelDescription;
        internal Panel panelBottom;
        internal Label labelTitle;
        internal TextBox textTitle;
        internal Label labelMax;
        /// <summary>
        /// Free text; buttonOK_Click parses it and requires a value from 1 up to MAX_INSTANCES - 1.
        /// </summary>
        internal TextBox textMax;
        internal FlowLayoutPanel panelButtons;
        internal Button buttonCancel;
        internal Button buttonOK;

        /// <summary>
        /// Server access: the model tree, context metrics, instance pages and the serverConfig
        /// values MaxInstances and PageSize.
        /// </summary>
        private ModelAccess modelAccess;
        /// <summary>
        /// Workbook access: the saved filters, the existing tables, the title check and the sheet
        /// that InstancesProgress writes to.
        /// </summary>
        private Sheet.Instances sheetAccess;

        /// <summary>
        /// The chosen monitoring context (of the tree, or of the table to update) with its metrics.
        /// </summary>
        private MonitorContextMetrics context;
        /// <summary>
        /// Update Instances: the tables of the workbook, the chosen one and its columns as they were.
        /// </summary>
        private List<Data.Instances> tables = new List<Data.Instances>();
        /// <summary>
        /// Set by comboTables_SelectedIndexChanged; in update mode buttonOK_Click changes this
        /// object in place.
        /// </summary>
        private Data.Instances table;
        /// <summary>
        /// A separate list of the chosen table's columns as they were at selection, which
        /// buttonOK_Click compares with the list to find the removed ones.
        /// </summary>
        private List<DisplayName> tableColumns;

        /// <summary>
        /// Labels in the order of DataFilter.fieldOperators, MetricTimeFilter.types,
        /// MetricTimeFilter.repeadingPeriods and MetricTimeFilter.periods; the alerts view
        /// configuration uses the first three too.
        /// </summary>
        internal static readonly string[] operatorLabels = { Resources.AlertOperator_equals, Resources.AlertOperator_notEquals,
            Resources.AlertOperator_lessThan, Resources.AlertOperator_lessThanOrEquals, Resources.AlertOperator_greaterThan,
            Resources.AlertOperator_greaterThanOrEquals, Resources.AlertOperator_inData, Resources.AlertOperator_notInData,
            Resources.AlertOperator_isNull, Resources.AlertOperator_isNotNull, Resources.AlertOperator_like, Resources.AlertOperator_notLike };
        /// <summary>
        /// Index 0 means no time filter: timeFilter() returns null for an index below 1.
        /// </summary>
        internal static readonly string[] typeLabels = { Resources.AlertTimeFilterType_none, Resources.AlertTimeFilterType_periodInProgress,
            Resources.AlertTimeFilterType_previousPeriod, Resources.AlertTimeFilterType_fixedTime, Resources.AlertTimeFilterType_slidingPeriod };
        /// <summary>
        /// Offered for periodInProgress and previousPeriod; the chosen index becomes
        /// MetricTimeFilter.period.
        /// </summary>
        internal static readonly string[] repeatingLabels = { Resources.AlertTimeFilterPeriod_daily, Resources.AlertTimeFilterPeriod_monthly,
            Resources.AlertTimeFilterPeriod_quarterly, Resources.AlertTimeFilterPeriod_yearly };
        /// <summary>
        /// Offered only for rollingInterval; as with the repeating labels, the chosen index is
        /// stored as the period.
        /// </summary>
        private static readonly string[] rollingLabels = { Resources.InstanceTimeFilterPeriod_minutes, Resources.InstanceTimeFilterPeriod_hours,
            Resources.InstanceTimeFilterPeriod_days, Resources.InstanceTimeFilterPeriod_months, Resources.InstanceTimeFilterPeriod_years };

        public Instances(ModelAccess modelAccess, Sheet.Instances sheetAccess)
        {
            // Layout direction follows Connect.right2left and is set before the controls are
            // built.
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            // Both accessors are stored before InitializeComponent and loadModels, which use them.
            this.modelAccess = modelAccess;
            this.sheetAccess = sheetAccess;

            InitializeComponent();

            this.Text = Resources.Ribbon_getInstances;
            tabContext.Text = Resources.Instances_ModelAndMCs;
            radioNew.Text = Resources.Instances_Instances;
            radioUpdate.Text = Resources.UpdateInstances_UpdateInstances;
            labelTable.Text = Resources.UpdateInstances_Table;
            checkAllVersions.Text = Resources.Instances_showAllVersion;
            labelContext.Text = Resources.Instances_selectMonitorContext;
            tabMetrics.Text = Resources.UpdateInstances_Metric_Col;
            labelAvailable.Text = Resources.Instances_Available;
            labelToList.Text = Resources.Instances_Metric2List;
            labelMove.Text = Resources.Instances_Move_metric_up;
            buttonAdd.Text = Resources.Button_Add;
            buttonRemove.Text = Resources.Instances_Remove_Metric_fr_List;
            buttonRemoveAll.Text = Resources.Instances_Remove_All_M2L;
            buttonUp.Text = Resources.Button_Up;
            buttonDown.Text = Resources.Button_down;
            tabFilters.Text = Resources.Instances_Filters;
            groupData.Text = Resources.Instances_DataFiltersLabel;
            labelFMetric.Text = Resources.InstancesFilter_metric;
            labelOperator.Text = Resources.InstancesFilter_operation;
            labelValues.Text = Resources.InstancesFilter_matchingCondition;
            labelValuesHint.Text = Resources.InstancesFilter_enterValues;
            checkCase.Text = Resources.Instances_caseSensitive;
            labelDays.Text = Resources.InstancesFilter_Day;
            labelHours.Text = Resources.InstancesFilter_Hour;
            labelMinutes.Text = Resources.InstancesFilter_Minute;
            labelSeconds.Text = Resources.InstancesFilter_Second;
            buttonAddValue.Text = Resources.Button_Add;
            buttonAddFilter.Text = Resources.Alerts_Add_Filter;
            buttonDeleteFilter.Text = Resources.Alerts_Delete_Filter;
            groupTime.Text = Resources.Instances_TimeFilterLabel;
            labelTMetric.Text = Resources.Instances_Metric;
            labelTType.Text = Resources.Instances_TF_Type;
            labelPeriod.Text = Resources.Instances_Period;
            labelAmount.Text = Resources.Instances_Amount;
            // The From and To resources are format strings; an empty argument leaves their
            // placeholder blank in the label.
            labelFrom.Text = String.Format(Resources.Instances_From, "");
            labelTo.Text = String.Format(Resources.Instances_To, "");
            labelZone.Text = Resources.Instances_timezoneLabel;
            labelTitle.Text = Resources.Instances_Title;
            labelMax.Text = Resources.Instances_Max_Num;
            buttonOK.Text = Resources.Button_OK;
            buttonCancel.Text = Resources.Button_Cancel;
            // Each button is resized by Util.setButtonWidth so the localised text fits.
            foreach (Button button in new Button[] { buttonAdd, buttonRemove, buttonRemoveAll, buttonUp, buttonDown,
                buttonAddValue, buttonAddFilter, buttonDeleteFilter, buttonOK, buttonCancel })
                Util.setButtonWidth(button);

            // The combo indexes equal the enum values, so the handlers cast SelectedIndex straight
            // to DataFilter.fieldOperators or MetricTimeFilter.types.
            comboOperator.Items.AddRange(operatorLabels);
            comboTType.Items.AddRange(typeLabels);
            // The time zones are the InstancesTimeFilter_* resources; their values are the zone ids sent.
            List<string> zones = new List<string>();
            // Reads the invariant resource set (created if needed, falling back to parents), so
            // the zone list does not depend on the UI culture.
            foreach (DictionaryEntry entry in Resources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true))
                if (((string)entry.Key).StartsWith("InstancesTimeFilter_")) zones.Add((string)entry.Value);
            // Ordinal sorting gives the same order whatever the user's culture.
            zones.Sort(StringComparer.Ordinal);
            comboZone.Items.AddRange(zones.ToArray());
            this.StartPosition = FormStartPosition.CenterScreen;

            loadModels();
            // With no context this clears every list, shows the server's default maximum and
            // selects the no-filter time type.
            loadContext(null, null, null, null, modelAccess.serverConfig.MaxInstances);
        }

        /// <summary>
        /// Creates the form and shows it as a dialog; returns it once closed.
        /// </summary>
        public static Instances ShowTheForm(ModelAccess modelAccess, Sheet.Instances sheetAccess)
        {
            Instances form = new Instances(modelAccess, sheetAccess);
            // ShowDialog blocks until the form closes; DialogResult is set to OK only at the end
            // of a successful buttonOK_Click.
            form.ShowDialog();
            return form;
        }

        /// <summary>
        /// Fills the tree with the models, their versions (or All Versions) and their monitoring
        /// contexts with their children.
        /// </summary>
        private void loadModels()
        {
            Logger.MethodStart();
            treeContexts.Nodes.Clear();
            // The checkbox decides whether the server returns all versions; a null result leaves
            // the tree empty.
            List<Model> models = modelAccess.getModelsFromServer(checkAllVersions.Checked);
            if (models != null)
            {
                foreach (Model model in models)
                {
                    TreeNode modelNode = treeContexts.Nodes.Add(model.displayName);
                    foreach (Data.Version version in model.Versions)
                    {
                        // Version nodes show the id as formatted by Util.versionFormat and hold
                        // the version's contexts.
                        TreeNode versionNode = modelNode.Nodes.Add(Util.versionFormat(version.versionid));
                        addContexts(versionNode.Nodes, version.monitorContexts, model, version);
                    }
                }
            }
            // Expanding everything shows the contexts without extra clicks.
            treeContexts.ExpandAll();
            Logger.MethodEnd();
        }

        private void addContexts(TreeNodeCollection nodes, List<MonitorContext> contexts, Model model, Data.Version version)
        {
            // A null list ends the recursion for a context with no children.
            if (contexts == null) return;
            foreach (MonitorContext mc in contexts)
            {
                TreeNode node = nodes.Add(mc.mcname);
                // The Tag holds only ids and names; the metrics are fetched when the node is
                // selected.
                node.Tag = contextOf(model.ModelID, model.displayName, version.versionid, mc.mcid, mc.mcname);
                // Child contexts are nested under their parent's node, recursively.
                addContexts(node.Nodes, mc.children, model, version);
            }
        }

        private static MonitorContextMetrics contextOf(string modelid, string modelName, string versionid, string mcid, string name)
        {
            // Builds a context key from ids and names only; it is used as a tree Tag and for a
            // chosen existing table.
            MonitorContextMetrics mcm = new MonitorContextMetrics();
            mcm.modelid = modelid;
            mcm.modelName = modelName;
            mcm.versionid = versionid;
            mcm.mcid = mcid;
            mcm.name = name;
            return mcm;
        }

        /// <summary>
        /// Shows the metrics of a monitoring context (none when tag is null) with the columns,
        /// filters and maximum given.
        /// </summary>
        private void loadContext(MonitorContextMetrics tag, List<DisplayName> columns, List<MetricDataFilter> dataFilters,
            MetricTimeFilter timeFilter, int max)
        {
            Logger.MethodStart();
            // Reset first, so a missing tag or a failed fetch leaves no context chosen and
            // buttonOK_Click refuses to continue.
            context = null;
            listAvailable.Items.Clear();
            listToList.Items.Clear();
            comboFMetric.Items.Clear();
            comboTMetric.Items.Clear();
            listFilters.Items.Clear();
            // For example, a max of 500 shows as "500".
            textMax.Text = "" + max;
            if (tag != null)
                context = modelAccess.getMonitorContextsMetricsFromServer(tag.modelid, tag.versionid, tag.mcid);
            if (context != null)
            {
                // The tag's ids and names are set on the fetched object, because buttonOK_Click
                // reads them from context.
                context.modelid = tag.modelid;
                context.modelName = tag.modelName;
                context.mcid = tag.mcid;
                context.name = tag.name;
                if (columns != null)
                    foreach (DisplayName dn in columns) listToList.Items.Add(dn);
                // Every metric can be filtered on. Only DATETIME metrics can drive the time
                // filter. A metric already in the columns is left out of Available; for example,
                // columns A and C with metrics A, B and C leave only B available.
                foreach (Metric metric in context.metrics)
                {
                    DisplayName dn = new DisplayName();
                    dn.displayName = metric.displayName;
                    dn.dataName = metric.metricid;
                    dn.type = metric.type;
                    comboFMetric.Items.Add(dn);
                    if (metric.type.Equals("DATETIME")) comboTMetric.Items.Add(dn);
                    if (find(listToList.Items, dn.dataName) == null) listAvailable.Items.Add(dn);
                }
                if (dataFilters != null)
                    foreach (MetricDataFilter filter in dataFilters) listFilters.SetItemChecked(listFilters.Items.Add(filter), filter.enabled);
            }
            // No time filter selects index 0; otherwise the stored type's enum value is the index.
            comboTType.SelectedIndex = timeFilter == null ? 0 : (int)timeFilter.type;
            // GMT+0 is the default zone; a saved time filter below replaces it with its own zone.
            comboZone.SelectedItem = Resources.InstancesTimeFilter_etc_gmt_p0;
            if (comboTMetric.Items.Count > 0) comboTMetric.SelectedIndex = 0;
            if (timeFilter != null)
            {
                // find returns null when the saved metric is no longer present, which leaves no
                // metric selected, and timeFilter() then returns null.
                comboTMetric.SelectedItem = find(comboTMetric.Items, timeFilter.fieldName);
                comboPeriod.SelectedIndex = timeFilter.period;
                // A stored amount below 1, such as 0, is shown as 1.
                numAmount.Value = Math.Max(timeFilter.amount, 1);
                dateFrom.Value = timeFilter.start;
                dateTo.Value = timeFilter.end;
                comboZone.SelectedItem = timeFilter.timezone;
            }
            Logger.MethodEnd();
        }

        private static DisplayName find(IList items, string dataName)
        {
            // Linear search for the first item with that dataName; every item must be a
            // DisplayName or the cast fails.
            foreach (DisplayName dn in items)
                if (dn.dataName.Equals(dataName)) return dn;
            return null;
        }

        internal void checkAllVersions_CheckedChanged(object sender, EventArgs e)
        {
            // The old selection's node is gone after the reload, so the context is cleared too.
            loadModels();
            loadContext(null, null, null, null, modelAccess.serverConfig.MaxInstances);
        }

        /// <summary>
        /// A monitoring context is chosen: its metrics, with the columns, filters and maximum saved
        /// for it in the workbook (Util.putInstanceFilter), if any.
        /// </summary>
        internal void treeContexts_AfterSelect(object sender, TreeViewEventArgs e)
        {
            MonitorContextMetrics tag = e.Node.Tag as MonitorContextMetrics;
            // Model and version nodes have no Tag and are ignored.
            if (tag == null) return;
            // Returns what Util.putInstanceFilter saved for this context in the workbook;
            // userMetricNames null means nothing was saved, so the server's default maximum is
            // used.
            MonitorContextMetrics saved = Util.getInstanceFilters(tag, sheetAccess.workbook);
            loadContext(tag, saved.userMetricNames, saved.dataFilters, saved.metricTimeFilter,
                saved.userMetricNames != null ? saved.maxInstances : modelAccess.serverConfig.MaxInstances);
        }

        /// <summary>
        /// Switches between a new table and the update of an existing one.
        /// </summary>
        internal void radioUpdate_CheckedChanged(object sender, EventArgs e)
        {
            bool update = radioUpdate.Checked;
            // Update mode picks a table instead of a tree node; the title belongs to the table and
            // cannot be edited.
            comboTables.Enabled = update;
            treeContexts.Enabled = !update;
            checkAllVersions.Enabled = !update;
            textTitle.Enabled = !update;
            textTitle.Text = "";
            comboTables.Items.Clear();
            tables.Clear();
            // Each change of mode rebuilds the table list from the workbook.
            if (update)
            {
                // A table holding the active cell is reported in use by getExistingInstanceSheets
                // and is not offered.
                foreach (Data.Instances instances in sheetAccess.getExistingInstanceSheets())
                {
                    if (instances.inUse) continue;
                    tables.Add(instances);
                    comboTables.Items.Add(instances.userTitle);
                }
            }
            // The context from the other mode is dropped; in update mode a context only comes back
            // when a table is chosen.
            loadContext(null, null, null, null, modelAccess.serverConfig.MaxInstances);
        }

        internal void comboTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 occurs when the items are cleared; nothing is loaded then.
            if (comboTables.SelectedIndex < 0) return;
            // tables and comboTables are filled together, so the same index refers to the same
            // table.
            table = tables[comboTables.SelectedIndex];
            tableColumns = new List<DisplayName>(table.userMetricNames);
            textTitle.Text = table.userTitle;
            // Rebuilds the context key from the table's stored ids; loadContext fetches its
            // metrics and restores the table's columns, filters, time filter and maximum.
            loadContext(contextOf(table.modelid, table.modelname, table.versionid, table.mcid, table.mcname),
                table.userMetricNames, table.dataFilters, table.metricTimeFilter, table.maxInstances);
        }

        /// <summary>
        /// Shows a metric with its type; a column the user added shows as DisplayName writes it.
        /// </summary>
        private void metric_Format(object sender, ListControlConvertEventArgs e)
        {
            DisplayName dn = (DisplayName)e.ListItem;
            string type = typeLabel(dn.type);
            // When typeLabel finds no resource for the type, the item shows without a type.
            e.Value = type == null ? dn.ToString() : dn + " (" + type + ")";
        }

        private static string typeLabel(string type)
        {
            // Hyphens are removed before the lookup, so type "A-B" looks up "Type_AB"; GetString
            // returns null when no such resource exists.
            return Resources.ResourceManager.GetString("Type_" + type.Replace("-", ""), Resources.Culture);
        }

        /// <summary>
        /// True when an item is chosen in the list; Instances_listmoveonlyone otherwise.
        /// </summary>
        private bool chosen(ListBox list)
        {
            // Any selection passes; with none the user is warned and the caller stops.
            if (list.SelectedItems.Count > 0) return true;
            warn(Resources.Instances_listmoveonlyone);
            return false;
        }

        private static void warn(string message)
        {
            // Literal backslash-n sequences in the resource text become real line breaks.
            Util.messageShow(message.Replace("\\n", "\n"), Resources.MessageBox_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        internal void buttonAdd_Click(object sender, EventArgs e)
        {
            if (!chosen(listAvailable)) return;
            // A copy of the selection is iterated because removing items from listAvailable
            // changes its SelectedItems while looping; moved metrics go to the end of the columns.
            foreach (object item in new ArrayList(listAvailable.SelectedItems))
            {
                listAvailable.Items.Remove(item);
                listToList.Items.Add(item);
            }
        }

        internal void buttonRemove_Click(object sender, EventArgs e)
        {
            if (chosen(listToList)) removeFromList(listToList.SelectedItems);
        }

        internal void buttonRemoveAll_Click(object sender, EventArgs e)
        {
            // Every column is passed, but removeFromList keeps the user-added ones.
            removeFromList(listToList.Items);
        }

        /// <summary>
        /// Metrics go back to Available; columns the user added to the table stay in the list.
        /// </summary>
        private void removeFromList(IList items)
        {
            // Iterates a copy because removing from listToList changes the collection being passed
            // in.
            foreach (DisplayName dn in new ArrayList(items))
            {
                // User columns are not metrics of the context, so they never go to Available.
                if (dn.type.Equals(Constants.USER_COLUMN)) continue;
                listToList.Items.Remove(dn);
                listAvailable.Items.Add(dn);
            }
        }

        internal void buttonUp_Click(object sender, EventArgs e)
        {
            move(-1);
        }

        internal void buttonDown_Click(object sender, EventArgs e)
        {
            move(1);
        }

        /// <summary>
        /// Moves the first chosen metric of the list one place up (-1) or down (1).
        /// </summary>
        private void move(int step)
        {
            if (!chosen(listToList)) return;
            // In a multi-select list SelectedIndex is the first selected item; the others stay
            // where they are.
            int i = listToList.SelectedIndex;
            // At an edge nothing moves; for example, moving the first item up gives 0 - 1 < 0.
            if (i + step < 0 || i + step >= listToList.Items.Count) return;
            object item = listToList.Items[i];
            // After the item is removed, i + step is still a valid insert position because the
            // range check used the full count.
            listToList.Items.RemoveAt(i);
            listToList.Items.Insert(i + step, item);
            // The selection is cleared and then set to the moved item, so repeated clicks keep
            // moving the same item.
            listToList.ClearSelected();
            listToList.SelectedIndex = i + step;
        }

        private static bool isDuration(string type)
        {
            // DURATION or any type beginning with STOPWATCH counts as a duration.
            return type.Equals("DURATION") || type.StartsWith("STOPWATCH");
        }

        internal void comboFMetric_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisplayName metric = comboFMetric.SelectedItem as DisplayName;
            // The days, hours, minutes and seconds inputs only apply when the chosen filter metric
            // is a duration.
            panelDuration.Enabled = metric != null && isDuration(metric.type);
        }

        /// <summary>
        /// Adds the duration entered as days, hours, minutes and seconds to the values, in
        /// DurationStruct's "d h m s" form.
        /// </summary>
        internal void buttonAddValue_Click(object sender, EventArgs e)
        {
            string value = DurationStruct.getDurationInternalString(false, numDays.Value, numHours.Value, numMinutes.Value, numSeconds.Value);
            // Each added value goes on its own line, with no line break before the first one.
            textValues.AppendText((textValues.Text.Length > 0 ? Environment.NewLine : "") + value);
        }

        /// <summary>
        /// Is a value right for a metric type? Durations are DurationStruct's "d h m s".
        /// </summary>
        internal static bool validValue(string type, string value)
        {
            long l;
            decimal d;
            bool b;
            DateTime t;
            switch (type)
            {
                case "INTEGER":
                case "COUNTER":
                    // Integer style allows only an optional sign and digits: "12" passes, "12.0"
                    // fails.
                    return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l);
                case "DECIMAL":
                    return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out d);
                case "BOOLEAN":
                    // bool.TryParse accepts "true" and "false" in any letter case.
                    return bool.TryParse(value, out b);
                case "DATE":
                case "TIME":
                case "DATETIME":
                    // Parsed with the invariant culture, not the user's.
                    return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out t);
            }
            // Any other non-duration type, such as a string, accepts any value; a duration has to
            // pass both the string check and the check of the parsed struct.
            return !isDuration(type) || (DurationStruct.isDurationValid(value) && DurationStruct.isDurationValid(new DurationStruct(value)));
        }

        /// <summary>
        /// Adds a data filter from the metric, operator and values entered (one value a line; none
        /// for the empty and not empty operators). Duration values are sent in their duration('…') form.
        /// </summary>
        internal void buttonAddFilter_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            DisplayName metric = comboFMetric.SelectedItem as DisplayName;
            if (metric == null)
            {
                warn(Resources.InstancesFilter_selectField);
                Logger.MethodEndAbort();
                return;
            }
            if (comboOperator.SelectedIndex < 0)
            {
                warn(Resources.InstancesFilter_selectOperator);
                Logger.MethodEndAbort();
                return;
            }
            // The operator name comes from its enum position, so operatorLabels must keep the
            // enum's order.
            string op = Enum.GetName(typeof(DataFilter.fieldOperators), comboOperator.SelectedIndex);
            bool noValue = op.Equals("isNull") || op.Equals("notNull");
            List<string> values = new List<string>();
            // For isNull and notNull the text box is ignored.
            foreach (string line in noValue ? new string[0] : textValues.Lines)
            {
                string value = line.Trim();
                if (value.Length == 0) continue;
                string problem = null;
                // Values are trimmed before the duplicate check, so "5" and " 5" count as a
                // duplicate; the first duplicate or invalid value aborts the whole filter.
                if (values.Contains(value))
                    problem = String.Format(Resources.InstancesFilter_addRepetedValue, value, metric.displayName);
                else if (!validValue(metric.type, value))
                    problem = String.Format(Resources.InstancesFilter_invalidListValues, value, metric.displayName, typeLabel(metric.type));
                if (problem != null)
                {
                    warn(problem);
                    Logger.MethodEndAbort();
                    return;
                }
                values.Add(value);
            }
            // Every operator other than isNull and notNull needs at least one value.
            if (values.Count == 0 && !noValue)
            {
                warn(String.Format(Resources.InstancesFilter_enterAValue, metric.displayName, typeLabel(metric.type)));
                Logger.MethodEndAbort();
                return;
            }
            MetricDataFilter filter = new MetricDataFilter();
            filter.fieldName = metric.dataName;
            filter.fieldOperator = op;
            filter.enabled = true;
            filter.caseSensitive = checkCase.Checked;
            filter.matchingCriteria = new List<string>();
            foreach (string value in values)
                filter.matchingCriteria.Add(isDuration(metric.type) ? new DurationStruct(value).getDurationXPathString() : value);
            listFilters.SetItemChecked(listFilters.Items.Add(filter), true);
            // The values are cleared only after a filter has been added, so after a warning the
            // user can correct the text.
            textValues.Clear();
            Logger.MethodEnd();
        }

        internal void buttonDeleteFilter_Click(object sender, EventArgs e)
        {
            // Removes only the selected filter; with no selection nothing happens.
            if (listFilters.SelectedIndex >= 0) listFilters.Items.RemoveAt(listFilters.SelectedIndex);
        }

        /// <summary>
        /// NewValue is the state about to be applied, so enabled matches the box that
        /// buttonOK_Click saves with the filter.
        /// </summary>
        private void listFilters_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ((MetricDataFilter)listFilters.Items[e.Index]).enabled = e.NewValue == CheckState.Checked;
        }

        /// <summary>
        /// Shows a data filter as metric, operator and values (durations as days, hours, minutes, seconds),
        /// and whether it is case sensitive.
        /// </summary>
        private void filter_Format(object sender, ListControlConvertEventArgs e)
        {
            MetricDataFilter filter = (MetricDataFilter)e.ListItem;
            // The display name comes from the current metrics; if the metric is absent, its id is
            // shown.
            DisplayName metric = find(comboFMetric.Items, filter.fieldName);
            List<string> values = new List<string>();
            foreach (string value in filter.matchingCriteria)
                values.Add(DurationStruct.matchesDurationXPathString(value)
                    ? new DurationStruct(DurationStruct.getInternalStringFromXPath(value)).ToString() : value);
            // The stored operator name is parsed back to its enum value, which indexes
            // operatorLabels; "isNull" picks its own label.
            e.Value = (metric == null ? filter.fieldName : metric.displayName) + " " +
                operatorLabels[(int)Enum.Parse(typeof(DataFilter.fieldOperators), filter.fieldOperator)] + " " + String.Join(", ", values) +
                (filter.caseSensitive ? " (" + Resources.InstancesFilter_caseSensitive + ")" : "");
        }

        /// <summary>
        /// The time filter type decides which of period, amount, from, to and time zone apply.
        /// </summary>
        internal void comboTType_SelectedIndexChanged(object sender, EventArgs e)
        {
            MetricTimeFilter.types type = (MetricTimeFilter.types)comboTType.SelectedIndex;
            // Both repeating types share the daily to yearly periods.
            bool repeating = type == MetricTimeFilter.types.periodInProgress || type == MetricTimeFilter.types.previousPeriod;
            comboPeriod.Items.Clear();
            // The fixed interval and no-filter types have no periods, so the combo is left empty
            // and disabled.
            comboPeriod.Items.AddRange(repeating ? repeatingLabels : type == MetricTimeFilter.types.rollingInterval ? rollingLabels : new string[0]);
            if (comboPeriod.Items.Count > 0) comboPeriod.SelectedIndex = 0;
            // The metric combo is disabled only for the no-filter type.
            comboTMetric.Enabled = type != MetricTimeFilter.types.noFilter;
            comboPeriod.Enabled = comboPeriod.Items.Count > 0;
            numAmount.Enabled = type == MetricTimeFilter.types.rollingInterval;
            dateFrom.Enabled = dateTo.Enabled = type == MetricTimeFilter.types.fixedInterval;
            comboZone.Enabled = repeating || type == MetricTimeFilter.types.fixedInterval;
            // Refreshes the description for the new type.
            timeFilter_Changed(sender, e);
        }

        private void timeFilter_Changed(object sender, EventArgs e)
        {
            // When no filter applies, the description is empty.
            MetricTimeFilter filter = timeFilter();
            string description = "";
            if (filter != null && filter.type == MetricTimeFilter.types.periodInProgress)
                description = String.Format(Resources.Instances_currentPeriodDescription, 1, comboPeriod.Text);
            else if (filter != null && filter.type == MetricTimeFilter.types.previousPeriod)
                description = String.Format(Resources.Instances_previousPeriodDescription, 1, comboPeriod.Text);
            else if (filter != null && filter.type == MetricTimeFilter.types.fixedInterval)
                description = String.Format(Resources.Instances_fixedPeriodDescription, dateFrom.Text, dateTo.Text, filter.timezone);
            else if (filter != null)
                description = String.Format(Resources.Instances_slidingPeriodDescription, filter.amount, comboPeriod.Text, comboTMetric.Text);
            // Shown below the time filter choices.
            labelDescription.Text = description;
        }

        /// <summary>
        /// The time filter entered, or null for none (or when the context has no DATETIME metric).
        /// </summary>
        private MetricTimeFilter timeFilter()
        {
            DisplayName metric = comboTMetric.SelectedItem as DisplayName;
            // Returns null when the type is none or unselected, or when no DATETIME metric is
            // chosen.
            if (comboTType.SelectedIndex < 1 || metric == null) return null;
            MetricTimeFilter filter = new MetricTimeFilter();
            filter.fieldName = metric.dataName;
            filter.type = (MetricTimeFilter.types)comboTType.SelectedIndex;
            // A period of -1 (nothing selected) is stored as 0.
            filter.period = Math.Max(comboPeriod.SelectedIndex, 0);
            // Every field is filled whatever the type; fields the type does not use take the
            // controls' current values.
            filter.amount = (int)numAmount.Value;
            filter.start = dateFrom.Value;
            filter.end = dateTo.Value;
            filter.timezone = (string)comboZone.SelectedItem;
            return filter;
        }

        /// <summary>
        /// Checks the choices, saves the context's filters in the workbook, gets the first page of
        /// instances and has InstancesProgress write the new table (or update the chosen one).
        /// </summary>
        internal void buttonOK_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            bool update = radioUpdate.Checked;
            string title = textTitle.Text.Trim();
            int max;
            // The maximum must parse and lie between 1 and MAX_INSTANCES - 1: "15000" and "abc"
            // both fail.
            bool maxValid = int.TryParse(textMax.Text.Trim(), out max) && max >= 1 && max < MAX_INSTANCES;
            string problem = null;
            // Checks run in this order and only the first failure is reported; the title checks
            // are skipped when updating.
            if (context == null)
                problem = Resources.Instances_selectMonitorContext;
            else if (listToList.Items.Count == 0)
                problem = Resources.Instances_listmoveonlyone;
            else if (!update && title.Length == 0)
                problem = Resources.Instances_EnterTitleForInstances;
            else if (!update && sheetAccess.isNameBeingUsed(title))
                problem = Resources.Instances_TitleInUse;
            else if (!maxValid)
                problem = Resources.Instances_max_invalid;
            if (problem != null)
            {
                warn(problem);
                Logger.MethodEndAbort();
                return;
            }

            // Update changes the chosen table's object; otherwise a new table is built.
            Data.Instances instances = update ? table : new Data.Instances();
            instances.modelid = context.modelid;
            instances.modelname = context.modelName;
            instances.versionid = context.versionid;
            instances.mcid = context.mcid;
            instances.mcname = context.name;
            // The table covers all versions when the version id equals Constants.ALL_VERSIONS.
            instances.allVersions = context.versionid.Equals(Constants.ALL_VERSIONS);
            // When updating, the table keeps its own title.
            if (!update) instances.userTitle = title;
            instances.maxInstances = max;
            instances.userMetricNames = new List<DisplayName>();
            // The columns are taken in list order.
            foreach (DisplayName dn in listToList.Items) instances.userMetricNames.Add(dn);
            instances.dataFilters = new List<MetricDataFilter>();
            // Every filter is kept, disabled ones too, with their enabled flag.
            foreach (MetricDataFilter filter in listFilters.Items) instances.dataFilters.Add(filter);
            instances.metricTimeFilter = timeFilter();

            context.userMetricNames = instances.userMetricNames;
            context.dataFilters = instances.dataFilters;
            context.metricTimeFilter = instances.metricTimeFilter;
            context.maxInstances = max;
            // Saved for the context before the fetch, so treeContexts_AfterSelect restores these
            // settings next time, even if the fetch fails.
            Util.putInstanceFilter(context, sheetAccess.workbook);

            // The metrics taken off the list of a table leave it.
            List<DisplayName> deleteList = new List<DisplayName>();
            // The list's items are the same objects that tableColumns was copied from, so a column
            // missing from the new list was removed by the user.
            if (update)
                foreach (DisplayName dn in tableColumns)
                    if (!instances.userMetricNames.Contains(dn)) deleteList.Add(dn);

            // Fetches page 1 with the server's page size.
            Data.Instances first = modelAccess.getInstances(instances, 1, modelAccess.serverConfig.PageSize);
            // A failed request has shown its own message.
            if (first == null)
            {
                Logger.MethodEndAbort();
                return;
            }
            // With no records, the user is warned and the dialog stays open.
            if (first.recordCount == 0)
            {
                warn(Resources.Instances_noInstancesReturned);
                Logger.MethodEndAbort();
                return;
            }
            // The request's ids and settings are copied onto the returned page that
            // InstancesProgress receives.
            first.modelid = instances.modelid;
            first.modelname = instances.modelname;
            first.mcid = instances.mcid;
            first.mcname = instances.mcname;
            first.allVersions = instances.allVersions;
            first.maxInstances = max;
            first.dataFilters = instances.dataFilters;
            first.metricTimeFilter = instances.metricTimeFilter;
            // When updating, the writer targets the chosen table's sheet.
            if (update) sheetAccess.sheet = table.sheet;

            InstancesProgress progress = new InstancesProgress(modelAccess, first, sheetAccess, instances.userTitle,
                instances.userMetricNames, instances.allVersions, deleteList, update);
            progress.ShowWithResults();
            // The dialog closes with OK only after the progress form has been shown.
            DialogResult = DialogResult.OK;
            Close();
            Logger.MethodEnd();
        }
    }
}
