// Stand-in for Excel's Worksheet and its CustomProperties: an in-memory sheet of cells.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    internal class Cell
    {
        internal object Value, Style, Color;
        internal string Format = "General";
    }

    public class Worksheet
    {
        internal const int MaxRow = 1048576, MaxCol = 16384;
        /// <summary>Guards every workbook structure: the add-in's auto refresh writes from a timer thread.</summary>
        internal static readonly object Gate = new object();

        internal readonly Workbook book;
        internal readonly Dictionary<(int, int), Cell> cells = new Dictionary<(int, int), Cell>();
        internal readonly Dictionary<int, double> widths = new Dictionary<int, double>();
        internal readonly HashSet<int> hidden = new HashSet<int>();
        internal readonly List<ListObject> tables = new List<ListObject>();
        internal Range selection;
        string name;

        internal Worksheet(Workbook book, string name)
        {
            this.book = book;
            this.name = name;
            selection = Rect(1, 1, 1, 1);
            CustomProperties = new CustomProperties();
            ListObjects = new ListObjects(this);
        }

        public Application Application => book.Application;

        /// <summary>Sheet names are unique in the workbook (case-insensitive), at most 31 characters and without : \ / ? * [ ], as in Excel.</summary>
        public string Name
        {
            get => name;
            set
            {
                lock (Gate)
                {
                    if (string.IsNullOrEmpty(value) || value.Length > 31 || value.IndexOfAny(@":\/?*[]".ToCharArray()) >= 0
                        || book.sheets.Any(s => s != this && s.name.Equals(value, StringComparison.OrdinalIgnoreCase)))
                        throw new COMException("Cannot rename a sheet to " + value);
                    name = value;
                }
            }
        }

        public Range Cells => Rect(1, 1, MaxRow, MaxCol);

        /// <summary>The rectangle around every cell holding a value or a format.</summary>
        public Range UsedRange
        {
            get
            {
                lock (Gate)
                {
                    if (cells.Count == 0) return Rect(1, 1, 1, 1);
                    var keys = cells.Keys;
                    return Rect(keys.Min(k => k.Item1), keys.Min(k => k.Item2), keys.Max(k => k.Item1), keys.Max(k => k.Item2));
                }
            }
        }

        public CustomProperties CustomProperties { get; }
        public ListObjects ListObjects { get; }

        public void Activate() { book.active = this; }

        internal Range Rect(int r1, int c1, int r2, int c2) => new Range(this, r1, c1, r2, c2);

        internal Cell Cell(int r, int c, bool create)
        {
            lock (Gate)
            {
                if (!cells.TryGetValue((r, c), out Cell cell) && create) cells[(r, c)] = cell = new Cell();
                return cell;
            }
        }

        internal double Width(int c) { lock (Gate) return widths.TryGetValue(c, out double w) ? w : 8.43; }

        /// <summary>
        /// Writes a value as Excel stores it: "" empties the cell, a leading apostrophe keeps text, text
        /// that reads as a number or TRUE/FALSE becomes one unless the cell is formatted as text "@",
        /// numbers become doubles. A value written just under a table (in its columns) makes the table
        /// one row longer, as Excel does.
        /// </summary>
        internal void SetValue(int r, int c, object v)
        {
            lock (Gate)
            {
                Cell cell = Cell(r, c, true);
                if (v is string s)
                {
                    if (s.Length == 0) v = null;
                    else if (s[0] == '\'') v = s.Substring(1);
                    else if (cell.Format != "@" && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) v = d;
                    else if (cell.Format != "@" && bool.TryParse(s, out bool b)) v = b;
                }
                else if (v is DateTime dt) v = dt.ToOADate();
                else if (v != null && !(v is bool) && Type.GetTypeCode(v.GetType()) >= TypeCode.SByte && Type.GetTypeCode(v.GetType()) <= TypeCode.Decimal)
                    v = Convert.ToDouble(v);
                cell.Value = v;
                if (v != null)
                    foreach (ListObject t in tables)
                        if (c >= t.c1 && c <= t.c2 && r == (t.n == 0 ? t.r1 + 1 : t.Bottom + 1)) t.n = r - t.r1;
            }
        }

        internal void Clear(int r1, int c1, int r2, int c2)
        {
            lock (Gate)
                foreach (var k in cells.Keys.Where(k => In(k, r1, c1, r2, c2)).ToList()) cells.Remove(k);
        }

        /// <summary>
        /// Moves the cells of a rectangle (and the tables wholly inside it, but not <paramref name="self"/>)
        /// by dr rows and dc columns; the caller has emptied the cells they move onto.
        /// </summary>
        internal void Shift(int r1, int c1, int r2, int c2, int dr, int dc, ListObject self)
        {
            lock (Gate)
            {
                var moved = cells.Where(p => In(p.Key, r1, c1, r2, c2)).ToList();
                foreach (var p in moved) cells.Remove(p.Key);
                foreach (var p in moved) cells[(p.Key.Item1 + dr, p.Key.Item2 + dc)] = p.Value;
                foreach (ListObject t in tables)
                    if (t != self && t.r1 >= r1 && t.Bottom <= r2 && t.c1 >= c1 && t.c2 <= c2)
                    {
                        t.r1 += dr;
                        t.c1 += dc;
                        t.c2 += dc;
                    }
            }
        }

        static bool In((int, int) k, int r1, int c1, int r2, int c2) => k.Item1 >= r1 && k.Item1 <= r2 && k.Item2 >= c1 && k.Item2 <= c2;
    }

    /// <summary>A worksheet's custom properties: names may repeat, as in Excel.</summary>
    public class CustomProperties : IEnumerable
    {
        internal readonly List<CustomProperty> list = new List<CustomProperty>();

        internal CustomProperties() { }

        public CustomProperty this[object Index] => Com.Find(list, p => p.Name, Index);

        public CustomProperty Add(string Name, object Value)
        {
            lock (Worksheet.Gate)
            {
                var prop = new CustomProperty(this, Name, Value);
                list.Add(prop);
                return prop;
            }
        }

        public IEnumerator GetEnumerator() => Com.Live(list);
    }

    public class CustomProperty
    {
        readonly CustomProperties owner;

        internal CustomProperty(CustomProperties owner, string name, object value) { this.owner = owner; Name = name; Value = value; }

        public string Name { get; set; }
        public object Value { get; set; }

        public void Delete() { lock (Worksheet.Gate) owner.list.Remove(this); }
    }
}
