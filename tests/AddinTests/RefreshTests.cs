/*
 * Checks three things through the loaded add-in: refreshing with no tables shows exactly one
 * message, an auto-refresh tick refreshes only the instance table whose saved last-update time is
 * older than the interval, and the auto-refresh buttons switch the timer and their own enabled
 * states. Every test starts from fx.Load, and all of them share one fixture through the "addin"
 * collection.
 */
using System;
using System.Threading.Tasks;
using com.ibm.wbimonitor.addin.excel;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;
using Excel = Microsoft.Office.Interop.Excel;
using Data = com.ibm.wbimonitor.addin.excel.Data;
using Xunit;

namespace AddinTests
{
    /// <summary>Refresh of both kinds of table, and auto refresh: its Turn ON / Turn OFF buttons and its timer tick.</summary>
    [Collection("addin")]
    public class RefreshTests
    {
        readonly AddinFixture fx;

        public RefreshTests(AddinFixture fx) { this.fx = fx; }

        [Fact]
        public void RefreshBothWithNoTablesSaysSoOnce()
        {
            Addin addin = fx.Load();
            using (Dialogs dialogs = new Dialogs())
            {
                addin.Click("refresh");
                Assert.Equal(new[] { String.Format(Resources.Connect_noTablesFound, addin.Sheet.Name) }, dialogs.Messages);
            }
        }

        /// <summary>
        /// Reads the lastUpdate ticks from the JSON in the sheet's instances property for this
        /// title, and throws if that property is missing, which fails the test.
        /// </summary>
        static long LastUpdate(Excel.Worksheet sheet, string title)
        {
            foreach (Excel.CustomProperty prop in sheet.CustomProperties)
                if (prop.Name.Equals(Constants.INSTANCES_PROP + title))
                    return ModelUtil.CreateFromJson((string)prop.Value).lastUpdate;
            throw new InvalidOperationException("no table " + title);
        }

        [Fact]
        public void AutoRefreshTickRefreshesOnlyTheInstanceTableOlderThanTheInterval()
        {
            Addin addin = fx.Load();
            Excel.Worksheet first = addin.Sheet;
            // The second table of the context starts from the metrics of the first.
            foreach (string title in new[] { "Old", "Recent" })
                using (InstancesTests.GetInstances(addin, form => { InstancesTests.Choose(form, title, title == "Old" ? "OrderID" : "Customer"); form.buttonOK_Click(null, null); })) { }
            Excel.Worksheet old = (Excel.Worksheet)addin.Workbook.Worksheets["Old"], recent = (Excel.Worksheet)addin.Workbook.Worksheets["Recent"];
            // Make "Old" two hours old (the interval is 60 minutes).
            foreach (Excel.CustomProperty prop in old.CustomProperties)
            {
                if (!prop.Name.Equals(Constants.INSTANCES_PROP + "Old")) continue;
                Data.Instances saved = ModelUtil.CreateFromJson((string)prop.Value);
                saved.lastUpdate = DateTime.UtcNow.AddHours(-2).Ticks;
                // A custom property's value is replaced by deleting it and adding it again under
                // the same name with the backdated JSON.
                prop.Delete();
                old.CustomProperties.Add(prop.Name, saved.getPropString());
                break;
            }
            long oldBefore = LastUpdate(old, "Old"), recentBefore = LastUpdate(recent, "Recent");
            first.Activate();

            // The timer ticks on a pool thread (no dialogs there: a message box would time out).
            Assert.True(Task.Run(() => addin.Connect.AutoRefresh(null, null)).Wait(TimeSpan.FromSeconds(60)));
            // Example: the saved time was set to now minus two hours, so it starts before now
            // minus one hour. After the tick it must fall within the last minute.
            Assert.True(LastUpdate(old, "Old") > DateTime.UtcNow.AddMinutes(-1).Ticks && oldBefore < DateTime.UtcNow.AddHours(-1).Ticks);
            // "Recent" was just created, so it is within the interval and its saved time must not
            // change.
            Assert.Equal(recentBefore, LastUpdate(recent, "Recent"));
        }

        [Fact]
        public void TurnOffAndTurnOnStopAndStartTheTimerAndSwapTheButtons()
        {
            Addin addin = fx.Load(autoRefresh: true);
            // Auto refresh starts on, so the first pass expects it off and the second expects it
            // back on.
            foreach (bool on in new[] { false, true })
            {
                addin.Click(on ? "autoOff" : "autoOn");
                Assert.Equal(on, addin.Timer.Enabled);
                Assert.Equal(new[] { on, !on }, new[] { addin.Enabled("autoOn"), addin.Enabled("autoOff") });
            }
        }
    }
}
