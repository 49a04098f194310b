using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using com.ibm.wbimonitor.addin.excel.Data;

namespace com.ibm.wbimonitor.addin.excel
{
    /// <summary>
    /// The Excel side of the alerts view: copies alerts to a worksheet, and reads and saves the
    /// view configuration in the active workbook.
    /// </summary>
    public class Alerts
    {
        private Application application;
        private Object missing = System.Type.Missing;

        public Alerts(Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// The view configuration saved in the active workbook, null when none is saved.
        /// </summary>
        public AlertViewConfig getConfig()
        {
            return Forms.Util.getAlertConfig(application.ActiveWorkbook);
        }

        public void putConfig(AlertViewConfig config)
        {
            Forms.Util.putAlertConfig(config, application.ActiveWorkbook);
        }

        /// <summary>
        /// Writes the alerts into a new worksheet of the active workbook: a heading row of the
        /// columns' names, then one row per alert.
        /// </summary>
        public void copyToWorksheet(List<Alert> list, List<DisplayName> columns)
        {
            Logger.MethodStart();
            Worksheet sheet = (Worksheet)application.ActiveWorkbook.Worksheets.Add(missing, missing, missing, missing);
            for (int column = 0; column < columns.Count; column++)
            {
                sheet.Cells[1, column + 1] = columns[column].displayName;
            }
            for (int row = 0; row < list.Count; row++)
            {
                string[] cells = values(list[row], columns);
                for (int column = 0; column < cells.Length; column++)
                {
                    sheet.Cells[row + 2, column + 1] = cells[column];
                }
            }
            Logger.MethodEnd();
        }

        /// <summary>
        /// The alert's values of the columns, by field name.
        /// </summary>
        internal static string[] values(Alert alert, List<DisplayName> columns)
        {
            string[] values = new string[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                values[i] = (string)typeof(Alert).GetField(columns[i].dataName).GetValue(alert);
            }
            return values;
        }
    }
}
