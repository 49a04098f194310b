using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using com.ibm.wbimonitor.addin.excel.Data;

namespace com.ibm.wbimonitor.addin.excel.Sheet
{
    /// <summary>
    /// Writes KPI tables to a worksheet. Each table's KPIConfig JSON is kept in the sheet's
    /// CustomProperties under Constants.KPIS_PROP + the table name, where Connect finds it again.
    /// </summary>
    public class KPIs
    {
        public Workbook workbook;
        public Worksheet sheet;

        public KPIs(Workbook workbook, Worksheet sheet)
        {
            this.workbook = workbook;
            this.sheet = sheet;
        }

        /// <summary>
        /// Writes the KPIs' current values to the columns of the table named name, in zone.
        /// </summary>
        public void refreshKPIsToSheet(Range zone, List<KPIDefinition> kpis, List<DisplayName> columns, string name)
        {
        }
    }
}
