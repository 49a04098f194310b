namespace com.ibm.wbimonitor.addin.excel.Forms
{
    partial class Instances
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabContext = new System.Windows.Forms.TabPage();
            this.radioNew = new System.Windows.Forms.RadioButton();
            this.radioUpdate = new System.Windows.Forms.RadioButton();
            this.labelTable = new System.Windows.Forms.Label();
            this.comboTables = new System.Windows.Forms.ComboBox();
            this.checkAllVersions = new System.Windows.Forms.CheckBox();
            this.labelContext = new System.Windows.Forms.Label();
            this.treeContexts = new System.Windows.Forms.TreeView();
            this.tabMetrics = new System.Windows.Forms.TabPage();
            this.labelAvailable = new System.Windows.Forms.Label();
            this.listAvailable = new System.Windows.Forms.ListBox();
            this.panelMove = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonRemoveAll = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.labelToList = new System.Windows.Forms.Label();
            this.listToList = new System.Windows.Forms.ListBox();
            this.labelMove = new System.Windows.Forms.Label();
            this.tabFilters = new System.Windows.Forms.TabPage();
            this.groupData = new System.Windows.Forms.GroupBox();
            this.labelFMetric = new System.Windows.Forms.Label();
            this.comboFMetric = new System.Windows.Forms.ComboBox();
            this.labelOperator = new System.Windows.Forms.Label();
            this.comboOperator = new System.Windows.Forms.ComboBox();
            this.labelValues = new System.Windows.Forms.Label();
            this.textValues = new System.Windows.Forms.TextBox();
            this.labelValuesHint = new System.Windows.Forms.Label();
            this.checkCase = new System.Windows.Forms.CheckBox();
            this.panelDuration = new System.Windows.Forms.FlowLayoutPanel();
            this.numDays = new System.Windows.Forms.NumericUpDown();
            this.labelDays = new System.Windows.Forms.Label();
            this.numHours = new System.Windows.Forms.NumericUpDown();
            this.labelHours = new System.Windows.Forms.Label();
            this.numMinutes = new System.Windows.Forms.NumericUpDown();
            this.labelMinutes = new System.Windows.Forms.Label();
            this.numSeconds = new System.Windows.Forms.NumericUpDown();
            this.labelSeconds = new System.Windows.Forms.Label();
            this.buttonAddValue = new System.Windows.Forms.Button();
            this.listFilters = new System.Windows.Forms.CheckedListBox();
            this.buttonAddFilter = new System.Windows.Forms.Button();
            this.buttonDeleteFilter = new System.Windows.Forms.Button();
            this.groupTime = new System.Windows.Forms.GroupBox();
            this.labelTMetric = new System.Windows.Forms.Label();
            this.comboTMetric = new System.Windows.Forms.ComboBox();
            this.labelTType = new System.Windows.Forms.Label();
            this.comboTType = new System.Windows.Forms.ComboBox();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.comboPeriod = new System.Windows.Forms.ComboBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.numAmount = new System.Windows.Forms.NumericUpDown();
            this.labelFrom = new System.Windows.Forms.Label();
            this.dateFrom = new System.Windows.Forms.DateTimePicker();
            this.labelTo = new System.Windows.Forms.Label();
            this.dateTo = new System.Windows.Forms.DateTimePicker();
            this.labelZone = new System.Windows.Forms.Label();
            this.comboZone = new System.Windows.Forms.ComboBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textTitle = new System.Windows.Forms.TextBox();
            this.labelMax = new System.Windows.Forms.Label();
            this.textMax = new System.Windows.Forms.TextBox();
            this.panelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabContext.SuspendLayout();
            this.tabMetrics.SuspendLayout();
            this.panelMove.SuspendLayout();
            this.tabFilters.SuspendLayout();
            this.groupData.SuspendLayout();
            this.panelDuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSeconds)).BeginInit();
            this.groupTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAmount)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabContext);
            this.tabControl1.Controls.Add(this.tabMetrics);
            this.tabControl1.Controls.Add(this.tabFilters);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(680, 450);
            this.tabControl1.TabIndex = 0;
            // 
            // tabContext
            // 
            this.tabContext.Controls.Add(this.radioNew);
            this.tabContext.Controls.Add(this.radioUpdate);
            this.tabContext.Controls.Add(this.labelTable);
            this.tabContext.Controls.Add(this.comboTables);
            this.tabContext.Controls.Add(this.checkAllVersions);
            this.tabContext.Controls.Add(this.labelContext);
            this.tabContext.Controls.Add(this.treeContexts);
            this.tabContext.Location = new System.Drawing.Point(4, 22);
            this.tabContext.Name = "tabContext";
            this.tabContext.Size = new System.Drawing.Size(672, 424);
            this.tabContext.TabIndex = 0;
            this.tabContext.Text = "Model and Monitor Context";
            // 
            // radioNew
            // 
            this.radioNew.AutoSize = true;
            this.radioNew.Checked = true;
            this.radioNew.Location = new System.Drawing.Point(10, 10);
            this.radioNew.Name = "radioNew";
            this.radioNew.TabIndex = 0;
            this.radioNew.TabStop = true;
            this.radioNew.Text = "Instances";
            // 
            // radioUpdate
            // 
            this.radioUpdate.AutoSize = true;
            this.radioUpdate.Location = new System.Drawing.Point(10, 35);
            this.radioUpdate.Name = "radioUpdate";
            this.radioUpdate.TabIndex = 1;
            this.radioUpdate.Text = "UpdateInstances";
            this.radioUpdate.CheckedChanged += new System.EventHandler(this.radioUpdate_CheckedChanged);
            // 
            // labelTable
            // 
            this.labelTable.AutoSize = true;
            this.labelTable.Location = new System.Drawing.Point(200, 38);
            this.labelTable.Name = "labelTable";
            this.labelTable.TabIndex = 2;
            this.labelTable.Text = "Table";
            // 
            // comboTables
            // 
            this.comboTables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTables.Enabled = false;
            this.comboTables.Location = new System.Drawing.Point(280, 34);
            this.comboTables.Name = "comboTables";
            this.comboTables.Size = new System.Drawing.Size(300, 21);
            this.comboTables.TabIndex = 3;
            this.comboTables.SelectedIndexChanged += new System.EventHandler(this.comboTables_SelectedIndexChanged);
            // 
            // checkAllVersions
            // 
            this.checkAllVersions.AutoSize = true;
            this.checkAllVersions.Location = new System.Drawing.Point(10, 65);
            this.checkAllVersions.Name = "checkAllVersions";
            this.checkAllVersions.TabIndex = 4;
            this.checkAllVersions.Text = "Show All Version";
            this.checkAllVersions.CheckedChanged += new System.EventHandler(this.checkAllVersions_CheckedChanged);
            // 
            // labelContext
            // 
            this.labelContext.AutoSize = true;
            this.labelContext.Location = new System.Drawing.Point(10, 92);
            this.labelContext.Name = "labelContext";
            this.labelContext.TabIndex = 5;
            this.labelContext.Text = "Select monitor models and monitor contexts";
            // 
            // treeContexts
            // 
            this.treeContexts.HideSelection = false;
            this.treeContexts.Location = new System.Drawing.Point(10, 112);
            this.treeContexts.Name = "treeContexts";
            this.treeContexts.Size = new System.Drawing.Size(650, 300);
            this.treeContexts.TabIndex = 6;
            this.treeContexts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeContexts_AfterSelect);
            // 
            // tabMetrics
            // 
            this.tabMetrics.Controls.Add(this.labelAvailable);
            this.tabMetrics.Controls.Add(this.listAvailable);
            this.tabMetrics.Controls.Add(this.panelMove);
            this.tabMetrics.Controls.Add(this.labelToList);
            this.tabMetrics.Controls.Add(this.listToList);
            this.tabMetrics.Controls.Add(this.labelMove);
            this.tabMetrics.Location = new System.Drawing.Point(4, 22);
            this.tabMetrics.Name = "tabMetrics";
            this.tabMetrics.Size = new System.Drawing.Size(672, 424);
            this.tabMetrics.TabIndex = 1;
            this.tabMetrics.Text = "Metric Columns";
            // 
            // labelAvailable
            // 
            this.labelAvailable.AutoSize = true;
            this.labelAvailable.Location = new System.Drawing.Point(10, 10);
            this.labelAvailable.Name = "labelAvailable";
            this.labelAvailable.TabIndex = 0;
            this.labelAvailable.Text = "Available";
            // 
            // listAvailable
            // 
            this.listAvailable.FormattingEnabled = true;
            this.listAvailable.Location = new System.Drawing.Point(10, 30);
            this.listAvailable.Name = "listAvailable";
            this.listAvailable.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listAvailable.Size = new System.Drawing.Size(225, 330);
            this.listAvailable.TabIndex = 1;
            this.listAvailable.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.metric_Format);
            // 
            // panelMove
            // 
            this.panelMove.Controls.Add(this.buttonAdd);
            this.panelMove.Controls.Add(this.buttonRemove);
            this.panelMove.Controls.Add(this.buttonRemoveAll);
            this.panelMove.Controls.Add(this.buttonUp);
            this.panelMove.Controls.Add(this.buttonDown);
            this.panelMove.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelMove.Location = new System.Drawing.Point(240, 30);
            this.panelMove.Name = "panelMove";
            this.panelMove.Size = new System.Drawing.Size(195, 200);
            this.panelMove.TabIndex = 2;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Text = "Remove Metric from List";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonRemoveAll
            // 
            this.buttonRemoveAll.Name = "buttonRemoveAll";
            this.buttonRemoveAll.TabIndex = 2;
            this.buttonRemoveAll.Text = "Remove All";
            this.buttonRemoveAll.UseVisualStyleBackColor = true;
            this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.TabIndex = 3;
            this.buttonUp.Text = "Up";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.TabIndex = 4;
            this.buttonDown.Text = "Down";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // labelToList
            // 
            this.labelToList.AutoSize = true;
            this.labelToList.Location = new System.Drawing.Point(440, 10);
            this.labelToList.Name = "labelToList";
            this.labelToList.TabIndex = 3;
            this.labelToList.Text = "Metric(s) to List";
            // 
            // listToList
            // 
            this.listToList.FormattingEnabled = true;
            this.listToList.Location = new System.Drawing.Point(440, 30);
            this.listToList.Name = "listToList";
            this.listToList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listToList.Size = new System.Drawing.Size(222, 330);
            this.listToList.TabIndex = 4;
            this.listToList.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.metric_Format);
            // 
            // labelMove
            // 
            this.labelMove.AutoSize = true;
            this.labelMove.Location = new System.Drawing.Point(10, 370);
            this.labelMove.MaximumSize = new System.Drawing.Size(650, 0);
            this.labelMove.Name = "labelMove";
            this.labelMove.TabIndex = 5;
            this.labelMove.Text = "Move Metric up and down";
            // 
            // tabFilters
            // 
            this.tabFilters.Controls.Add(this.groupData);
            this.tabFilters.Controls.Add(this.groupTime);
            this.tabFilters.Location = new System.Drawing.Point(4, 22);
            this.tabFilters.Name = "tabFilters";
            this.tabFilters.Size = new System.Drawing.Size(672, 424);
            this.tabFilters.TabIndex = 2;
            this.tabFilters.Text = "Filters";
            // 
            // groupData
            // 
            this.groupData.Controls.Add(this.labelFMetric);
            this.groupData.Controls.Add(this.comboFMetric);
            this.groupData.Controls.Add(this.labelOperator);
            this.groupData.Controls.Add(this.comboOperator);
            this.groupData.Controls.Add(this.labelValues);
            this.groupData.Controls.Add(this.textValues);
            this.groupData.Controls.Add(this.labelValuesHint);
            this.groupData.Controls.Add(this.checkCase);
            this.groupData.Controls.Add(this.panelDuration);
            this.groupData.Controls.Add(this.listFilters);
            this.groupData.Controls.Add(this.buttonAddFilter);
            this.groupData.Controls.Add(this.buttonDeleteFilter);
            this.groupData.Location = new System.Drawing.Point(5, 5);
            this.groupData.Name = "groupData";
            this.groupData.Size = new System.Drawing.Size(660, 250);
            this.groupData.TabIndex = 0;
            this.groupData.TabStop = false;
            this.groupData.Text = "Data Filters";
            // 
            // labelFMetric
            // 
            this.labelFMetric.AutoSize = true;
            this.labelFMetric.Location = new System.Drawing.Point(10, 22);
            this.labelFMetric.Name = "labelFMetric";
            this.labelFMetric.TabIndex = 0;
            this.labelFMetric.Text = "Metric";
            // 
            // comboFMetric
            // 
            this.comboFMetric.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFMetric.FormattingEnabled = true;
            this.comboFMetric.Location = new System.Drawing.Point(110, 18);
            this.comboFMetric.Name = "comboFMetric";
            this.comboFMetric.Size = new System.Drawing.Size(210, 21);
            this.comboFMetric.TabIndex = 1;
            this.comboFMetric.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.metric_Format);
            this.comboFMetric.SelectedIndexChanged += new System.EventHandler(this.comboFMetric_SelectedIndexChanged);
            // 
            // labelOperator
            // 
            this.labelOperator.AutoSize = true;
            this.labelOperator.Location = new System.Drawing.Point(340, 22);
            this.labelOperator.Name = "labelOperator";
            this.labelOperator.TabIndex = 2;
            this.labelOperator.Text = "Operator";
            // 
            // comboOperator
            // 
            this.comboOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOperator.Location = new System.Drawing.Point(440, 18);
            this.comboOperator.Name = "comboOperator";
            this.comboOperator.Size = new System.Drawing.Size(210, 21);
            this.comboOperator.TabIndex = 3;
            // 
            // labelValues
            // 
            this.labelValues.AutoSize = true;
            this.labelValues.Location = new System.Drawing.Point(10, 50);
            this.labelValues.Name = "labelValues";
            this.labelValues.TabIndex = 4;
            this.labelValues.Text = "Matching Condition";
            // 
            // textValues
            // 
            this.textValues.AcceptsReturn = true;
            this.textValues.Location = new System.Drawing.Point(110, 47);
            this.textValues.Multiline = true;
            this.textValues.Name = "textValues";
            this.textValues.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textValues.Size = new System.Drawing.Size(210, 60);
            this.textValues.TabIndex = 5;
            // 
            // labelValuesHint
            // 
            this.labelValuesHint.AutoSize = true;
            this.labelValuesHint.Location = new System.Drawing.Point(340, 50);
            this.labelValuesHint.MaximumSize = new System.Drawing.Size(310, 0);
            this.labelValuesHint.Name = "labelValuesHint";
            this.labelValuesHint.TabIndex = 6;
            this.labelValuesHint.Text = "Enter multiple values for the field";
            // 
            // checkCase
            // 
            this.checkCase.AutoSize = true;
            this.checkCase.Location = new System.Drawing.Point(340, 86);
            this.checkCase.Name = "checkCase";
            this.checkCase.TabIndex = 6;
            this.checkCase.Text = "Case Sens";
            // 
            // panelDuration
            // 
            this.panelDuration.Controls.Add(this.numDays);
            this.panelDuration.Controls.Add(this.labelDays);
            this.panelDuration.Controls.Add(this.numHours);
            this.panelDuration.Controls.Add(this.labelHours);
            this.panelDuration.Controls.Add(this.numMinutes);
            this.panelDuration.Controls.Add(this.labelMinutes);
            this.panelDuration.Controls.Add(this.numSeconds);
            this.panelDuration.Controls.Add(this.labelSeconds);
            this.panelDuration.Controls.Add(this.buttonAddValue);
            this.panelDuration.Enabled = false;
            this.panelDuration.Location = new System.Drawing.Point(106, 112);
            this.panelDuration.Name = "panelDuration";
            this.panelDuration.Size = new System.Drawing.Size(550, 32);
            this.panelDuration.TabIndex = 7;
            // 
            // numDays
            // 
            this.numDays.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numDays.Name = "numDays";
            this.numDays.Size = new System.Drawing.Size(50, 20);
            this.numDays.TabIndex = 0;
            // 
            // labelDays
            // 
            this.labelDays.AutoSize = true;
            this.labelDays.Margin = new System.Windows.Forms.Padding(0, 6, 6, 0);
            this.labelDays.Name = "labelDays";
            this.labelDays.TabIndex = 1;
            this.labelDays.Text = "day(s)";
            // 
            // numHours
            // 
            this.numHours.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.numHours.Name = "numHours";
            this.numHours.Size = new System.Drawing.Size(40, 20);
            this.numHours.TabIndex = 2;
            // 
            // labelHours
            // 
            this.labelHours.AutoSize = true;
            this.labelHours.Margin = new System.Windows.Forms.Padding(0, 6, 6, 0);
            this.labelHours.Name = "labelHours";
            this.labelHours.TabIndex = 3;
            this.labelHours.Text = "hours(s)";
            // 
            // numMinutes
            // 
            this.numMinutes.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.numMinutes.Name = "numMinutes";
            this.numMinutes.Size = new System.Drawing.Size(40, 20);
            this.numMinutes.TabIndex = 4;
            // 
            // labelMinutes
            // 
            this.labelMinutes.AutoSize = true;
            this.labelMinutes.Margin = new System.Windows.Forms.Padding(0, 6, 6, 0);
            this.labelMinutes.Name = "labelMinutes";
            this.labelMinutes.TabIndex = 5;
            this.labelMinutes.Text = "minute(s)";
            // 
            // numSeconds
            // 
            this.numSeconds.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.numSeconds.Name = "numSeconds";
            this.numSeconds.Size = new System.Drawing.Size(40, 20);
            this.numSeconds.TabIndex = 6;
            // 
            // labelSeconds
            // 
            this.labelSeconds.AutoSize = true;
            this.labelSeconds.Margin = new System.Windows.Forms.Padding(0, 6, 6, 0);
            this.labelSeconds.Name = "labelSeconds";
            this.labelSeconds.TabIndex = 7;
            this.labelSeconds.Text = "second(s)";
            // 
            // buttonAddValue
            // 
            this.buttonAddValue.Name = "buttonAddValue";
            this.buttonAddValue.TabIndex = 8;
            this.buttonAddValue.Text = "Add";
            this.buttonAddValue.UseVisualStyleBackColor = true;
            this.buttonAddValue.Click += new System.EventHandler(this.buttonAddValue_Click);
            // 
            // listFilters
            // 
            this.listFilters.FormattingEnabled = true;
            this.listFilters.Location = new System.Drawing.Point(10, 150);
            this.listFilters.Name = "listFilters";
            this.listFilters.Size = new System.Drawing.Size(520, 90);
            this.listFilters.TabIndex = 8;
            this.listFilters.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.filter_Format);
            this.listFilters.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listFilters_ItemCheck);
            // 
            // buttonAddFilter
            // 
            this.buttonAddFilter.Location = new System.Drawing.Point(540, 150);
            this.buttonAddFilter.Name = "buttonAddFilter";
            this.buttonAddFilter.TabIndex = 9;
            this.buttonAddFilter.Text = "Add Filter";
            this.buttonAddFilter.UseVisualStyleBackColor = true;
            this.buttonAddFilter.Click += new System.EventHandler(this.buttonAddFilter_Click);
            // 
            // buttonDeleteFilter
            // 
            this.buttonDeleteFilter.Location = new System.Drawing.Point(540, 182);
            this.buttonDeleteFilter.Name = "buttonDeleteFilter";
            this.buttonDeleteFilter.TabIndex = 10;
            this.buttonDeleteFilter.Text = "Delete Filter";
            this.buttonDeleteFilter.UseVisualStyleBackColor = true;
            this.buttonDeleteFilter.Click += new System.EventHandler(this.buttonDeleteFilter_Click);
            // 
            // groupTime
            // 
            this.groupTime.Controls.Add(this.labelTMetric);
            this.groupTime.Controls.Add(this.comboTMetric);
            this.groupTime.Controls.Add(this.labelTType);
            this.groupTime.Controls.Add(this.comboTType);
            this.groupTime.Controls.Add(this.labelPeriod);
            this.groupTime.Controls.Add(this.comboPeriod);
            this.groupTime.Controls.Add(this.labelAmount);
            this.groupTime.Controls.Add(this.numAmount);
            this.groupTime.Controls.Add(this.labelFrom);
            this.groupTime.Controls.Add(this.dateFrom);
            this.groupTime.Controls.Add(this.labelTo);
            this.groupTime.Controls.Add(this.dateTo);
            this.groupTime.Controls.Add(this.labelZone);
            this.groupTime.Controls.Add(this.comboZone);
            this.groupTime.Controls.Add(this.labelDescription);
            this.groupTime.Location = new System.Drawing.Point(5, 260);
            this.groupTime.Name = "groupTime";
            this.groupTime.Size = new System.Drawing.Size(660, 155);
            this.groupTime.TabIndex = 1;
            this.groupTime.TabStop = false;
            this.groupTime.Text = "Time Filters";
            // 
            // labelTMetric
            // 
            this.labelTMetric.AutoSize = true;
            this.labelTMetric.Location = new System.Drawing.Point(10, 22);
            this.labelTMetric.Name = "labelTMetric";
            this.labelTMetric.TabIndex = 0;
            this.labelTMetric.Text = "Metric";
            // 
            // comboTMetric
            // 
            this.comboTMetric.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTMetric.Location = new System.Drawing.Point(110, 18);
            this.comboTMetric.Name = "comboTMetric";
            this.comboTMetric.Size = new System.Drawing.Size(210, 21);
            this.comboTMetric.TabIndex = 1;
            this.comboTMetric.SelectedIndexChanged += new System.EventHandler(this.timeFilter_Changed);
            // 
            // labelTType
            // 
            this.labelTType.AutoSize = true;
            this.labelTType.Location = new System.Drawing.Point(340, 22);
            this.labelTType.Name = "labelTType";
            this.labelTType.TabIndex = 2;
            this.labelTType.Text = "Time Filter Type";
            // 
            // comboTType
            // 
            this.comboTType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTType.Location = new System.Drawing.Point(440, 18);
            this.comboTType.Name = "comboTType";
            this.comboTType.Size = new System.Drawing.Size(210, 21);
            this.comboTType.TabIndex = 3;
            this.comboTType.SelectedIndexChanged += new System.EventHandler(this.comboTType_SelectedIndexChanged);
            // 
            // labelPeriod
            // 
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new System.Drawing.Point(10, 50);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.TabIndex = 4;
            this.labelPeriod.Text = "Period";
            // 
            // comboPeriod
            // 
            this.comboPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPeriod.Location = new System.Drawing.Point(110, 46);
            this.comboPeriod.Name = "comboPeriod";
            this.comboPeriod.Size = new System.Drawing.Size(210, 21);
            this.comboPeriod.TabIndex = 5;
            this.comboPeriod.SelectedIndexChanged += new System.EventHandler(this.timeFilter_Changed);
            // 
            // labelAmount
            // 
            this.labelAmount.AutoSize = true;
            this.labelAmount.Location = new System.Drawing.Point(340, 50);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.TabIndex = 6;
            this.labelAmount.Text = "Amount";
            // 
            // numAmount
            // 
            this.numAmount.Location = new System.Drawing.Point(440, 46);
            this.numAmount.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numAmount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numAmount.Name = "numAmount";
            this.numAmount.Size = new System.Drawing.Size(80, 20);
            this.numAmount.TabIndex = 7;
            this.numAmount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numAmount.ValueChanged += new System.EventHandler(this.timeFilter_Changed);
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(10, 78);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.TabIndex = 8;
            this.labelFrom.Text = "From";
            // 
            // dateFrom
            // 
            this.dateFrom.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateFrom.Location = new System.Drawing.Point(110, 74);
            this.dateFrom.Name = "dateFrom";
            this.dateFrom.Size = new System.Drawing.Size(210, 20);
            this.dateFrom.TabIndex = 9;
            this.dateFrom.ValueChanged += new System.EventHandler(this.timeFilter_Changed);
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(340, 78);
            this.labelTo.Name = "labelTo";
            this.labelTo.TabIndex = 10;
            this.labelTo.Text = "To";
            // 
            // dateTo
            // 
            this.dateTo.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTo.Location = new System.Drawing.Point(440, 74);
            this.dateTo.Name = "dateTo";
            this.dateTo.Size = new System.Drawing.Size(210, 20);
            this.dateTo.TabIndex = 11;
            this.dateTo.ValueChanged += new System.EventHandler(this.timeFilter_Changed);
            // 
            // labelZone
            // 
            this.labelZone.AutoSize = true;
            this.labelZone.Location = new System.Drawing.Point(10, 106);
            this.labelZone.Name = "labelZone";
            this.labelZone.TabIndex = 12;
            this.labelZone.Text = "Time Zone";
            // 
            // comboZone
            // 
            this.comboZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboZone.Location = new System.Drawing.Point(110, 102);
            this.comboZone.Name = "comboZone";
            this.comboZone.Size = new System.Drawing.Size(210, 21);
            this.comboZone.TabIndex = 13;
            this.comboZone.SelectedIndexChanged += new System.EventHandler(this.timeFilter_Changed);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(10, 132);
            this.labelDescription.MaximumSize = new System.Drawing.Size(640, 0);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.TabIndex = 14;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.labelTitle);
            this.panelBottom.Controls.Add(this.textTitle);
            this.panelBottom.Controls.Add(this.labelMax);
            this.panelBottom.Controls.Add(this.textMax);
            this.panelBottom.Controls.Add(this.panelButtons);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 450);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(680, 70);
            this.panelBottom.TabIndex = 1;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(10, 12);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Title";
            // 
            // textTitle
            // 
            this.textTitle.Location = new System.Drawing.Point(180, 8);
            this.textTitle.Name = "textTitle";
            this.textTitle.Size = new System.Drawing.Size(250, 20);
            this.textTitle.TabIndex = 1;
            // 
            // labelMax
            // 
            this.labelMax.AutoSize = true;
            this.labelMax.Location = new System.Drawing.Point(10, 42);
            this.labelMax.Name = "labelMax";
            this.labelMax.TabIndex = 2;
            this.labelMax.Text = "Maximum Instance Amount";
            // 
            // textMax
            // 
            this.textMax.Location = new System.Drawing.Point(180, 38);
            this.textMax.Name = "textMax";
            this.textMax.Size = new System.Drawing.Size(80, 20);
            this.textMax.TabIndex = 3;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelButtons.Location = new System.Drawing.Point(450, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.panelButtons.Size = new System.Drawing.Size(230, 70);
            this.panelButtons.TabIndex = 4;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // Instances
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(680, 520);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Instances";
            this.RightToLeftLayout = true;
            this.Text = "Get Instances";
            this.tabControl1.ResumeLayout(false);
            this.tabContext.ResumeLayout(false);
            this.tabContext.PerformLayout();
            this.tabMetrics.ResumeLayout(false);
            this.tabMetrics.PerformLayout();
            this.panelMove.ResumeLayout(false);
            this.tabFilters.ResumeLayout(false);
            this.groupData.ResumeLayout(false);
            this.groupData.PerformLayout();
            this.panelDuration.ResumeLayout(false);
            this.panelDuration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSeconds)).EndInit();
            this.groupTime.ResumeLayout(false);
            this.groupTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAmount)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
