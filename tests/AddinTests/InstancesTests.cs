/*
 * Drives the Get Instances form and the Refresh Instances ribbon callback against the fixture's
 * server, then checks the Excel tables, the saved filters and the message boxes that result. Every
 * test loads the add-in from the shared fixture. GetInstances sets up a Dialogs watcher before it
 * clicks the ribbon, so the modal form is filled by a callback queued on the form's own thread.
 * Choose picks a context and metrics on an open form. Table finds a list object by its title, and
 * Column reads one column's data cells as strings so the assertions can compare plain text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;
using Excel = Microsoft.Office.Interop.Excel;
using Forms = com.ibm.wbimonitor.addin.excel.Forms;
using Xunit;

namespace AddinTests
{
    /// <summary>
    /// Get Instances, Update Instances and Refresh Instances through Connect's callbacks, with the
    /// Get Instances form driven through its handlers.
    /// </summary>
    [Collection("addin")]
    public class InstancesTests
    {
        /// <summary>
        /// xUnit supplies this through the "addin" collection, so test classes in that collection
        /// share one fixture and their tests do not run in parallel.
        /// </summary>
        readonly AddinFixture fixture;
        public InstancesTests(AddinFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// Matches on dataName, not on the shown text, so "OrderID" finds the item shown as "Order
        /// ID". First throws when nothing matches, so a missing metric fails at the lookup rather
        /// than later.
        /// </summary>
        static DisplayName Item(System.Collections.IList items, string dataName)
        {
            return items.Cast<DisplayName>().First(dn => dn.dataName == dataName);
        }

        /// <summary>Clicks Get Instances and hands the form, once shown, to fill; fill ends with OK.
        /// fill runs after the tick, so the message boxes it leads to are answered too. A progress
        /// form left open once its worker is done is closed, and its message added to the messages.</summary>
        internal static Dialogs GetInstances(Addin addin, Action<Forms.Instances> fill)
        {
            // Declared before it is assigned so the lambda below can reach the Dialogs being built
            // and add the progress form's message to it.
            Dialogs dialogs = null;
            dialogs = new Dialogs(f =>
            {
                Forms.Instances form = f as Forms.Instances;
                // BeginInvoke queues fill on the form's UI thread, so it runs only once this
                // handler has returned and the modal form is up.
                if (form != null) form.BeginInvoke(fill, form);
                Forms.InstancesProgress progress = f as Forms.InstancesProgress;
                // For any form that is neither the instances form nor the progress form, this
                // returns false.
                if (progress == null) return form != null;
                // Reads the progress form's non-public fields by reflection. GetField would return
                // null for a public or misspelt name, and the call on it would then throw.
                Func<string, object> field = name => typeof(Forms.InstancesProgress)
                    .GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(progress);
                System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)field("backgroundWorker1");
                // Runs on the progress form's thread and returns early if the form has already
                // closed itself. Only a form still open after its worker finishes has its label
                // text recorded and is then closed.
                System.ComponentModel.RunWorkerCompletedEventHandler left = (s, e) => progress.BeginInvoke((Action)(() =>
                {
                    if (!progress.Visible) return;
                    dialogs.Messages.Add(((Label)field("message")).Text);
                    progress.Close();
                }));
                // A worker that has already finished will not raise RunWorkerCompleted again, so
                // the handler is called directly. Otherwise it is attached and runs on completion.
                if (worker.IsBusy) worker.RunWorkerCompleted += left;
                else left(null, null);
                return true;
            });
            // Callers dispose the returned Dialogs with an empty using block, so their assertions
            // run after the click has returned.
            addin.Click("getInstances");
            return dialogs;
        }

        /// <summary>Chooses the Order context of the model's first version and lists the metrics in that order.</summary>
        internal static void Choose(Forms.Instances form, string title, params string[] metrics)
        {
            // Finds the model by its tree label, then takes its first version and that version's
            // first context. Nodes[0] throws if either level is empty.
            TreeNode order = form.treeContexts.Nodes.Cast<TreeNode>().First(n => n.Text == "Order Handling").Nodes[0].Nodes[0];
            form.treeContexts.SelectedNode = order;
            foreach (string metric in metrics)
            {
                // Clearing first leaves only this metric selected when Add is pressed, so the
                // metrics go across one at a time in the order given.
                form.listAvailable.ClearSelected();
                form.listAvailable.SelectedItem = Item(form.listAvailable.Items, metric);
                form.buttonAdd_Click(null, null);
            }
            form.textTitle.Text = title;
        }

        static List<string> Column(Excel.ListObject table, string name)
        {
            // Turns the column's 1-based index within the table into a sheet column. For a table
            // starting in column B (2), a column with Index 3 is sheet column 2 + 3 - 1 = 4.
            int column = table.Range.Column + table.ListColumns[name].Index - 1;
            // ListRows skips the header row. Concatenating with "" turns Value2 into text: an
            // empty cell (null) gives "", and a number stored as 3.0 gives "3".
            return table.ListRows.Cast<Excel.ListRow>()
                .Select(row => "" + ((Excel.Range)table.Range.Worksheet.Cells[row.Range.Row, column]).Value2).ToList();
        }

        static Excel.ListObject Table(Addin addin, string title)
        {
            // Expects the sheet and its table to share the title. Indexing by a name that does not
            // exist throws.
            return ((Excel.Worksheet)addin.Workbook.Worksheets[title]).ListObjects[title];
        }

        [Fact]
        public void GetInstancesWithDataAndTimeFilterMakesTableOnNewSheet()
        {
            Addin addin = fixture.Load();
            using (GetInstances(addin, form =>
            {
                // Lowercase "europe" is expected to match rows whose Region is "Europe", so
                // filters are not case sensitive unless checkCase is set, as the form test shows.
                Choose(form, "Europe Q1", "OrderID", "Region", "Created");
                form.comboFMetric.SelectedItem = Item(form.comboFMetric.Items, "Region");
                form.comboOperator.SelectedIndex = (int)DataFilter.fieldOperators.equals;
                // One value per line. The saved filter below keeps them as two separate criteria,
                // in the order entered and with their case unchanged.
                form.textValues.Text = "europe\r\nÜbersee";
                form.buttonAddFilter_Click(null, null);
                form.comboTType.SelectedIndex = (int)MetricTimeFilter.types.fixedInterval;
                form.dateFrom.Value = new DateTime(2024, 1, 1);
                form.dateTo.Value = new DateTime(2024, 3, 31);
                form.buttonOK_Click(null, null);
            })) { }

            Excel.ListObject table = Table(addin, "Europe Q1");
            // The instance ID column comes first, ahead of the chosen metrics, whose headers show
            // display names rather than data names.
            Assert.Equal(new[] { Resources.Alerts_instanceid, "Order ID", "Region", "Created" },
                table.ListColumns.Cast<Excel.ListColumn>().Select(c => c.Name));
            Assert.Equal(new[] { "3", "6" }, Column(table, Resources.Alerts_instanceid));
            Assert.Equal(new[] { "Europe", "Europe" }, Column(table, "Region"));
            // The context's filters are kept in the workbook for the next table.
            MonitorContextMetrics saved = Forms.Util.getInstanceFilters(new MonitorContextMetrics
                { modelid = "OrderModel", versionid = "20240115093000", mcid = "Order" }, addin.Workbook);
            Assert.Equal("Region", saved.dataFilters.Single().fieldName);
            Assert.Equal(new[] { "europe", "Übersee" }, saved.dataFilters.Single().matchingCriteria);
            Assert.Equal(MetricTimeFilter.types.fixedInterval, saved.metricTimeFilter.type);
        }

        [Fact]
        public void UpdateInstancesRemovesAndAddsMetricColumnsAndKeepsUserColumns()
        {
            Addin addin = fixture.Load();
            using (GetInstances(addin, form =>
            {
                Choose(form, "To update", "OrderID", "Customer", "Amount");
                form.buttonOK_Click(null, null);
            })) { }
            Excel.ListObject table = Table(addin, "To update");
            // A column added by the user is not a metric. The update must keep both the column and
            // the value typed into it.
            table.ListColumns.Add(Type.Missing).Name = "Note";
            // Row + 1 is the first data row under the header. Column + 4 is the fifth table
            // column: the new Note, after instance ID, Order ID, Customer and Amount.
            Excel.Range note = (Excel.Range)table.Range.Worksheet.Cells[table.Range.Row + 1, table.Range.Column + 4];
            note.Value2 = "call back";
            // The user renames the sheet: its name becomes the table's title.
            table.Range.Worksheet.Name = "Renamed";

            using (GetInstances(addin, form =>
            {
                // Update mode lists the table chosen by its sheet's new name in listToList, and
                // Note is expected there as a user column.
                form.radioUpdate.Checked = true;
                form.comboTables.SelectedItem = "Renamed";
                Assert.Contains(form.listToList.Items.Cast<DisplayName>(), dn => dn.type == Constants.USER_COLUMN && dn.displayName == "Note");
                form.listToList.ClearSelected();
                form.listToList.SelectedItem = Item(form.listToList.Items, "Amount");
                // Removes Amount and adds Region. The expected columns show that removed metrics
                // drop out, the user column keeps its place and new metrics are appended.
                form.buttonRemove_Click(null, null);
                form.listAvailable.ClearSelected();
                form.listAvailable.SelectedItem = Item(form.listAvailable.Items, "Region");
                form.buttonAdd_Click(null, null);
                form.buttonOK_Click(null, null);
            })) { }

            table = Table(addin, "Renamed");
            Assert.Equal(new[] { Resources.Alerts_instanceid, "Order ID", "Customer", "Note", "Region" },
                table.ListColumns.Cast<Excel.ListColumn>().Select(c => c.Name));
            Assert.Equal("call back", Column(table, "Note")[0]);
            Assert.Equal("America", Column(table, "Region")[0]);
            // The count is whatever the fixture's server returns for this context, since neither a
            // filter nor a maximum was set.
            Assert.Equal(12, table.ListRows.Count);
            using (Dialogs dialogs = new Dialogs())
            {
                // No message box here shows that Refresh Instances still finds the renamed,
                // updated table.
                addin.Click("doRefreshInstances");
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void RefreshInstancesUpdatesAddsAndRemovesRowsByInstanceId()
        {
            Addin addin = fixture.Load();
            ServerConfig config = new ServerConfig();
            int pageSize = config.PageSize;
            // With 5 rows per page and a maximum of 6, the fetch needs a full page plus one more
            // row. PageSize is a stored setting, so the finally block puts the old value back for
            // later tests.
            config.PageSize = 5;
            config.store();
            try
            {
                // One page and one row, under a title outside ASCII.
                using (GetInstances(addin, form =>
                {
                    Choose(form, "Größe", "OrderID", "Customer");
                    form.textMax.Text = "6";
                    form.buttonOK_Click(null, null);
                })) { }
                Excel.ListObject table = Table(addin, "Größe");
                Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, Column(table, Resources.Alerts_instanceid));

                // ListRows is 1-based, so this deletes instance 2's row.
                table.ListRows[2].Delete();
                // Row + 1 is instance 1's row, and Column + 2 is the third table column, Customer,
                // after instance ID and Order ID.
                Excel.Range customer = (Excel.Range)table.Range.Worksheet.Cells[table.Range.Row + 1, table.Range.Column + 2];
                customer.Value2 = "changed";
                // The new row gets 999 in its first cell, the instance ID column. No instance has
                // that ID, so refresh must drop the row.
                Excel.ListRow stale = table.ListRows.Add(Type.Missing);
                ((Excel.Range)table.Range.Worksheet.Cells[stale.Range.Row, stale.Range.Column]).Value2 = "999";

                using (Dialogs dialogs = new Dialogs())
                {
                    addin.Click("doRefreshInstances");
                    Assert.Empty(dialogs.Messages);
                }
                // Refresh matches rows by instance ID: the remaining rows keep their order, the
                // deleted instance 2 comes back at the end, row 999 goes, and the edited Customer
                // takes the server's value again.
                Assert.Equal(new[] { "1", "3", "4", "5", "6", "2" }, Column(table, Resources.Alerts_instanceid));
                Assert.Equal("Globex", Column(table, "Customer")[0]);

                ((Excel.Range)table.Range.Worksheet.Cells[table.Range.Row + 2, table.Range.Column + 1]).Activate();
                using (Dialogs dialogs = new Dialogs())
                {
                    addin.Click("doRefreshInstances");
                    // The resource holds literal \n sequences, and the message shown has real line
                    // breaks, so the expected text is built the same way.
                    Assert.Equal(new[] { String.Format(Resources.Connect_tableInUse, "Größe").Replace("\\n", "\n") }, dialogs.Messages);
                }

                // With all arguments Missing, Excel inserts the sheet before the active one and
                // picks its name, so the name is read back for the expected message.
                Excel.Worksheet empty = (Excel.Worksheet)addin.Workbook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                empty.Activate();
                using (Dialogs dialogs = new Dialogs())
                {
                    addin.Click("doRefreshInstances");
                    Assert.Equal(new[] { String.Format(Resources.Connect_noTablesFound, empty.Name) }, dialogs.Messages);
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the smaller page size never leaks into
                // other tests.
                config.PageSize = pageSize;
                config.store();
            }
        }

        [Fact]
        public void AnInsertThatFailsLeavesTheProgressFormOpenWithTheProblem()
        {
            Addin addin = fixture.Load();
            // A sheet cannot be named with a slash, so the insert fails.
            Dialogs dialogs;
            using (dialogs = GetInstances(addin, form =>
            {
                Choose(form, "Q1/2024", "OrderID");
                form.buttonOK_Click(null, null);
            })) { }
            // Two messages: first the insert error box, then the text of the progress form that
            // GetInstances found still open and closed.
            Assert.Equal(2, dialogs.Messages.Count);
            // Only the first 20 characters are compared, so the details that follow in the message
            // do not affect the test.
            Assert.StartsWith(Resources.Instances_errorInsertInstances.Substring(0, 20), dialogs.Messages[0]);
            Assert.Equal(Resources.Instances_problemWorksheet, dialogs.Messages[1]);
        }

        [Fact]
        public void FormRefusesTitleInUseMaximumOutOfBoundsValuesOfAnotherTypeAndBadDurations()
        {
            Addin addin = fixture.Load();
            ModelAccess modelAccess = new ModelAccess(new ServerConfig());
            // The form is built and driven directly, without the ribbon, so each handler runs
            // inline and its message boxes are recorded in call order.
            Forms.Instances form = new Forms.Instances(modelAccess, new com.ibm.wbimonitor.addin.excel.Sheet.Instances(addin.Workbook));
            TreeNode order = form.treeContexts.Nodes[0].Nodes[0].Nodes[0];
            // The form is never shown, so the AfterSelect handler is called by hand with the first
            // model's first version's first context.
            form.treeContexts_AfterSelect(null, new TreeViewEventArgs(order));
            form.listAvailable.SelectedItem = Item(form.listAvailable.Items, "OrderID");
            form.buttonAdd_Click(null, null);
            List<string> expected = new List<string>();
            using (Dialogs dialogs = new Dialogs())
            {
                // A title equal to an existing sheet's name is refused.
                form.textTitle.Text = addin.Sheet.Name;
                form.buttonOK_Click(null, null);
                expected.Add(Resources.Instances_TitleInUse);
                form.textTitle.Text = "New table";
                // 15000 lies outside the allowed maximum, so OK is refused again.
                form.textMax.Text = "15000";
                form.buttonOK_Click(null, null);
                expected.Add(Resources.Instances_max_invalid);

                form.comboFMetric.SelectedItem = Item(form.comboFMetric.Items, "Amount");
                form.comboOperator.SelectedIndex = (int)DataFilter.fieldOperators.equals;
                // Each line must parse as the metric's type. "abc" is not a decimal, so the whole
                // filter is refused and the filter list stays empty.
                form.textValues.Text = "12.5\r\nabc";
                form.buttonAddFilter_Click(null, null);
                expected.Add(String.Format(Resources.InstancesFilter_invalidListValues, "abc", "Amount", Resources.Type_DECIMAL).Replace("\\n", "\n"));

                form.comboFMetric.SelectedItem = Item(form.comboFMetric.Items, "DeliveryTime");
                form.comboOperator.SelectedIndex = (int)DataFilter.fieldOperators.greaterThan;
                // Read as days, hours, minutes and seconds. The 25 in the hours place is refused.
                form.textValues.Text = "1 25 0 0";
                form.buttonAddFilter_Click(null, null);
                expected.Add(String.Format(Resources.InstancesFilter_invalidListValues, "1 25 0 0", "Delivery Time", Resources.Type_DURATION).Replace("\\n", "\n"));
                Assert.Equal(expected, dialogs.Messages);
            }
            Assert.Empty(form.listFilters.Items);
            // None of the refused OK presses added a sheet.
            Assert.Equal(1, addin.Workbook.Worksheets.Count);

            // A duration entered as days, hours, minutes and seconds is sent in its duration('…') form.
            form.textValues.Text = "";
            form.numDays.Value = 1;
            form.numHours.Value = 2;
            form.numMinutes.Value = 3;
            form.numSeconds.Value = 4;
            // Add Value writes the spin boxes into the values box as days, hours, minutes and
            // seconds. Adding the filter then converts that to the ISO 8601 form: 1 2 3 4 becomes
            // P0Y0M1DT2H3M4S.
            form.buttonAddValue_Click(null, null);
            Assert.Equal("1 2 3 4", form.textValues.Text);
            form.buttonAddFilter_Click(null, null);
            MetricDataFilter filter = (MetricDataFilter)form.listFilters.Items[0];
            Assert.Equal(new[] { "duration('P0Y0M1DT2H3M4S')" }, filter.matchingCriteria);
            Assert.Equal("greaterThan", filter.fieldOperator);

            // With these filters the server has no instance: "europe" matches no "Europe" when case sensitive.
            form.comboFMetric.SelectedItem = Item(form.comboFMetric.Items, "Region");
            form.comboOperator.SelectedIndex = (int)DataFilter.fieldOperators.equals;
            form.textValues.Text = "europe";
            form.checkCase.Checked = true;
            form.buttonAddFilter_Click(null, null);
            form.textMax.Text = "10";
            using (Dialogs dialogs = new Dialogs())
            {
                form.buttonOK_Click(null, null);
                Assert.Equal(new[] { Resources.Instances_noInstancesReturned }, dialogs.Messages);
                // With the server gone, the filtered request (a POST) says so.
                modelAccess.serverConfig.Address = "http://localhost:1";
                form.buttonOK_Click(null, null);
                Assert.Equal(new[] { Resources.Instances_noInstancesReturned, Resources.ERROR_getServerResponse }, dialogs.Messages);
                modelAccess.serverConfig.Address = fixture.Address;
            }
            Assert.Equal(1, addin.Workbook.Worksheets.Count);
            // Reselecting the context shows its filters again. The case-sensitive Region filter is
            // second, after the duration filter, and keeps its flag.
            form.treeContexts_AfterSelect(null, new TreeViewEventArgs(order));
            Assert.True(((MetricDataFilter)form.listFilters.Items[1]).caseSensitive);
        }

        [Fact]
        public void ASavedInstancesTablePropertyWhoseTableIsGoneIsDroppedAndTheNextTableRefreshed()
        {
            Addin addin = fixture.Load();
            using (GetInstances(addin, form =>
            {
                Choose(form, "Kept", "OrderID", "Customer");
                form.buttonOK_Click(null, null);
            })) { }
            // props[1] is the new table's property. It is removed and added again after a property
            // naming a table that does not exist, so refresh meets the missing table first.
            Excel.CustomProperties props = addin.Sheet.CustomProperties;
            Excel.CustomProperty kept = props[1];
            string saved = (string)kept.Value;
            kept.Delete();
            // An Instances that holds only a title, stored under the same name prefix that table
            // properties use.
            props.Add(Constants.INSTANCES_PROP + "Gone", new com.ibm.wbimonitor.addin.excel.Data.Instances { userTitle = "Gone" }.getPropString());
            props.Add(Constants.INSTANCES_PROP + "Kept", saved);
            Excel.ListObject table = Table(addin, "Kept");
            ((Excel.Range)table.Range.Worksheet.Cells[table.Range.Row + 1, table.Range.Column + 2]).Value2 = "changed";
            using (Dialogs dialogs = new Dialogs())
            {
                addin.Click("doRefreshInstances");
                // One message for the missing table. The next table is still refreshed and the
                // dangling property is removed, as the checks below show.
                Assert.Equal(new[] { string.Format(Resources.Connect_tableNotInSheet, "Gone") }, dialogs.Messages);
            }
            Assert.Equal("Globex", Column(table, "Customer")[0]);
            foreach (Microsoft.Office.Interop.Excel.CustomProperty prop in addin.Sheet.CustomProperties)
                Assert.NotEqual(Constants.INSTANCES_PROP + "Gone", prop.Name);
        }

        [Fact]
        public void AnUnknownModelGivesTheServersErrorAsAccessGetDataProblem()
        {
            fixture.Load();
            using (Dialogs dialogs = new Dialogs())
            {
                // Asks the server for the contexts of a model it does not know. The message box
                // must carry the server's address and the HTTP 404 status.
                new ModelAccess(new ServerConfig()).getMonitorContextsFromServer("NoSuchModel", new com.ibm.wbimonitor.addin.excel.Data.Version("20240115093000", "NoSuchModel"));
                string message = Assert.Single(dialogs.Messages);
                Assert.StartsWith(Resources.Access_getDataProblem.Substring(0, 20), message);
                Assert.Contains(fixture.Address, message);
                Assert.Contains("404", message);
            }
        }
    }
}
