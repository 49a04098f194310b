/*
 * Helpers that read one Excel cell through an interop Range, testing its Value2 for null or
 * turning it into text.
 */
using System;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;

using System.Globalization;
using System.Threading;

namespace com.ibm.wbimonitor.addin.excel.Util
{
    public static class Util
    {
        /// <summary>
        /// Throws InvalidCastException unless the argument is an Excel Range; unlike the overloads
        /// below it leaves the thread culture alone.
        /// </summary>
        internal static bool IsEmpty(Object test)
        {

            Excel.Range selectedRangeCell = (Excel.Range)test;

            if (selectedRangeCell.Cells.Value2 == null)
            {
                return true;
            }
            else
                return false;
        }

        internal static bool IsEmpty(int row, int column, Excel.Worksheet sheet)
        {
            // Changes the calling thread's culture and leaves it changed after return.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // Row and column are 1-based, as Excel's Cells indexer expects.
            Excel.Range selectedRangeCell = (Excel.Range)sheet.Cells[row, column];
            if (selectedRangeCell.Cells.Value2 == null)
            {
                return true;
            }
            else
                return false;
        }
        internal static string GetStringValue(Object test)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Excel.Range selectedRangeCell = (Excel.Range)test;
            if (selectedRangeCell.Cells.Value2 == null)
            {
                return "";
            }
            else
            {
                // Uses the en-US culture set above, so a double 1.5 gives "1.5".
                return selectedRangeCell.Cells.Value2.ToString();
            }
        }
        public static readonly string COPYRIGHT = "Copyright IBM Corporation 2008.";
    }


}
