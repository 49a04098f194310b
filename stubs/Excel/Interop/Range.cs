// Stand-in for Excel's Range (a rectangle of a sheet's cells), with its Interior.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        internal readonly Worksheet ws;
        internal readonly int r1, c1, r2, c2;
        readonly int kind; // 0 cells, 1 rows, 2 columns: what Count counts

        internal Range(Worksheet ws, int r1, int c1, int r2, int c2, int kind = 0)
        {
            this.ws = ws;
            this.r1 = r1;
            this.c1 = c1;
            this.r2 = r2;
            this.c2 = c2;
            this.kind = kind;
        }

        public Worksheet Worksheet => ws;
        public int Row => r1;
        public int Column => c1;
        public int Count => kind == 1 ? r2 - r1 + 1 : kind == 2 ? c2 - c1 + 1 : (r2 - r1 + 1) * (c2 - c1 + 1);
        public Range Rows => new Range(ws, r1, c1, r2, c2, 1);
        public Range Columns => new Range(ws, r1, c1, r2, c2, 2);
        public Range Cells => new Range(ws, r1, c1, r2, c2);
        public Range EntireRow => new Range(ws, r1, 1, r2, Worksheet.MaxCol);
        public Range EntireColumn => new Range(ws, 1, c1, Worksheet.MaxRow, c2);

        /// <summary>The cell at RowIndex, ColumnIndex counted from this range's top left (1, 1); setting it sets its value.</summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get => At(RowIndex, ColumnIndex);
            set => At(RowIndex, ColumnIndex).Value2 = value;
        }

        Range At(object row, object column)
        {
            int r = r1 + Convert.ToInt32(row) - 1, c = c1 + Convert.ToInt32(column) - 1;
            return new Range(ws, r, c, r, c);
        }

        public Range get_Resize([Optional] object RowSize, [Optional] object ColumnSize)
            => new Range(ws, r1, c1, r1 + Com.Int(RowSize, r2 - r1 + 1) - 1, c1 + Com.Int(ColumnSize, c2 - c1 + 1) - 1);

        /// <summary>The top-left cell's value; setting it sets every cell of the range.</summary>
        public object Value2
        {
            get => ws.Cell(r1, c1, false)?.Value;
            set { for (int r = r1; r <= r2; r++) for (int c = c1; c <= c2; c++) ws.SetValue(r, c, value); }
        }

        public object NumberFormat
        {
            get => ws.Cell(r1, c1, false)?.Format ?? "General";
            set => Each(x => x.Format = (string)value);
        }

        public object Style
        {
            get => ws.Cell(r1, c1, false)?.Style ?? "Normal";
            set => Each(x => x.Style = value);
        }

        public object ColumnWidth
        {
            get => ws.Width(c1);
            set { lock (Worksheet.Gate) for (int c = c1; c <= c2; c++) ws.widths[c] = Convert.ToDouble(value); }
        }

        /// <summary>Hides or shows whole columns (EntireColumn).</summary>
        public object Hidden
        {
            get { lock (Worksheet.Gate) return ws.hidden.Contains(c1); }
            set
            {
                if (r1 != 1 || r2 != Worksheet.MaxRow) throw new COMException("Only whole columns can be hidden here");
                lock (Worksheet.Gate)
                    for (int c = c1; c <= c2; c++)
                        if (Convert.ToBoolean(value)) ws.hidden.Add(c); else ws.hidden.Remove(c);
            }
        }

        public Interior Interior => new Interior(this);

        /// <summary>Selects the range on its sheet; its top-left cell becomes the active cell.</summary>
        public object Activate()
        {
            ws.selection = this;
            return true;
        }

        internal Cell First => ws.Cell(r1, c1, false);

        internal void Each(Action<Cell> set)
        {
            lock (Worksheet.Gate)
                for (int r = r1; r <= r2; r++) for (int c = c1; c <= c2; c++) set(ws.Cell(r, c, true));
        }
    }

    public class Interior
    {
        readonly Range range;

        internal Interior(Range range) { this.range = range; }

        /// <summary>An OLE colour (red + green * 256 + blue * 65536); white when none is set.</summary>
        public object Color
        {
            get => range.First?.Color ?? 16777215.0;
            set => range.Each(x => x.Color = value);
        }
    }
}
