using System;

using System.Runtime.Serialization;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    /// <summary>
    /// Container for the display name that needs to be seen on the worksheet
    /// the field name is used to get the data correctly.
    /// </summary>    
    [DataContract]
    public class DisplayName
    {
        /// <summary>
        /// Only the members below carry DataMember and are serialized; the computed fields after
        /// them are not.
        /// </summary>
        [DataMember(Name = "displayName")]
        public String displayName;
        [DataMember(Name = "dataName")]
        public String dataName;
        [DataMember(Name = "type")]
        public String type;
        /// <summary>
        /// index comes from the stored layout, while dataIndex and columnIndex are computed at run
        /// time.
        /// </summary>
        [DataMember(Name = "index")]
        public int index;
        [DataMember(Name = "show")]
        public bool show;
        [DataMember(Name = "visible")]
        public bool visible;
        [DataMember(Name = "alertfield")]
        public bool alertField;

        /// <summary>
        /// computed data index used for columns
        /// </summary>
        public int dataIndex=-1;

        /// <summary>
        /// computed column index, used for update purposes
        /// </summary>
        public int columnIndex=-1;

        /// <summary>
        /// used to capture changes so that we can hightlight it.
        /// </summary>
        public bool update = false;
        /// <summary>
        /// used to capture any format changes on the column so that we can set it back correctly at the end of a refresh or aggregation
        /// </summary>
        public bool format = false;
        /// <summary>
        /// contains the width of the column so that it can set back correctly to the same width, this is filled in by the format operation
        /// </summary>
        public object width = null;

        /// <summary>
        /// the existing column flag.
        /// </summary>
        public bool existingColumn = false;

        /// <summary>
        /// overridden since the controls dropdown uses this tostring to determine the combobox name to display.
        /// </summary>
        public override string ToString()
        {
            // Needs a type, not an existing column, and pending changes; this check runs first, so
            // an updated user column shows "**" rather than "<< >>".
            if (type != null && !existingColumn && update)
            {
                return "** " + displayName;
            }
            //If user defined column, place inside << >>
            else if((type != null) && type.Equals(Constants.USER_COLUMN))
            {
                return "<< "+displayName+" >>" ;
            }

            return displayName;
        }

        /// <summary>
        /// Copies only the serialized members; dataIndex, columnIndex, update, format, width and
        /// existingColumn return to their defaults, so a copy must be placed again.
        /// </summary>
        public DisplayName getCopy()
        {
            DisplayName copy=new DisplayName();
            copy.displayName = displayName;
            copy.dataName = dataName;
            copy.type = type;
            copy.index = index;
            copy.show=show;
            copy.visible = visible;
            copy.alertField = alertField;
           
            return copy;
        }
    }
}
