// Stand-in for Excel's Application, Workbook, Sheets and Window on an in-memory workbook
// (Excel's object model, only the members the add-in and the host call).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationManual = -4135 }

    public enum XlListObjectSourceType { xlSrcRange = 1 }

    public enum XlYesNoGuess { xlYes = 1 }

    public interface Application
    {
        Workbook ActiveWorkbook { get; }
        dynamic ActiveSheet { get; }
        Range ActiveCell { get; }
        /// <summary>A message, or false when Excel shows its own.</summary>
        object StatusBar { get; set; }
        bool DisplayStatusBar { get; set; }
        bool ScreenUpdating { get; set; }
        XlCalculation Calculation { get; set; }
        /// <summary>The common rectangle of the ranges given (Arg3..Arg30 optional), null when there is none.</summary>
        Range Intersect(Range Arg1, Range Arg2, params object[] Args);
    }

    /// <summary>Excel itself: starts with one workbook holding one sheet "Sheet1", active, with A1 the active cell.</summary>
    public class ApplicationClass : Application
    {
        public ApplicationClass() { ActiveWorkbook = new Workbook(this); }

        public Workbook ActiveWorkbook { get; }
        public dynamic ActiveSheet => ActiveWorkbook.ActiveSheet;
        public Range ActiveCell
        {
            get { Range s = ActiveWorkbook.active.selection; return s.ws.Rect(s.r1, s.c1, s.r1, s.c1); }
        }
        public object StatusBar { get; set; } = false;
        public bool DisplayStatusBar { get; set; } = true;
        public bool ScreenUpdating { get; set; } = true;
        public XlCalculation Calculation { get; set; } = XlCalculation.xlCalculationAutomatic;

        public Range Intersect(Range Arg1, Range Arg2, params object[] Args)
        {
            Range x = Arg1;
            foreach (Range r in new object[] { Arg2 }.Concat(Args).OfType<Range>())
            {
                if (r.ws != x.ws) throw new COMException("Intersect of ranges on different sheets");
                int r1 = Math.Max(x.r1, r.r1), c1 = Math.Max(x.c1, r.c1), r2 = Math.Min(x.r2, r.r2), c2 = Math.Min(x.c2, r.c2);
                if (r1 > r2 || c1 > c2) return null;
                x = x.ws.Rect(r1, c1, r2, c2);
            }
            return x;
        }
    }

    public class Workbook
    {
        internal readonly List<Worksheet> sheets = new List<Worksheet>();
        internal Worksheet active;
        int made;

        internal Workbook(Application app)
        {
            Application = app;
            Worksheets = new Sheets(this);
            Windows = new Windows { new Window(this) };
            active = NewSheet(0);
        }

        public Application Application { get; }
        public Sheets Worksheets { get; }
        public Sheets Sheets => Worksheets;
        public dynamic ActiveSheet => active;
        public Windows Windows { get; }
        /// <summary>A Microsoft.Office.Core.DocumentProperties, typed object as in Excel.</summary>
        public object CustomDocumentProperties { get; } = new Microsoft.Office.Core.DocumentProperties();

        internal Worksheet NewSheet(int at)
        {
            lock (Worksheet.Gate)
            {
                string name;
                do name = "Sheet" + ++made; while (sheets.Any(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase)));
                var ws = new Worksheet(this, name);
                sheets.Insert(at, ws);
                return ws;
            }
        }
    }

    /// <summary>The workbook's sheets: 1-based or by name, Add puts a new sheet before the active one and activates it.</summary>
    public class Sheets : IEnumerable
    {
        readonly Workbook book;

        internal Sheets(Workbook book) { this.book = book; }

        public int Count => book.sheets.Count;

        public dynamic this[object Index] => Com.Find(book.sheets, s => s.Name, Index);

        public dynamic Add([Optional] object Before, [Optional] object After, [Optional] object Count, [Optional] object Type)
        {
            lock (Worksheet.Gate)
            {
                int at = Before is Worksheet b ? book.sheets.IndexOf(b)
                    : After is Worksheet a ? book.sheets.IndexOf(a) + 1 : book.sheets.IndexOf(book.active);
                return book.active = book.NewSheet(at);
            }
        }

        public IEnumerator GetEnumerator() { lock (Worksheet.Gate) return book.sheets.ToArray().GetEnumerator(); }
    }

    public class Windows : List<Window>
    {
        internal Windows() { }
    }

    public class Window
    {
        readonly Workbook book;

        internal Window(Workbook book) { this.book = book; }

        /// <summary>The active sheet's selection.</summary>
        public Range RangeSelection => book.active.selection;
        public bool FreezePanes { get; set; }
    }

    internal static class Com
    {
        internal static int Int(object o, int missing) => o == null || o is Missing ? missing : Convert.ToInt32(o);

        /// <summary>Item by 1-based index or by name (case-insensitive); a COMException when there is none, as in Excel.</summary>
        internal static T Find<T>(IEnumerable<T> items, Func<T, string> name, object index) where T : class
        {
            lock (Worksheet.Gate)
            {
                var list = items.ToList();
                int k = index is string ? 0 : Int(index, 0);
                T found = index is string s ? list.FirstOrDefault(i => string.Equals(name(i), s, StringComparison.OrdinalIgnoreCase))
                    : k >= 1 && k <= list.Count ? list[k - 1] : null;
                return found ?? throw new COMException("No item " + index);
            }
        }

        /// <summary>Enumerates by index over the live list, as a COM collection does: deleting the
        /// current item moves the next one into its place, and the enumeration then skips it.</summary>
        internal static IEnumerator Live<T>(List<T> list) where T : class
        {
            for (int i = 0; ; i++)
            {
                T item;
                lock (Worksheet.Gate) item = i < list.Count ? list[i] : null;
                if (item == null) yield break;
                yield return item;
            }
        }
    }
}
