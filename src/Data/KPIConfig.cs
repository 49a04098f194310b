using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    /// <summary>
    /// container for a KPI configuration for the add-in
    /// </summary>
    [DataContract]
    public class KPIConfig
    {
        /// <summary>
        /// Worksheet row and column where the table begins.
        /// </summary>
        [DataMember(Name = "KPI Table Name")]
        public String name;

        /// <summary>
        /// row start address
        /// </summary>
        [DataMember(Name = "Row Start")]
        public Int32 row;
        /// <summary>
        /// column start address
        /// </summary>
        [DataMember(Name = "Column Start")]
        public Int32 column;

        /// <summary>
        /// List of columns to be refreshed
        /// </summary>
        [DataMember(Name = "Columns")]
        public List<DisplayName> columns;
        /// <summary>
        /// list of KPI Definition blocks to be refreshed
        /// </summary>
        [DataMember(Name = "KPI Definitions")]
        public List<KPIDefinition> kpis;

        /// <summary>
        /// String representation of this KPIConfig
        /// </summary>
        public override string ToString()
        {
            // JSON text of the whole table, columns and definitions included.
            return Util.ToJsonString(this);
        }
    }
}
