/*
 * Runs a modal dialog that turns a user's choice of KPIs into a table on the worksheet. The
 * constructor fills the model list and selects the first model, which cascades through the version
 * combo into the tree of KPI contexts, so everything is loaded before the dialog appears. The user
 * moves KPI definitions from the tree into an ordered list, sets a view status for each KPI and
 * checks columns. The KPIDefinition objects themselves are carried in the Tag of tree nodes and
 * list items, so a status change edits the shared definition. OK validates, fetches values through
 * KPIAccess and passes them to Sheet.KPIs, closing only when the insert succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// Get KPIs dialog: a model and version, the KPIs of that choice grouped by KPI context, chosen
    /// and ordered with a view status each, the columns to show and a table title; OK gets the
    /// values and has Sheet.KPIs insert the table at the active cell.
    /// </summary>
    public partial class KPIs : Form
    {
        private Label labelModel;
        private Label labelVersion;
        private Label labelTitle;
        private Label labelView;
        internal ComboBox comboModel;
        internal ComboBox comboVersion;
        internal ComboBox comboView;
        internal TextBox textTitle;
        private GroupBox groupBox1;
        private TreeView treeAvailable;
        internal ListView listSelected;
        private ColumnHeader columnName;
        private ColumnHeader columnView;
        internal CheckedListBox listColumns;
        private Button buttonShow;
        private Button buttonShowAll;
        private Button buttonHide;
        private Button buttonHideAll;
        private Button buttonUp;
        private Button buttonDown;
        private FlowLayoutPanel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;
        internal ProgressBar progressBar1;
        private ToolTip toolTip1;

        /// <summary>
        /// Source of models, KPI contexts, definitions and values; sheetAccess checks titles and
        /// writes the table.
        /// </summary>
        private KPIAccess kpiAccess;
        private Sheet.KPIs sheetAccess;
        /// <summary>
        /// Filled once in the constructor, in the same order as comboModel's items, so
        /// comboModel.SelectedIndex indexes straight into it.
        /// </summary>
        private Model[] models;
        /// <summary>
        /// Labels of the view statuses, in the order of KPIDefinition.ViewStatus.
        /// </summary>
        private string[] viewLabels = { Resources.KPI_col_none, Resources.KPI_col_onTarget, Resources.KPI_col_range3,
            Resources.KPI_col_range4, Resources.KPI_col_range5, Resources.KPI_col_percent_80_50,
            Resources.KPI_col_percent_90_70, Resources.KPI_col_percent_100_80 };

        internal KPIs(KPIAccess kpiAccess, Sheet.KPIs sheetAccess)
        {
            // The direction is set before InitializeComponent so the controls are laid out with it
            // from the start.
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.kpiAccess = kpiAccess;
            this.sheetAccess = sheetAccess;

            InitializeComponent();

            this.Text = Resources.Ribbon_getKPIs;
            this.Icon = Resources.websphereIcon;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            labelModel.Text = Resources.KPIs_Model;
            labelVersion.Text = Resources.KPIs_Version;
            labelTitle.Text = Resources.Instances_Title;
            labelView.Text = Resources.KPIs_View;
            groupBox1.Text = Resources.KPI_groupBoxTitle;
            columnName.Text = Resources.KPI_col_name;
            columnView.Text = Resources.KPIs_View;
            buttonUp.Text = Resources.Button_Up;
            buttonDown.Text = Resources.Button_down;
            buttonOK.Text = Resources.Button_OK;
            buttonCancel.Text = Resources.Button_Cancel;
            Util.setButtonWidth(buttonOK);
            Util.setButtonWidth(buttonCancel);
            toolTip1.SetToolTip(buttonShow, Resources.KPIs_Show_Matric);
            toolTip1.SetToolTip(buttonShowAll, Resources.KPIs_Show_All_Matric);
            toolTip1.SetToolTip(buttonHide, Resources.KPIs_Hide_Metric);
            toolTip1.SetToolTip(buttonHideAll, Resources.KPIs_Hide_All_Metric);
            toolTip1.SetToolTip(buttonUp, Resources.KPIs_Mv_up);
            toolTip1.SetToolTip(buttonDown, Resources.KPIs_Mv_down);
            progressBar1.RightToLeftLayout = Connect.right2left;

            // comboView gets exactly the labels of viewLabels, so a combo index and a ViewStatus
            // value are the same number, which listSelected_SelectedIndexChanged and
            // comboView_SelectedIndexChanged rely on.
            comboView.Items.AddRange(viewLabels);
            // Thirteen columns are listed and the first five start checked; for the percent and
            // range columns the Sheet.KPIs constant is passed as the data name, not as the type.
            addColumn(Resources.KPI_col_name, "kpiName", null, true);
            addColumn(Resources.KPI_col_value, "kpiValue", Sheet.KPIs.NUMBER, true);
            addColumn(Resources.KPI_col_target, "kpiTarget", Sheet.KPIs.NUMBER, true);
            addColumn(Resources.KPI_col_percentTargetValue, Sheet.KPIs.PERCENT, null, true);
            addColumn(Resources.KPI_col_rangeIcon, Sheet.KPIs.RANGE, null, true);
            addColumn(Resources.KPI_col_version, "versionid", Sheet.KPIs.VERSION, false);
            addColumn(Resources.KPI_col_modelID, "modelid", null, false);
            addColumn(Resources.KPI_col_contextID, "kpiContextid", null, false);
            addColumn(Resources.KPI_col_kpiID, "kpiid", null, false);
            addColumn(Resources.KPI_col_kpiOrigin, "kpiOrigin", null, false);
            addColumn(Resources.KPI_col_calcMethod, "kpiCalcMethod", null, false);
            addColumn(Resources.KPI_col_userID, "userid", null, false);
            addColumn(Resources.KPI_col_viewAccess, "viewAccess", null, false);

            models = kpiAccess.getModels();
            foreach (Model m in models)
            {
                comboModel.Items.Add(m.displayName);
            }
            // Setting SelectedIndex raises comboModel_SelectedIndexChanged, which selects the
            // first version and so loads the tree before the dialog is shown; with no models
            // nothing is selected and ShowTheForm returns null.
            if (models.Length > 0) comboModel.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the dialog for the models getKPIsFromServer fetched, or KPI_noKpiAvailable when
        /// there are none.
        /// </summary>
        public static KPIs ShowTheForm(KPIAccess kpiAccess, Sheet.KPIs sheetAccess)
        {
            Logger.MethodStart();
            KPIs form = new KPIs(kpiAccess, sheetAccess);
            // The form is built, and its first version's KPIs loaded, before this check; with no
            // models it is never shown. Otherwise the form is returned after ShowDialog returns,
            // whether it was closed by OK or Cancel.
            if (form.models.Length == 0)
            {
                Util.messageShow(Resources.KPI_noKpiAvailable, Resources.MessageBox_INFORMATIONNEEDED, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.MethodEndAbort();
                return null;
            }
            form.ShowDialog();
            Logger.MethodEnd();
            return form;
        }

        private void addColumn(string displayName, string dataName, string type, bool show)
        {
            // index records the position in listColumns, so the first column gets 0 and the
            // thirteenth 12; visible is set true here for every column, and show only decides
            // whether the item starts checked.
            DisplayName column = new DisplayName();
            column.displayName = displayName;
            column.dataName = dataName;
            column.type = type;
            column.index = listColumns.Items.Count;
            column.visible = true;
            listColumns.Items.Add(column, show);
        }

        internal void comboModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilding the versions and selecting the first one raises
            // comboVersion_SelectedIndexChanged, which reloads the tree for the new model; a model
            // with no versions leaves the version combo empty.
            comboVersion.Items.Clear();
            foreach (Data.Version v in models[comboModel.SelectedIndex].Versions)
            {
                comboVersion.Items.Add(Util.versionFormat(v.versionid));
            }
            if (comboVersion.Items.Count > 0) comboVersion.SelectedIndex = 0;
        }

        /// <summary>
        /// Lists the KPIs of the chosen version under their KPI contexts. For All Versions each KPI
        /// is listed once, as the ALL_VERSIONS entry, so its value is asked across the versions.
        /// </summary>
        internal void comboVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            Logger.MethodStart();
            Model model = models[comboModel.SelectedIndex];
            Data.Version version = model.Versions[comboVersion.SelectedIndex];
            // Both lists are cleared, so KPIs chosen for another version are dropped rather than
            // mixed into the new table.
            treeAvailable.Nodes.Clear();
            listSelected.Items.Clear();
            // version.kpiContexts is read only after this call; if either it or the definitions
            // are null, the cleared tree and list stay empty.
            kpiAccess.getKPIContextsFromServer(model.ModelID, version);
            List<KPIDefinition> kpis = kpiAccess.getKPIdefinitions(model.ModelID, version);
            if (kpis == null || version.kpiContexts == null)
            {
                Logger.MethodEndAbort();
                return;
            }
            foreach (KPIContextVersion context in version.kpiContexts)
            {
                TreeNode contextNode = treeAvailable.Nodes.Add(context.kpiContextName);
                foreach (KPIDefinition kpi in kpis)
                {
                    // The node key is kpiid, so Find keeps one node per KPI within a context even
                    // when the definitions repeat it; a definition whose context id matches no
                    // context is not listed.
                    if (context.kpiContextid.Equals(kpi.kpiContextid) && contextNode.Nodes.Find(kpi.kpiid, false).Length == 0)
                    {
                        // The change is made on the definition object itself, the same object that
                        // show puts into listSelected and buttonOK_Click sends for values.
                        if (version.versionid.Equals(Constants.ALL_VERSIONS)) kpi.versionid = Constants.ALL_VERSIONS;
                        contextNode.Nodes.Add(kpi.kpiid, kpi.kpiName).Tag = kpi;
                    }
                }
            }
            treeAvailable.ExpandAll();
            Logger.MethodEnd();
        }

        /// <summary>
        /// Shows the chosen KPI, or every KPI of the chosen context.
        /// </summary>
        internal void buttonShow_Click(object sender, EventArgs e)
        {
            TreeNode node = treeAvailable.SelectedNode;
            if (node == null)
            {
                Util.messageShow(Resources.KPI_noKpiSelected, Resources.MessageBox_INFORMATIONNEEDED, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A KPI node has a Tag and no children, so only it is shown; a context node has no
            // Tag, so only its children are shown.
            if (node.Tag != null) show(node);
            foreach (TreeNode child in node.Nodes) show(child);
        }

        internal void buttonShowAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in treeAvailable.Nodes)
            {
                // Only second-level nodes are passed, since those carry the definitions; show
                // skips any already listed.
                foreach (TreeNode child in node.Nodes) show(child);
            }
        }

        private void show(TreeNode node)
        {
            // Duplicates are found by reference: the item's Tag holds the same KPIDefinition
            // object as the tree node, so a KPI is listed only once.
            foreach (ListViewItem item in listSelected.Items)
            {
                if (item.Tag == node.Tag) return;
            }
            KPIDefinition kpi = (KPIDefinition)node.Tag;
            ListViewItem added = listSelected.Items.Add(kpi.kpiName);
            // The status cast to int picks its label, e.g. status 0 gives viewLabels[0]; the view
            // text is sub-item 1, which comboView_SelectedIndexChanged later updates.
            added.SubItems.Add(viewLabels[(int)kpi.status]);
            added.Tag = kpi;
        }

        internal void buttonHide_Click(object sender, EventArgs e)
        {
            // With MultiSelect off this removes at most one item; the KPI stays in the tree and
            // can be shown again.
            foreach (ListViewItem item in listSelected.SelectedItems) item.Remove();
        }

        internal void buttonHideAll_Click(object sender, EventArgs e)
        {
            listSelected.Items.Clear();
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
        /// Moves the one chosen KPI a place up (-1) or down (1) in the order of the table's rows.
        /// </summary>
        private void move(int step)
        {
            // Moving needs exactly one chosen item, so nothing happens when none is selected.
            if (listSelected.SelectedItems.Count != 1) return;
            ListViewItem item = listSelected.SelectedItems[0];
            int index = item.Index + step;
            // E.g. with three items, moving the last down gives index 3, equal to Count, so it
            // stops; moving the first up gives -1.
            if (index < 0 || index >= listSelected.Items.Count) return;
            // After Remove the list is one shorter, so inserting at the target index places the
            // item past its neighbour: A,B,C with A moved down gives index 1, then B,C, then
            // B,A,C. Removal drops the selection, so it is set again.
            item.Remove();
            listSelected.Items.Insert(index, item);
            item.Selected = true;
        }

        internal void listSelected_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting the combo raises comboView_SelectedIndexChanged, which writes the same
            // status back to the selected item, so nothing changes; when the selection is cleared
            // the combo keeps its last value.
            if (listSelected.SelectedItems.Count > 0)
                comboView.SelectedIndex = (int)((KPIDefinition)listSelected.SelectedItems[0].Tag).status;
        }

        /// <summary>
        /// Gives the chosen KPIs the chosen view status.
        /// </summary>
        internal void comboView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected a change of the combo touches no KPI.
            foreach (ListViewItem item in listSelected.SelectedItems)
            {
                ((KPIDefinition)item.Tag).status = (KPIDefinition.ViewStatus)comboView.SelectedIndex;
                item.SubItems[1].Text = viewLabels[comboView.SelectedIndex];
            }
        }

        /// <summary>
        /// Gets the chosen KPIs' values (advancing the progress bar) and inserts the table.
        /// </summary>
        internal void buttonOK_Click(object sender, EventArgs e)
        {
            Logger.MethodStart();
            List<KPIDefinition> chosen = new List<KPIDefinition>();
            // Rows are taken in listSelected's current order, which buttonUp and buttonDown set.
            foreach (ListViewItem item in listSelected.Items) chosen.Add((KPIDefinition)item.Tag);
            List<DisplayName> columns = new List<DisplayName>();
            foreach (DisplayName column in listColumns.CheckedItems)
            {
                // Only checked columns get show set here; the list keeps listColumns' order, that
                // of the addColumn calls, not the order of checking.
                column.show = true;
                columns.Add(column);
            }
            string title = textTitle.Text.Trim();
            // The checks run in this order and each failure only warns, leaving the dialog open
            // with the user's choices.
            if (chosen.Count == 0)
            {
                Util.messageShow(Resources.KPIs_empty, Resources.MessageBox_INFORMATIONNEEDED, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (columns.Count == 0)
            {
                Util.messageShow(Resources.KPI_noColsSelected, Resources.MessageBox_INFORMATIONNEEDED, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (title.Length == 0 || sheetAccess.isNameBeingUsed(title))
            {
                // An empty title and one that sheetAccess reports as used get different messages
                // under the same caption.
                Util.messageShow(title.Length == 0 ? Resources.Instances_EnterTitleForInstances : Resources.Instances_TitleInUse,
                    Resources.Instances_enterTableTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The bar counts one step per chosen KPI, starting at zero, and is handed to
                // getKPIValuesFromServer to advance.
                progressBar1.Maximum = chosen.Count;
                progressBar1.Value = 0;
                List<KPIDefinition> values = kpiAccess.getKPIValuesFromServer(chosen, progressBar1);
                // When no values come back the dialog stays open, with no message from this
                // method.
                if (values != null)
                {
                    try
                    {
                        sheetAccess.insertKPIsToSheet(values, columns, title);
                        // The dialog closes only after the insert succeeds; a failure is logged
                        // with its stack trace and reported, and the dialog stays open for another
                        // try.
                        Close();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(" Problem inserting the KPI table " + ex.Message + "\n" + ex.StackTrace);
                        Util.messageShow(Resources.KPI_unableInsertKpiTable, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            Logger.MethodEnd();
        }

        internal void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing ends ShowDialog, after which ShowTheForm returns the form to its caller.
            Close();
        }
    }
}
