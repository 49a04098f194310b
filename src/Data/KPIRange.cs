/*
 * Holds one range band of a KPI: start and end bounds in raw and localized string form, plus
 * display name, color and icon.
 */
using System;

using System.Runtime.Serialization;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    /// <summary>
    /// container for KPIRange data
    /// </summary>
    [DataContract]
    public class KPIRange
    {
        [DataMember(Name = "KPI Range ID")]
        public String kpiRangeid;
        [DataMember(Name = "KPI Range Display Name")]
        public String kpiRangeDisplayName;
        /// <summary>
        /// Start and end stay strings, so ordering ranges or testing a value against them needs
        /// parsing first; comparing the text directly would put "10" before "9".
        /// </summary>
        [DataMember(Name = "KPI Range Start Value")]
        public String kpiRangeStartValue;
        [DataMember(Name = "KPI Range Start Value Localized")]
        public String kpiRangeStartValueLocalized;
        [DataMember(Name = "KPI Range End Value")]
        public String kpiRangeEndValue;
        [DataMember(Name = "KPI Range End Value Localized")]
        public String kpiRangeEndValueLocalized;
        [DataMember(Name = "KPI Range Color")]
        public String kpiRangeColor;
        [DataMember(Name = "KPI Range Icon")]
        public String kpiRangeIcon;

        public override string ToString()
        {
            // Returns this range rendered by Util.ToJsonString.
            return Util.ToJsonString(this);
        }
    }
}
