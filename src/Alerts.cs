using System;
using Microsoft.Office.Interop.Excel;

namespace com.ibm.wbimonitor.addin.excel
{
    /// <summary>
    /// The Excel side of the alerts view: copies alerts to a worksheet, and reads and saves the
    /// view configuration in the active workbook.
    /// </summary>
    public class Alerts
    {
        private Application application;

        public Alerts(Application application)
        {
            this.application = application;
        }
    }
}
