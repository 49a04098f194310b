using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using com.ibm.wbimonitor.addin.excel;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Forms;
using com.ibm.wbimonitor.addin.excel.Properties;
using Excel = Microsoft.Office.Interop.Excel;
using Data = com.ibm.wbimonitor.addin.excel.Data;
using SheetKPIs = com.ibm.wbimonitor.addin.excel.Sheet.KPIs;
using SheetInstances = com.ibm.wbimonitor.addin.excel.Sheet.Instances;
using Xunit;

namespace AddinTests
{
    [Collection("addin")]
    public class KPIsTests
    {
        readonly AddinFixture fx;

        public KPIsTests(AddinFixture fx) { this.fx = fx; }

        static object Cell(Excel.Worksheet sheet, int row, int column) { return ((Excel.Range)sheet.Cells[row, column]).Value2; }

        static object Fill(Excel.Worksheet sheet, int row, int column) { return ((Excel.Range)sheet.Cells[row, column]).Interior.Color; }

        static readonly object GREEN = (object)ColorTranslator.ToOle(Color.LimeGreen);

        [Fact]
        public void GetKPIsInsertsATableAndRefreshKPIsRewritesIt()
        {
            Addin addin = fx.Load();
            Excel.Worksheet sheet = addin.Sheet;
            ((Excel.Range)sheet.Cells[3, 2]).Activate();
            int bar = -1, barMax = 0;
            using (Dialogs dialogs = new Dialogs(f =>
            {
                KPIs form = f as KPIs;
                if (form == null) return false;
                form.comboModel.SelectedIndex = 1;          // Customer Support, All Versions
                form.textTitle.Text = "Größe";
                form.buttonShowAll_Click(null, null);
                form.listSelected.Items[0].Selected = true; // Open Tickets
                form.comboView.SelectedIndex = (int)KPIDefinition.ViewStatus.ICON2;
                form.buttonOK_Click(null, null);
                bar = form.progressBar1.Value;
                barMax = form.progressBar1.Maximum;
                return true;
            }))
                addin.Click("getKPIs", "getKPIs");

            Assert.Equal(2, barMax);
            Assert.Equal(barMax, bar);
            Assert.Equal(Resources.KPI_col_name, Cell(sheet, 3, 2));
            Assert.Equal(Resources.KPI_col_percentTargetValue, Cell(sheet, 3, 5));
            Assert.Equal("Open Tickets", Cell(sheet, 4, 2));
            Assert.Equal(5.0, Cell(sheet, 4, 3));
            Assert.Equal(250.0, Cell(sheet, 4, 5));
            Assert.Equal(GREEN, Fill(sheet, 4, 5));
            Assert.Equal(2, sheet.ListObjects["Größe"].ListRows.Count);

            // Refresh rewrites the rows from fresh values and keeps the KPI's view status.
            ((Excel.Range)sheet.Cells[4, 3]).Value2 = "x";
            ((Excel.Range)sheet.Cells[4, 5]).Interior.Color = 0;
            ((Excel.Range)sheet.Cells[20, 20]).Activate();
            using (Dialogs dialogs = new Dialogs())
            {
                addin.Click("refreshKPIs", "doRefreshKPIs");
                Assert.Empty(dialogs.Messages);
            }
            Assert.Equal(5.0, Cell(sheet, 4, 3));
            Assert.Equal(GREEN, Fill(sheet, 4, 5));
        }

        static KPIDefinition Kpi(string value, string target, string rangeType, params string[] bounds)
        {
            KPIDefinition kpi = new KPIDefinition { kpiValue = value, kpiTarget = target, kpiRangeType = rangeType, kpiRanges = new List<KPIRange>() };
            for (int i = 0; i + 1 < bounds.Length; i++)
                kpi.kpiRanges.Add(new KPIRange { kpiRangeDisplayName = "R" + i, kpiRangeStartValue = bounds[i], kpiRangeEndValue = bounds[i + 1] });
            return kpi;
        }

        [Fact]
        public void PercentAndRangeOnEdgeValues()
        {
            // Below the first range, on a bound (a range's start is in it), bounds as numbers.
            Assert.Null(SheetKPIs.rangeOf(Kpi("4", null, "actualValue", "5", "10", "20")));
            Assert.Equal("R1", SheetKPIs.rangeOf(Kpi("10", null, "actualValue", "5", "10", "20")));
            Assert.Equal("R0", SheetKPIs.rangeOf(Kpi("9", null, "actualValue", "5", "10", "20")));
            // A percentage range compares the % of target: 80 of 100 is on the bound 80.
            Assert.Equal("R1", SheetKPIs.rangeOf(Kpi("80", "100", "percentage", "0", "80", "1000")));
            // No target: no %, no percentage range and no band, whatever the status.
            KPIDefinition noTarget = Kpi("80", null, "percentage", "0", "80", "1000");
            Assert.Null(SheetKPIs.percentOfTarget(noTarget));
            Assert.Null(SheetKPIs.rangeOf(noTarget));
            Assert.Equal(-1, SheetKPIs.percentBand(KPIDefinition.ViewStatus.PERCENT10080, null));
            // Bands of "100 - 80 %": on 80 yellow, on 100 green, just below 80 red.
            Assert.Equal(1, SheetKPIs.percentBand(KPIDefinition.ViewStatus.PERCENT10080, 80));
            Assert.Equal(2, SheetKPIs.percentBand(KPIDefinition.ViewStatus.PERCENT10080, 100));
            Assert.Equal(0, SheetKPIs.percentBand(KPIDefinition.ViewStatus.PERCENT10080, 79.99));
        }

        [Fact]
        public void RefreshBothWithNoTablesSaysSoOnce()
        {
            Addin addin = fx.Load();
            using (Dialogs dialogs = new Dialogs())
            {
                addin.Click("refreshBoth", "refresh");
                Assert.Equal(new[] { String.Format(Resources.Connect_noTablesFound, addin.Sheet.Name) }, dialogs.Messages);
            }
        }

        static long LastUpdate(Excel.Worksheet sheet, string title)
        {
            foreach (Excel.CustomProperty prop in sheet.CustomProperties)
                if (prop.Name.Equals(Constants.INSTANCES_PROP + title))
                    return ModelUtil.CreateFromJson((string)prop.Value).lastUpdate;
            throw new InvalidOperationException("no table " + title);
        }

        /// <summary>An instance table of the Ticket context on a new sheet, made as InstancesProgress makes it.</summary>
        static Excel.Worksheet InstanceTable(Addin addin, string title)
        {
            ModelAccess access = new ModelAccess(new ServerConfig());
            List<DisplayName> metrics = new List<DisplayName> { new DisplayName { displayName = "Ticket ID", dataName = "TicketID", type = "STRING" } };
            Data.Instances query = new Data.Instances { modelid = "SupportModel", versionid = "20240301080000", mcid = "Ticket",
                userMetricNames = metrics, dataFilters = new List<MetricDataFilter>() };
            Data.Instances first = access.getInstances(query, 1, 500);
            first.modelid = query.modelid;
            first.mcid = query.mcid;
            first.maxInstances = 1000;
            first.dataFilters = query.dataFilters;
            SheetInstances sheetAccess = new SheetInstances(addin.Workbook);
            Assert.True(new InstancesProgress(access, first, sheetAccess, title, metrics, false, null, false).ShowWithResults());
            return sheetAccess.sheet;
        }

        [Fact]
        public void AutoRefreshTickRefreshesOnlyTheInstanceTableOlderThanTheInterval()
        {
            Addin addin = fx.Load();
            Excel.Worksheet first = addin.Sheet;
            Excel.Worksheet old = InstanceTable(addin, "Old"), recent = InstanceTable(addin, "Recent");
            // Make "Old" two hours old (the interval is 60 minutes).
            foreach (Excel.CustomProperty prop in old.CustomProperties)
            {
                if (!prop.Name.Equals(Constants.INSTANCES_PROP + "Old")) continue;
                Data.Instances saved = ModelUtil.CreateFromJson((string)prop.Value);
                saved.lastUpdate = DateTime.UtcNow.AddHours(-2).Ticks;
                prop.Delete();
                old.CustomProperties.Add(prop.Name, saved.getPropString());
                break;
            }
            long oldBefore = LastUpdate(old, "Old"), recentBefore = LastUpdate(recent, "Recent");
            first.Activate();

            // The timer ticks on a pool thread (no dialogs there: a message box would time out).
            Assert.True(Task.Run(() => addin.Connect.AutoRefresh(null, null)).Wait(TimeSpan.FromSeconds(60)));
            Assert.True(LastUpdate(old, "Old") > DateTime.UtcNow.AddMinutes(-1).Ticks && oldBefore < DateTime.UtcNow.AddHours(-1).Ticks);
            Assert.Equal(recentBefore, LastUpdate(recent, "Recent"));
        }
    }
}
