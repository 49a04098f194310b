/*
 * Holds the saved settings for an alert view: the columns, data filters and time filter, plus four
 * strings for the read and unread background and foreground. Each member is serialized under the
 * name in its DataMember attribute, and ToString renders the whole object through
 * Util.ToJsonString.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    [DataContract]
    public class AlertViewConfig
    {
        [DataMember(Name = "Columns")]
        public List<DisplayName> columns; //displayname
        [DataMember(Name = "Data Filters")]
        public List<DataFilter> dataFilters; //filter
        [DataMember(Name = "Time Filter")]
        public TimeFilter timeFilter; //view

        [DataMember(Name = "Read background")]
        public string readbackground; //view
        [DataMember(Name = "Read foreground")]
        public string readforeground; //view
        [DataMember(Name = "Unread background")]
        public string unreadbackground; //view
        [DataMember(Name = "Unread foreground")]
        public string unreadforeground; //view

        public override string ToString()
        {
            return Util.ToJsonString(this);
        }
    }
}
