/*
 * Carries one page of dashboard alerts, with the paging counts kept as strings.
 */
using System;
using System.Collections.Generic;


using System.Diagnostics.Contracts;
using System.Runtime.Serialization;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    [DataContract]
    public class Alerts
    {
        [DataMember(Name = "Record Count")]
        public String recordCount;
        [DataMember(Name = "Page Size")]
        public String pageSize;
        [DataMember(Name = "Page Number")]
        public String pageNumber;
        [DataMember(Name = "Dashboard Alert Array")]
        public List<Alert> dashboardAlerts;

        /// <summary>
        /// Returns the deserialized list itself, not a copy, so caller edits show here; it is null
        /// when the input lacked the array key.
        /// </summary>
        public List<Alert> getAlerts()
        {
            return dashboardAlerts;            
        }
    }
}
