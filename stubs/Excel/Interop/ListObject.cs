// Stand-in for Excel's tables (ListObjects): a header row over data rows; adding or deleting rows
// and columns moves the cells under or right of them, as Excel does.
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class ListObjects : IEnumerable
    {
        readonly Worksheet ws;

        internal ListObjects(Worksheet ws) { this.ws = ws; }

        public ListObject this[object Index] => Com.Find(ws.tables, t => t.Name, Index);

        /// <summary>A table on the Source range, its first row the headers (empty ones become ColumnN).</summary>
        public ListObject Add([Optional] XlListObjectSourceType SourceType, [Optional] object Source, [Optional] object LinkSource,
            [Optional] XlYesNoGuess XlListObjectHasHeaders, [Optional] object Destination, [Optional] object TableStyleName)
        {
            var src = (Range)Source;
            lock (Worksheet.Gate)
            {
                if (ws.tables.Any(t => t.r1 <= src.r2 && t.Bottom >= src.r1 && t.c1 <= src.c2 && t.c2 >= src.c1))
                    throw new COMException("A table cannot overlap another table");
                var names = ws.book.sheets.SelectMany(s => s.tables).Select(t => t.Name).ToList();
                int k = 1;
                while (names.Contains("Table" + k)) k++;
                var table = new ListObject(ws, src.r1, src.c1, src.c2, src.r2 - src.r1) { Name = "Table" + k, TableStyle = TableStyleName };
                for (int c = src.c1; c <= src.c2; c++)
                    if (ws.Cell(src.r1, c, false)?.Value == null) ws.Cell(src.r1, c, true).Value = "Column" + (c - src.c1 + 1);
                ws.tables.Add(table);
                return table;
            }
        }

        public IEnumerator GetEnumerator() { lock (Worksheet.Gate) return ws.tables.ToArray().GetEnumerator(); }
    }

    public class ListObject
    {
        internal readonly Worksheet ws;
        internal int r1, c1, c2, n; // header row, first and last column, data rows

        internal ListObject(Worksheet ws, int r1, int c1, int c2, int n)
        {
            this.ws = ws;
            this.r1 = r1;
            this.c1 = c1;
            this.c2 = c2;
            this.n = n;
        }

        /// <summary>The last row: a table with no data rows keeps one empty row, as in Excel.</summary>
        internal int Bottom => r1 + Math.Max(n, 1);

        public string Name { get; set; }
        public object TableStyle { get; set; }
        public Range Range => ws.Rect(r1, c1, Bottom, c2);
        public ListRows ListRows => new ListRows(this);
        public ListColumns ListColumns => new ListColumns(this);
    }

    public class ListRows : IEnumerable
    {
        readonly ListObject t;

        internal ListRows(ListObject t) { this.t = t; }

        public int Count => t.n;

        public ListRow this[int Index] => Index >= 1 && Index <= t.n ? new ListRow(t, Index) : throw new COMException("No row " + Index);

        /// <summary>A row at Position (at the end when missing); the cells from there down, in the table's columns, move down.</summary>
        public ListRow Add([Optional] object Position, [Optional] object AlwaysInsert)
        {
            lock (Worksheet.Gate)
            {
                int p = Com.Int(Position, t.n + 1);
                if (t.n == 0) p = 1;
                else t.ws.Shift(t.r1 + p, t.c1, Worksheet.MaxRow - 1, t.c2, 1, 0, t);
                t.n++;
                return new ListRow(t, p);
            }
        }

        public ListRow AddEx([Optional] object Position, [Optional] object AlwaysInsert) => Add(Position, AlwaysInsert);

        public IEnumerator GetEnumerator() { lock (Worksheet.Gate) return Enumerable.Range(1, t.n).Select(i => new ListRow(t, i)).ToList().GetEnumerator(); }
    }

    public class ListRow
    {
        readonly ListObject t;

        internal ListRow(ListObject t, int index) { this.t = t; Index = index; }

        public int Index { get; }
        public Range Range => t.ws.Rect(t.r1 + Index, t.c1, t.r1 + Index, t.c2);

        /// <summary>Removes the row's cells; the cells under it, in the table's columns, move up.</summary>
        public void Delete()
        {
            lock (Worksheet.Gate)
            {
                int r = t.r1 + Index;
                t.ws.Clear(r, t.c1, r, t.c2);
                if (t.n > 1) t.ws.Shift(r + 1, t.c1, Worksheet.MaxRow, t.c2, -1, 0, t);
                t.n--;
            }
        }
    }

    public class ListColumns : IEnumerable
    {
        readonly ListObject t;

        internal ListColumns(ListObject t) { this.t = t; }

        public int Count => t.c2 - t.c1 + 1;

        public ListColumn this[object Index] => Com.Find(All(), c => c.Name, Index);

        /// <summary>A column named ColumnN at Position (at the end when missing); the cells from there right, in the table's rows, move right.</summary>
        public ListColumn Add([Optional] object Position)
        {
            lock (Worksheet.Gate)
            {
                int p = Com.Int(Position, Count + 1), k = 1;
                var names = All().Select(c => c.Name).ToList();
                while (names.Contains("Column" + k)) k++;
                t.ws.Shift(t.r1, t.c1 + p - 1, t.Bottom, Worksheet.MaxCol - 1, 0, 1, t);
                t.c2++;
                return new ListColumn(t, p) { Name = "Column" + k };
            }
        }

        ListColumn[] All() { lock (Worksheet.Gate) return Enumerable.Range(1, Count).Select(i => new ListColumn(t, i)).ToArray(); }

        public IEnumerator GetEnumerator() => All().GetEnumerator();
    }

    public class ListColumn
    {
        readonly ListObject t;

        internal ListColumn(ListObject t, int index) { this.t = t; Index = index; }

        public int Index { get; }

        /// <summary>The header cell's text.</summary>
        public string Name
        {
            get => t.ws.Cell(t.r1, t.c1 + Index - 1, false)?.Value?.ToString();
            set => t.ws.Cell(t.r1, t.c1 + Index - 1, true).Value = value;
        }

        public Range Range => t.ws.Rect(t.r1, t.c1 + Index - 1, t.Bottom, t.c1 + Index - 1);

        /// <summary>Removes the column's cells; the cells right of it, in the table's rows, move left.</summary>
        public void Delete()
        {
            lock (Worksheet.Gate)
            {
                int c = t.c1 + Index - 1;
                t.ws.Clear(t.r1, c, t.Bottom, c);
                t.ws.Shift(t.r1, c + 1, t.Bottom, Worksheet.MaxCol, 0, -1, t);
                t.c2--;
            }
        }
    }
}
