/*
 * Holds one page of alert subscriptions as the data contract serializer reads it. Each field maps
 * to the JSON member named in its attribute, spaces included. The paging counts stay strings, so
 * callers must parse them before doing arithmetic.
 */
using System;
using System.Collections.Generic;


using System.Diagnostics.Contracts;
using System.Linq;


namespace com.ibm.wbimonitor.addin.excel.Data
{
    /// <summary>
    /// entity to handle receiving alert data from the REST request
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class AlertSubscriptions
    {
        [System.Runtime.Serialization.DataMemberAttribute(Name="Record Count")]
        public String recordCount;
        [System.Runtime.Serialization.DataMemberAttribute(Name="Page Size")]
        public String pageSize;
        [System.Runtime.Serialization.DataMemberAttribute(Name="Page Number")]
        public String pageNumber;
        [System.Runtime.Serialization.DataMemberAttribute(Name="Alert Subscription Array")]
        public List<AlertSubscription> alertSubscriptions;
        
    }
}
