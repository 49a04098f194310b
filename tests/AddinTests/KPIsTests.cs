/*
 * Runs Get KPIs through its form and Refresh KPIs through the ribbon. It then checks the KPI table
 * Excel holds: header texts, values, percent of target, that cell's fill colour and the range
 * label. The Dialogs callback fills the KPI form when it first appears and records how far its
 * progress bar got. Cell and Fill read a value or an interior colour, and Row gathers the five
 * values asserted for one KPI row.
 */
using System.Drawing;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Forms;
using com.ibm.wbimonitor.addin.excel.Properties;
using Excel = Microsoft.Office.Interop.Excel;
using Xunit;

namespace AddinTests
{
    [Collection("addin")]
    public class KPIsTests
    {
        readonly AddinFixture fx;

        public KPIsTests(AddinFixture fx) { this.fx = fx; }

        /// <summary>
        /// Value2 returns numbers as doubles, which is why the expected values are written as 20.0
        /// and 7.0.
        /// </summary>
        static object Cell(Excel.Worksheet sheet, int row, int column) { return ((Excel.Range)sheet.Cells[row, column]).Value2; }

        static object Fill(Excel.Worksheet sheet, int row, int column) { return ((Excel.Range)sheet.Cells[row, column]).Interior.Color; }

        /// <summary>
        /// OLE colour values, the form in which Excel's Interior.Color is compared here.
        /// </summary>
        static readonly object RED = ColorTranslator.ToOle(Color.Red), YELLOW = ColorTranslator.ToOle(Color.Yellow),
            GREEN = ColorTranslator.ToOle(Color.LimeGreen), WHITE = ColorTranslator.ToOle(Color.White);

        /// <summary>Name, value, % of target, its fill and range of a KPI row.</summary>
        static object[] Row(Excel.Worksheet sheet, int row)
        {
            // Skips sheet column 4 and reads both the value and the fill of column 5.
            return new[] { Cell(sheet, row, 2), Cell(sheet, row, 3), Cell(sheet, row, 5), Fill(sheet, row, 5), Cell(sheet, row, 6) };
        }

        [Fact]
        public void GetKPIsInsertsATableAndRefreshKPIsRewritesIt()
        {
            Addin addin = fx.Load();
            Excel.Worksheet sheet = addin.Sheet;
            ((Excel.Range)sheet.Cells[3, 2]).Activate();
            // Starting at -1 makes the bar check fail if the form callback never ran.
            int bar = -1, barMax = 0;
            using (Dialogs dialogs = new Dialogs(f =>
            {
                KPIs form = f as KPIs;
                if (form == null) return false;
                // Order Handling (the first model), All Versions, every KPI shown as "100 - 80 %".
                form.textTitle.Text = "Größe";
                form.buttonShowAll_Click(null, null);
                foreach (ListViewItem item in form.listSelected.Items)
                {
                    item.Selected = true;
                    // Each item in turn is selected and given the PERCENT10080 view.
                    form.comboView.SelectedIndex = (int)KPIDefinition.ViewStatus.PERCENT10080;
                }
                form.buttonOK_Click(null, null);
                bar = form.progressBar1.Value;
                barMax = form.progressBar1.Maximum;
                return true;
            }))
                addin.Click("getKPIs");

            // Seven steps, one per KPI row written, and the bar ends full.
            Assert.Equal(7, barMax);
            Assert.Equal(barMax, bar);
            Assert.Equal(Resources.KPI_col_name, Cell(sheet, 3, 2));
            Assert.Equal(Resources.KPI_col_percentTargetValue, Cell(sheet, 3, 5));
            Assert.Equal(7, sheet.ListObjects["Größe"].ListRows.Count);
            // On the bounds: 100 % is green, 80 % yellow and in the percentage range starting at 80 (of 0, 80, 1000);
            // below 80 % red; without a target no %, no fill and no range.
            Assert.Equal(new object[] { "Revenue", 7201.95, 90.02, YELLOW, "On track" }, Row(sheet, 4));
            Assert.Equal(new object[] { "Most Items in an Order", 7.0, 100.0, GREEN, null }, Row(sheet, 6));
            Assert.Equal(new object[] { "Orders", 20.0, 80.0, YELLOW, "Met" }, Row(sheet, 7));
            Assert.Equal(new object[] { "Express Orders", 5.0, null, WHITE, null }, Row(sheet, 8));
            // Row 9's percentage lies below 80, hence red.
            Assert.Equal(RED, Fill(sheet, 9, 5));

            // Refresh KPIs rewrites the rows from fresh values and keeps the KPIs' view status.
            ((Excel.Range)sheet.Cells[7, 3]).Value2 = "x";
            ((Excel.Range)sheet.Cells[7, 5]).Interior.Color = 0;
            ((Excel.Range)sheet.Cells[20, 20]).Activate();
            using (Dialogs dialogs = new Dialogs())
            {
                addin.Click("doRefreshKPIs");
                Assert.Empty(dialogs.Messages);
            }
            Assert.Equal(new object[] { "Orders", 20.0, 80.0, YELLOW, "Met" }, Row(sheet, 7));
        }
    }
}
