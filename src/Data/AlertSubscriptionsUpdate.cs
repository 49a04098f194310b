/*
 * Wraps the list of subscription changes to be sent, under the same array key the read side uses,
 * so both shapes share one member name.
 */
using System;
using System.Collections.Generic;


using System.Diagnostics.Contracts;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    /// <summary>
    /// entity to handle updating the alert subscriptions
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class AlertSubscriptionsUpdate
    {
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Alert Subscription Array")]
        public List<AlertSubscriptionUpdate> alertSubscriptions;
    }
}
