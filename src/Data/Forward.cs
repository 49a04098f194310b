/*
 * Bundles a user ID with a list of ID entries for serialization.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    [DataContract]
    public class Forward
    {
        [DataMember(Name = "User ID")]
        public String userid;
        [DataMember(Name = "IDS")]
        public List<ForwardID> ids;

        /// <summary>
        /// Keeps the caller's list reference; the data contract serializer does not run this
        /// constructor when reading.
        /// </summary>
        public Forward(List<ForwardID> ids,String userid)
        {
            this.ids = ids;
            this.userid = userid;
        }
    }
}
