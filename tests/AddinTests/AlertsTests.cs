using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Forms;
using com.ibm.wbimonitor.addin.excel.Properties;
using Excel = Microsoft.Office.Interop.Excel;
using Xunit;

namespace AddinTests
{
    /// <summary>
    /// The alerts view against the server stand-in's alerts of admin (1-4), jdoe (5, 6) and none of bsmith.
    /// </summary>
    [Collection("addin")]
    public class AlertsTests
    {
        readonly AddinFixture fixture;
        public AlertsTests(AddinFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// StoreSettings writes the settings again on each call, with the password equal to the
        /// user name, and the access is built on the returned config.
        /// </summary>
        AlertAccess Access(string user) { return new AlertAccess(fixture.StoreSettings(user)); }

        /// <summary>The view of a user, shown modeless so that its handlers can be called.</summary>
        AlertsView Open(Addin addin, string user = "admin")
        {
            // Show rather than ShowDialog returns at once, so the test thread can go on to call
            // the view's handlers.
            AlertsView view = new AlertsView(Access(user), new com.ibm.wbimonitor.addin.excel.Alerts(addin.App));
            view.Show();
            return view;
        }

        static string[] Shown(AlertsView view)
        {
            // Ids come from each item's Tag, an Alert, in the order the list holds them.
            return view.listAlerts.Items.Cast<ListViewItem>().Select(i => ((Alert)i.Tag).id).ToArray();
        }

        static ListViewItem Item(AlertsView view, string id)
        {
            return view.listAlerts.Items.Cast<ListViewItem>().FirstOrDefault(i => ((Alert)i.Tag).id == id);
        }

        static void Select(AlertsView view, params string[] ids)
        {
            // Sets Selected on every item, so items not named are deselected, and ids not in the
            // list are ignored.
            foreach (ListViewItem item in view.listAlerts.Items) item.Selected = ids.Contains(((Alert)item.Tag).id);
        }

        /// <summary>
        /// Reads through a new access, so the result is the server's state rather than the view's
        /// cached list.
        /// </summary>
        List<Alert> OnServer(string user) { return Access(user).getAlertsFromServer().getAlerts(); }

        /// <summary>Clicks the Yes or No button of a message box (buttons named as the answer under Mono).</summary>
        static void Answer(Form box, DialogResult answer)
        {
            // First throws if no button has that text, which fails the test.
            box.Controls.OfType<Button>().First(b => b.Text == answer.ToString()).PerformClick();
        }

        [Fact]
        public void AlertsButtonListsEachUsersAlertsReadAndUnread()
        {
            // Each entry holds the column header texts, the image indexes of items 5 and 6 joined
            // by a comma, and the message label text.
            var seen = new List<Tuple<string[], string, string>>();
            foreach (string user in new[] { "jdoe", "bsmith" })
            {
                Addin addin = fixture.Load(user);
                // The handler catches the AlertsView that the ribbon button opens modally; closing
                // it ends the modal loop so that Click returns.
                using (new Dialogs(f =>
                {
                    AlertsView view = f as AlertsView;
                    if (view == null) return false;
                    // An absent item gives a null ImageIndex, which joins as empty text, so a user
                    // with neither alert gives ",".
                    seen.Add(Tuple.Create(view.listAlerts.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray(),
                        string.Join(",", new[] { "5", "6" }.Select(id => Item(view, id)?.ImageIndex)), view.labelMessage.Text));
                    view.Close();
                    return true;
                }))
                    addin.Click("doAlerts");
            }
            Assert.Equal(new[] { Resources.Alerts_subject1, Resources.Alerts_creationTimestampLocalized1, Resources.Alerts_modelid1,
                Resources.Alerts_instanceid1 }, seen[0].Item1);
            // Image index 1 marks an unread alert and 0 a read one, as the mark-read test shows,
            // so jdoe's alert 5 is unread and alert 6 is read.
            Assert.Equal("1,0", seen[0].Item2);
            // seen[0] is jdoe's view and seen[1] bsmith's, in the order of the loop.
            Assert.Equal(Resources.AlertsView_clickConfigurationForAlerts, seen[0].Item3);
            Assert.Equal(Resources.AlertsView_noAlerts, seen[1].Item3);
        }

        [Fact]
        public void DetailsShowTheAlertAsTheServerGivesIt()
        {
            using (AlertsView view = Open(fixture.Load()))
            {
                Select(view, "1");
                Dialogs dialogs;
                // The Dialogs timer must exist before the call so that it ticks inside the message
                // box's modal loop; with no handler the box is closed with OK.
                using (dialogs = new Dialogs())
                    view.buttonDetails_Click(null, null);
                // Single means the details produce exactly one message box.
                Assert.Contains(Resources.AlertBody_Body + ": Order A-1018 of Stark Industries has no delivery time", dialogs.Messages.Single());
            }
        }

        [Fact]
        public void MarkReadThenUnreadSetsTheFlagOnTheServer()
        {
            using (AlertsView view = Open(fixture.Load()))
            {
                Select(view, "3");
                // Handlers are called directly, with null sender and arguments.
                view.buttonRead_Click(null, null);
                // acknowledged is held as the text "true" or "false", not as a bool.
                Assert.Equal("true", OnServer("admin").Single(a => a.id == "3").acknowledged);
                Assert.Equal(0, Item(view, "3").ImageIndex);
                // Item 3 is selected again before the second handler call.
                Select(view, "3");
                view.buttonUnread_Click(null, null);
                Assert.Equal("false", OnServer("admin").Single(a => a.id == "3").acknowledged);
                // Back to unread, so alert 3 ends in the state it started in.
                Assert.Equal(1, Item(view, "3").ImageIndex);
            }
        }

        [Fact]
        public void DeleteRemovesOnlyOnceConfirmedAndAnAlertGoneCannotBeMarked()
        {
            Addin addin = fixture.Load();
            // Two views on one add-in: other keeps its own list, loaded before view deletes alert
            // 4.
            using (AlertsView view = Open(addin))
            using (AlertsView other = Open(addin))
            {
                // First No, then Yes: No must leave alert 4 on the server and in the list, and Yes
                // must remove it from both.
                foreach (DialogResult answer in new[] { DialogResult.No, DialogResult.Yes })
                {
                    Select(view, "4");
                    using (new Dialogs(f =>
                    {
                        // Only the delete confirmation is answered here; any other message box
                        // falls through to the default close with OK.
                        if (Dialogs.MessageText(f) != Resources.Alerts_deleteAlertConfirmation) return false;
                        Answer(f, answer);
                        return true;
                    }))
                        view.buttonDelete_Click(null, null);
                    Assert.Equal(answer == DialogResult.No, OnServer("admin").Any(a => a.id == "4"));
                    Assert.Equal(answer == DialogResult.No, Item(view, "4") != null);
                }

                // other still lists alert 4, so marking it read sends an id that the server no
                // longer has.
                Select(other, "4");
                Dialogs dialogs;
                using (dialogs = new Dialogs())
                    other.buttonRead_Click(null, null);
                // one message, the server's error, shown by AlertAccess alone
                Assert.Contains("Alert 4 not found", dialogs.Messages.Single());
                // After the failed call the stale item is gone from other's list too.
                Assert.Null(Item(other, "4"));
            }
        }

        [Fact]
        public void ForwardGivesTheAlertToTheUserPicked()
        {
            using (AlertsView view = Open(fixture.Load()))
            {
                Select(view, "2");
                using (new Dialogs(f =>
                {
                    AlertForward forward = f as AlertForward;
                    if (forward == null) return false;
                    // The filter "jd" must narrow the user list to jdoe alone.
                    forward.textFilter.Text = "jd";
                    forward.buttonFilter_Click(null, null);
                    Assert.Equal(new object[] { "jdoe" }, forward.listUsers.Items.Cast<object>());
                    forward.listUsers.SelectedItem = "jdoe";
                    // Setting DialogResult closes the modal form and counts as OK.
                    forward.DialogResult = DialogResult.OK;
                    return true;
                }))
                    view.buttonForward_Click(null, null);
            }
            // Alert 2 arrives in jdoe's alerts unread.
            Assert.Contains(OnServer("jdoe"), a => a.subject == "Big order from Acme Corp" && a.acknowledged == "false");
        }

        [Fact]
        public void SubscriptionNeedsADeliveryChoiceAndEachSortedRowKeepsItsOwnSubscription()
        {
            Dialogs dialogs;
            using (AlertsView view = Open(fixture.Load()))
            using (dialogs = new Dialogs(f =>
            {
                AlertSubscribe form = f as AlertSubscribe;
                if (form == null) return false;
                // The steps are posted to the form's message loop and run after this tick returns;
                // returning true keeps Dialogs from closing the form itself.
                f.BeginInvoke((Action)(() =>
                {
                    // Sorting by the first column moves rows away from the order of the
                    // subscriptions, which is what the later assertion on each row's own
                    // subscription relies on.
                    form.gridSubscriptions.Sort(form.gridSubscriptions.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
                    DataGridViewRow row = form.gridSubscriptions.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Late delivery");
                    // With all four delivery choices cleared, the first OK is refused with
                    // Delivery_err; after pager is set, the second OK gives Options_Upd.
                    foreach (string column in new[] { "columnEmail", "columnPager", "columnDashboard", "columnCell" }) row.Cells[column].Value = false;
                    form.buttonOK_Click(null, null);
                    row.Cells["columnPager"].Value = true;
                    form.buttonOK_Click(null, null);
                }));
                return true;
            }))
                view.buttonSubscription_Click(null, null);
            // Both messages come in that order, and there are no others.
            Assert.Equal(new[] { Resources.AlertSubscriptions_Delivery_err, Resources.AlertSubscriptions_Options_Upd }, dialogs.Messages);
            // sorted by name, each row still sends its own subscription's choices
            Assert.Equal(new[] { "LateDelivery:False,True,False,False", "BigOrder:False,False,True,False", "TicketWaiting:False,False,True,True" },
                Access("admin").getAlertsSubscriptionsFromServer().alertSubscriptions.Select(s => s.id + ":" + string.Join(",", s.email, s.pager, s.dashboard, s.cell)));
            // A subscription the server no longer has: its error reaches the caller.
            AlertSubscriptionsUpdate gone = new AlertSubscriptionsUpdate { alertSubscriptions = new List<AlertSubscriptionUpdate> { new AlertSubscriptionUpdate { id = "Gone" } } };
            // ThrowsAny accepts any exception type, as long as its message names the subscription.
            Assert.Contains("Gone", Assert.ThrowsAny<Exception>(() => Access("admin").updateAlertSubscriptions(gone)).Message);
        }

        [Fact]
        public void ConfigurationIsSavedInTheWorkbookAndReadBackByANewView()
        {
            Addin addin = fixture.Load();
            Dialogs dialogs;
            using (AlertsView view = Open(addin))
            {
                using (dialogs = new Dialogs(f =>
                {
                    AlertConfiguration form = f as AlertConfiguration;
                    if (form == null) return false;
                    f.BeginInvoke((Action)(() =>
                    {
                        // Unchecks the modelid column, found by its data name rather than by its
                        // position.
                        form.listColumns.SetItemChecked(form.listColumns.Items.Cast<DisplayName>().ToList().FindIndex(c => c.dataName == "modelid"), false);
                        foreach (object[] filter in new[] { new object[] { "subject", DataFilter.fieldOperators.like, "%ORDER%" },
                            new object[] { "body", DataFilter.fieldOperators.notInData, "Zürich" } })
                        {
                            form.comboField.SelectedIndex = form.comboField.Items.Cast<DisplayName>().ToList().FindIndex(c => c.dataName == (string)filter[0]);
                            // The operator is set by the enum's value, so the combo's items must
                            // follow the enum's order.
                            form.comboOperator.SelectedIndex = (int)filter[1];
                            form.textValue.Text = (string)filter[2];
                            form.buttonAdd_Click(null, null);
                        }
                        form.radioRead.Checked = true;
                        form.comboType.SelectedIndex = (int)TimeFilter.types.fixedInterval;
                        // From and to are the same date here, so the first OK is refused with
                        // fixedTimetheSame; moving to Nov 1 lets the second OK through.
                        form.pickerFrom.Value = form.pickerTo.Value = new DateTime(2024, 7, 1);
                        form.buttonOK_Click(null, null);
                        form.pickerTo.Value = new DateTime(2024, 11, 1);
                        form.buttonOK_Click(null, null);
                    }));
                    return true;
                }))
                    view.buttonConfiguration_Click(null, null);
                // A single message means the second OK was accepted silently.
                Assert.Equal(new[] { Resources.AlertTimeFilter_fixedTimetheSame }, dialogs.Messages);
                // After both filters and the time setting, alert 2 is the only one shown.
                Assert.Equal(new[] { "2" }, Shown(view));
            }

            // A new view reads the configuration back from the workbook: the same row, the hidden
            // column, and the second filter's non-ASCII value.
            using (AlertsView again = Open(addin))
            {
                Assert.Equal(new[] { "2" }, Shown(again));
                Assert.DoesNotContain(Resources.Alerts_modelid1, again.listAlerts.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.Equal("Zürich", again.config.dataFilters[1].matching);
                // Changing the first filter only in memory and refreshing must hide every alert,
                // and the label then says so.
                again.config.dataFilters[0].matching = "%nothing%";
                again.buttonRefresh_Click(null, null);
                Assert.Equal(Resources.AlertsView_allAlertsFiltered, again.labelMessage.Text);
            }
        }

        [Fact]
        public void CopyWritesTheSelectedAlertsUnderAHeadingRowOnANewSheet()
        {
            Addin addin = fixture.Load();
            using (AlertsView view = Open(addin))
            {
                Dialogs dialogs;
                // With nothing selected, copying gives noAlertsForWorksheet and the active sheet
                // stays the same.
                using (dialogs = new Dialogs())
                    view.buttonCopy_Click(null, null);
                Assert.Equal(new[] { Resources.AlertsView_noAlertsForWorksheet }, dialogs.Messages);

                Excel.Worksheet first = addin.Sheet;
                Select(view, "1", "3");
                // Copying alerts 1 and 3 adds a sheet that becomes the active one, so addin.Sheet
                // differs from first.
                view.buttonCopy_Click(null, null);
                Excel.Worksheet sheet = addin.Sheet;
                Assert.NotSame(first, sheet);
                Func<int, int, object> cell = (row, column) => ((Excel.Range)sheet.Cells[row, column]).Value2;
                // Row 1 holds the headings, rows 2 and 3 the two alerts, and row 4 is empty, so
                // only the selected alerts were written.
                Assert.Equal(new object[] { Resources.Alerts_subject1, "Order A-1018 not delivered", "Ticket T-506 waiting", null },
                    new[] { cell(1, 1), cell(2, 1), cell(3, 1), cell(4, 1) });
                // Column 4 holds the instance ids, which come back from Value2 as the doubles 18.0
                // and 6.0.
                Assert.Equal(new object[] { Resources.Alerts_instanceid1, 18.0, 6.0 }, new[] { cell(1, 4), cell(2, 4), cell(3, 4) });
            }
        }

        /// <summary>
        /// body is the empty string while contextid is left unset, so the isNull rows test both an
        /// empty value and a missing one.
        /// </summary>
        static readonly Alert sample = new Alert { subject = "Order A-1018 (late)", acknowledged = "true", body = "" };

        /// <summary>
        /// Each row gives field, operator, value, case sensitivity and the expected result. For
        /// example, "Order..." sorts before "P", so lessThan passes and greaterThanOrEquals fails.
        /// like must match the whole value, so a case-sensitive "A-1018%" fails on "Order", while
        /// "order a-1018 (LATE%" passes because its parentheses are matched as plain characters.
        /// </summary>
        [Theory]
        // strings, by default without case
        [InlineData("subject", DataFilter.fieldOperators.equals, "order a-1018 (LATE)", false, true)]
        [InlineData("subject", DataFilter.fieldOperators.equals, "order a-1018 (LATE)", true, false)]
        [InlineData("subject", DataFilter.fieldOperators.notEquals, "Order", true, true)]
        [InlineData("subject", DataFilter.fieldOperators.lessThan, "P", true, true)]
        [InlineData("subject", DataFilter.fieldOperators.greaterThanOrEquals, "P", true, false)]
        [InlineData("subject", DataFilter.fieldOperators.inData, "a-10", false, true)]
        [InlineData("subject", DataFilter.fieldOperators.notInData, "A-10", true, false)]
        // booleans
        [InlineData("acknowledged", DataFilter.fieldOperators.equals, "TRUE", true, true)]
        [InlineData("acknowledged", DataFilter.fieldOperators.notEquals, "true", false, false)]
        // like and not like: % for any text, the whole value, other characters as themselves
        [InlineData("subject", DataFilter.fieldOperators.like, "order%", false, true)]
        [InlineData("subject", DataFilter.fieldOperators.like, "A-1018%", true, false)]
        [InlineData("subject", DataFilter.fieldOperators.like, "order a-1018 (LATE%", false, true)]
        [InlineData("subject", DataFilter.fieldOperators.notLike, "%A-1018%", true, false)]
        // empty and missing values
        [InlineData("body", DataFilter.fieldOperators.isNull, "", false, true)]
        [InlineData("body", DataFilter.fieldOperators.notNull, "", false, false)]
        [InlineData("contextid", DataFilter.fieldOperators.isNull, "", false, true)]
        [InlineData("contextid", DataFilter.fieldOperators.notNull, "", false, false)]
        [InlineData("subject", DataFilter.fieldOperators.notNull, "", false, true)]
        // saved without a filter value
        [InlineData("subject", DataFilter.fieldOperators.isNull, null, false, false)]
        [InlineData("subject", DataFilter.fieldOperators.notNull, null, false, true)]
        public void DataFilterApplyOperators(string field, DataFilter.fieldOperators op, string value, bool caseSensitive, bool passes)
        {
            // The field type comes from the view's column list, and Single throws if the field is
            // not a column.
            DataFilter filter = new DataFilter { fieldName = field, fieldOperator = (int)op, matching = value, caseSensitive = caseSensitive,
                fieldType = AlertsView.alertColumns(true).Single(c => c.dataName == field).type };
            // Before enabled is set, apply passes the sample on every row, whatever the operator.
            Assert.True(filter.apply(sample));
            filter.enabled = true;
            Assert.Equal(passes, filter.apply(sample));
        }
    }
}
