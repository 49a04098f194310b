/*
 * Defines an attribute that attaches five fixed values to a member: a display name, an index, a
 * show flag, a data-filter flag and a type name held as a string. The constructor takes them by
 * position and the read-only properties return them unchanged; this class neither checks nor uses
 * them.
 */
using System;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    public class ColumnNameAttribute : System.Attribute
    {
        // See the attribute guidelines at 
        //  http://go.microsoft.com/fwlink/?LinkId=85236
        private string name;
        private int index;
        private bool show;
        private bool datafilter;
        private string systemType;

        /// <summary>
        /// Argument order matters: name, index, show, datafilter, systemType; swapping the two
        /// bools still compiles.
        /// </summary>
        public ColumnNameAttribute(string name, int index, bool show, bool datafilter, string systemType)
        {
            this.name = name;
            this.index = index;
            this.show = show;
            this.systemType = systemType;
            this.datafilter = datafilter;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public int Index
        {
            get
            {
                return index;
            }
        }

        public bool Show
        {
            get
            {
                return show;
            }
        }

        public string SystemType
        {
            get
            {
                return systemType;
            }
        }

        public bool DataFilter
        {
            get
            {
                return datafilter;
            }
        }

    }

}
