// Stand-in for the Office (Microsoft.Office.Core) interop types the add-in uses: the ribbon
// interfaces and workbook document properties. (Extensibility's IDTExtensibility2 is served on
// NuGet, in Microsoft.VisualStudio.Interop, which the stdole package brings along.)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
        void Invalidate();
    }

    public interface IRibbonControl
    {
        string Id { get; }
    }

    /// <summary>The control a ribbon callback gets, as the host (or a test) hands it over.</summary>
    public class RibbonControlStandIn : IRibbonControl
    {
        public RibbonControlStandIn(string id) { Id = id; }
        public string Id { get; }
    }

    public enum MsoDocProperties { msoPropertyTypeString = 4 }

    /// <summary>Workbook.CustomDocumentProperties (late bound there, as in Excel).</summary>
    public class DocumentProperties : IEnumerable
    {
        internal readonly List<DocumentProperty> list = new List<DocumentProperty>();

        internal DocumentProperties() { }

        public DocumentProperty this[object Index] => Com.Find(list, p => p.Name, Index);

        /// <summary>Adding a name that is already there fails, as in Office.</summary>
        public DocumentProperty Add(string Name, bool LinkToContent, [Optional] object Type, [Optional] object Value, [Optional] object LinkSource)
        {
            lock (Worksheet.Gate)
            {
                if (list.Exists(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase)))
                    throw new COMException("A property named " + Name + " already exists");
                var prop = new DocumentProperty(this, Name, Value);
                list.Add(prop);
                return prop;
            }
        }

        public IEnumerator GetEnumerator() => Com.Live(list);
    }

    public class DocumentProperty
    {
        readonly DocumentProperties owner;

        internal DocumentProperty(DocumentProperties owner, string name, object value) { this.owner = owner; Name = name; Value = value; }

        public string Name { get; }
        public object Value { get; set; }

        public void Delete() { lock (Worksheet.Gate) owner.list.Remove(this); }
    }
}
