using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    /// <summary>
    /// A monitor model as listed by the server (REST_MODELS), with its deployed versions.
    /// </summary>
    [DataContract]
    public class Model
    {
        [DataMember(Name = "Model ID")]
        public String ModelID;
        [DataMember(Name = "Version Array")]
        public List<Version> Versions;
        /// <summary>
        /// Set from the first version's model name after the listing is read; not sent by the server.
        /// </summary>
        public String displayName;
    }

    /// <summary>
    /// One version of a model. The monitoring and KPI contexts are filled in by later requests;
    /// versions lists the real version ids behind an ALL_VERSIONS entry.
    /// </summary>
    [DataContract]
    public class Version
    {
        [DataMember(Name = "Version")]
        public String versionid;
        [DataMember(Name = "Model Display Name")]
        public String modelName;
        [DataMember(Name = "MC Array")]
        public List<MonitorContext> monitorContexts;
        [DataMember(Name = "KPI Context Array")]
        public List<KPIContextVersion> kpiContexts;
        public List<String> versions;

        public Version(String versionid, String modelName)
        {
            this.versionid = versionid;
            this.modelName = modelName;
        }
    }

    /// <summary>
    /// The server's answer to the monitoring contexts request of a model version.
    /// </summary>
    [DataContract]
    public class MonitorContextVersion
    {
        [DataMember(Name = "MC Array")]
        public List<MonitorContext> monitorContexts;
    }

    /// <summary>
    /// A monitoring context; with allChildLevels=true its child contexts come nested.
    /// </summary>
    [DataContract]
    public class MonitorContext
    {
        [DataMember(Name = "MCID")]
        public String mcid;
        [DataMember(Name = "MCName")]
        public String mcname;
        [DataMember(Name = "Child MC Array")]
        public List<MonitorContext> children;
    }

    /// <summary>
    /// A data filter on one metric of an instances query. fieldOperator holds a name of
    /// DataFilter.fieldOperators (for example "equals"); matchingCriteria is serialized as
    /// "Filter Value", which ModelAccess.getInstancesFromServer turns into an object for a time filter.
    /// </summary>
    [DataContract]
    public class MetricDataFilter
    {
        [DataMember(Name = "Filter Metric ID")]
        public String fieldName;
        [DataMember(Name = "Enabled")]
        public bool enabled;
        [DataMember(Name = "Filter Operator")]
        public String fieldOperator;
        [DataMember(Name = "Filter Operator Case Sensitive")]
        public bool caseSensitive;
        [DataMember(Name = "Filter Value")]
        public List<String> matchingCriteria;
    }

    /// <summary>
    /// The time filter of an instances query, kept in the workbook; InstanceFilter.addMetricTimeFilter
    /// turns it into a MetricDataFilter. period is an index into repeadingPeriods for the repeating
    /// types and into periods for rollingInterval.
    /// </summary>
    [DataContract]
    public class MetricTimeFilter
    {
        public enum types { noFilter, periodInProgress, previousPeriod, fixedInterval, rollingInterval }
        public enum repeadingPeriods { daily, monthly, quarterly, yearly }
        public enum periods { minutes, hours, days, months, years }

        [DataMember(Name = "Filter Metric ID")]
        public String fieldName;
        [DataMember(Name = "Type")]
        public types type;
        [DataMember(Name = "Period")]
        public int period;
        [DataMember(Name = "Timezone")]
        public String timezone;
        [DataMember(Name = "Start")]
        public DateTime start = DateTime.Today;
        [DataMember(Name = "End")]
        public DateTime end = DateTime.Today;
        [DataMember(Name = "Amount")]
        public int amount;
    }

    /// <summary>
    /// The time filter of the alerts view configuration, on the alerts' creation time: the kinds
    /// and periods of an instances time filter.
    /// </summary>
    [DataContract]
    public class TimeFilter : MetricTimeFilter
    {
    }

    /// <summary>
    /// A dashboard alert. DataFilter.apply reads these fields by name through reflection, so every
    /// column is a public string field; ColumnName gives the resource name of its heading, its
    /// position, whether it shows by default, whether it can be filtered, and its type.
    /// </summary>
    [DataContract]
    public class Alert
    {
        [DataMember(Name = "ID")]
        [ColumnName("Alerts_id1", 0, false, true, "System.String")]
        public string id;
        [DataMember(Name = "Subject")]
        [ColumnName("Alerts_subject1", 1, true, true, "System.String")]
        public string subject;
        [DataMember(Name = "Creation Timestamp")]
        [ColumnName("Alerts_creationTimestamp1", 2, false, false, "System.DateTime")]
        public string creationTimestamp;
        [DataMember(Name = "Creation Timestamp Localized")]
        [ColumnName("Alerts_creationTimestampLocalized1", 3, true, false, "System.DateTime")]
        public string creationTimestampLocalized;
        [DataMember(Name = "Model ID")]
        [ColumnName("Alerts_modelid1", 4, true, true, "System.String")]
        public string modelid;
        [DataMember(Name = "Context ID")]
        [ColumnName("Alerts_contextid1", 5, false, true, "System.String")]
        public string contextid;
        [DataMember(Name = "Instance ID")]
        [ColumnName("Alerts_instanceid1", 6, true, true, "System.String")]
        public string instanceid;
        /// <summary>
        /// The read flag, "true" or "false".
        /// </summary>
        [DataMember(Name = "Acknowledged")]
        [ColumnName("Alerts_acknowledged", 7, false, true, "System.Boolean")]
        public string acknowledged;
        [DataMember(Name = "Alert Event")]
        [ColumnName("Alerts_alertEvent", 8, false, false, "System.String")]
        public string alertEvent;
        [DataMember(Name = "Body")]
        [ColumnName("Alerts_body", 9, false, true, "System.String")]
        public string body;
        [DataMember(Name = "CBE")]
        [ColumnName("Alerts_cbe", 10, false, false, "System.String")]
        public string cbe;
    }

    /// <summary>
    /// One entry of an alerts update (read flag with PUT_METHOD, removal with DELETE_METHOD).
    /// </summary>
    [DataContract]
    public class UpdateAlert
    {
        [DataMember(Name = "ID")]
        public string id;
        [DataMember(Name = "Acknowledged")]
        public string acknowledged;
    }

    /// <summary>
    /// Users matching the filter of a REST_USERS request, by user id.
    /// </summary>
    [DataContract]
    public class Users
    {
        [DataMember(Name = "User Array")]
        public List<String> users;
    }

    /// <summary>
    /// An alert the user can subscribe to, with the delivery channels chosen.
    /// </summary>
    [DataContract]
    public class AlertSubscription
    {
        [DataMember(Name = "ID")]
        public String id;
        [DataMember(Name = "Name")]
        public String name;
        [DataMember(Name = "Description")]
        public String description;
        [DataMember(Name = "Category")]
        public String category;
        [DataMember(Name = "Dashboard")]
        public bool dashboard;
        [DataMember(Name = "E-Mail")]
        public bool email;
        [DataMember(Name = "Cell")]
        public bool cell;
        [DataMember(Name = "Pager")]
        public bool pager;
    }

    /// <summary>
    /// The delivery channels to store for one subscription.
    /// </summary>
    [DataContract]
    public class AlertSubscriptionUpdate
    {
        [DataMember(Name = "ID")]
        public String id;
        [DataMember(Name = "Dashboard")]
        public bool dashboard;
        [DataMember(Name = "E-Mail")]
        public bool email;
        [DataMember(Name = "Cell")]
        public bool cell;
        [DataMember(Name = "Pager")]
        public bool pager;
    }

    /// <summary>
    /// A user's subscription within a BusinessSituation.
    /// </summary>
    [DataContract]
    public class Subscription
    {
    }

    /// <summary>
    /// A trigger within a BusinessSituation.
    /// </summary>
    [DataContract]
    public class Trigger
    {
    }
}
