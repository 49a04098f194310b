/*
 * Wraps a single ID string under the key "ID".
 */
using System;


using System.Runtime.Serialization;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    [DataContract]
    public class ForwardID
    {
        [DataMember(Name = "ID")]
        public String id;
    }
}
