/*
 * Describes one metric filter attached to a KPI: its own ID, the filtered metric's ID, name and
 * type, and an operator.
 */
using System;
using System.Runtime.Serialization;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    [DataContract]
    public class KPIMetricFilter
    {
        [DataMember(Name = "KPI Metric Filter ID")]
        public String kpiMetricFilterid;
        [DataMember(Name = "Filter Metric ID")]
        public String filterMetricid;
        [DataMember(Name = "Filter Metric Name")]
        public String filterMetricName;
        [DataMember(Name = "Filter Metric Type")]
        public String filterMetricType;
        [DataMember(Name = "Filter Operator")]
        public String filterOperator;
        /// <summary>
        /// Case sensitivity is carried as a string, not a bool, so whoever uses it must parse or
        /// compare it; nothing here checks its content.
        /// </summary>
        [DataMember(Name = "Filter Operator Case Sensitive")]
        public String filterOperatorCaseSensitive;
    }
}
