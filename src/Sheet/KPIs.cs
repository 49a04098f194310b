using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;

using Microsoft.Office.Interop.Excel;
using com.ibm.wbimonitor.addin.excel.Data;

namespace com.ibm.wbimonitor.addin.excel.Sheet
{
    /// <summary>
    /// Writes KPI tables into a worksheet and keeps each table's KPIConfig in the sheet's custom
    /// properties under Constants.KPIS_PROP + table name, where Connect finds it to refresh.
    /// </summary>
    public class KPIs
    {
        /// <summary>
        /// dataName of the computed columns: % of target and the range the value is in.
        /// </summary>
        public const string PERCENT = "percent";
        public const string RANGE = "range";
        /// <summary>
        /// Column types written as numbers and as version text; other columns are written as sent.
        /// </summary>
        public const string NUMBER = "number";
        public const string VERSION = "version";

        /// <summary>
        /// The % of target bounds each KPIDefinition.ViewStatus marks, indexed by the status: below
        /// LOWER red, from LOWER to below UPPER yellow, from UPPER on green (ICON2: on target or not).
        /// </summary>
        private static readonly double[] LOWER = { 0, 100, 50, 50, 50, 50, 70, 80 };
        private static readonly double[] UPPER = { 0, 100, 85, 90, 100, 80, 90, 100 };
        private static readonly int WHITE = ColorTranslator.ToOle(Color.White);
        private static readonly int[] COLORS = { ColorTranslator.ToOle(Color.Red), ColorTranslator.ToOle(Color.Yellow), ColorTranslator.ToOle(Color.LimeGreen) };

        private Workbook workbook;
        private Worksheet sheet;
        private Object missing = System.Type.Missing;

        public KPIs(Workbook workbook, Worksheet sheet)
        {
            this.workbook = workbook;
            this.sheet = sheet;
        }

        /// <summary>
        /// True when a sheet of the workbook already holds a table of this name.
        /// </summary>
        public bool isNameBeingUsed(string name)
        {
            foreach (Worksheet sheetW in workbook.Worksheets)
            {
                foreach (ListObject lo in sheetW.ListObjects)
                {
                    if (name.Equals(lo.Name))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a table named name at the active cell: a heading row of the columns and one row
        /// per KPI, then saves its configuration in the sheet.
        /// </summary>
        public void insertKPIsToSheet(List<KPIDefinition> kpis, List<DisplayName> columns, string name)
        {
            Logger.MethodStart();
            Range start = sheet.Application.ActiveCell;
            for (int c = 0; c < columns.Count; c++)
            {
                sheet.Cells[start.Row, start.Column + c] = columns[c].displayName;
            }
            writeRows(start.Row + 1, start.Column, kpis, columns);
            ListObject lo = sheet.ListObjects.Add(XlListObjectSourceType.xlSrcRange, start.get_Resize(kpis.Count + 1, columns.Count),
                missing, XlYesNoGuess.xlYes, missing);
            lo.Name = name;
            saveConfig(name, start.Row, start.Column, kpis, columns);
            Logger.MethodEnd();
        }

        /// <summary>
        /// Rewrites the rows of the table name (zone is its range, heading included) from fresh
        /// values; the table grows or shrinks to their count. Null values (no server) leave it as
        /// it is.
        /// </summary>
        public void refreshKPIsToSheet(Range zone, List<KPIDefinition> kpis, List<DisplayName> columns, string name)
        {
            Logger.MethodStart();
            if (kpis == null)
            {
                Logger.MethodEndAbort();
                return;
            }
            ListObject lo = sheet.ListObjects[name];
            while (lo.ListRows.Count > kpis.Count)
            {
                lo.ListRows[lo.ListRows.Count].Delete();
            }
            while (lo.ListRows.Count < kpis.Count)
            {
                lo.ListRows.AddEx(missing, true);
            }
            writeRows(zone.Row + 1, zone.Column, kpis, columns);
            saveConfig(name, zone.Row, zone.Column, kpis, columns);
            Logger.MethodEnd();
        }

        /// <summary>
        /// Writes one row per KPI from row on, each column's value read from the KPIDefinition field
        /// its dataName names, or computed; the % of target cell gets the fill of its band.
        /// </summary>
        private void writeRows(int row, int column, List<KPIDefinition> kpis, List<DisplayName> columns)
        {
            foreach (KPIDefinition kpi in kpis)
            {
                for (int c = 0; c < columns.Count; c++)
                {
                    DisplayName col = columns[c];
                    Range cell = (Range)sheet.Cells[row, column + c];
                    object value = null;
                    if (PERCENT.Equals(col.dataName))
                    {
                        double? percent = percentOfTarget(kpi);
                        if (percent != null) value = Math.Round(percent.Value, 2);
                        int band = percentBand(kpi.status, percent);
                        cell.Interior.Color = band < 0 ? WHITE : COLORS[band];
                    }
                    else if (RANGE.Equals(col.dataName))
                    {
                        value = rangeOf(kpi);
                    }
                    else
                    {
                        FieldInfo field = typeof(KPIDefinition).GetField(col.dataName);
                        if (field != null) value = field.GetValue(kpi);
                        double number;
                        if (NUMBER.Equals(col.type) && parse(value as string, out number)) value = number;
                        if (VERSION.Equals(col.type)) value = Forms.Util.versionFormat(value as string);
                    }
                    cell.Value2 = value;
                }
                row++;
            }
        }

        /// <summary>
        /// Value as a % of target, or null when either is missing or not a number, or the target is 0.
        /// </summary>
        private static double? percentOfTarget(KPIDefinition kpi)
        {
            double value, target;
            if (!parse(kpi.kpiValue, out value) || !parse(kpi.kpiTarget, out target) || target == 0)
                return null;
            return value / target * 100;
        }

        /// <summary>
        /// Band of the % for the status: 0 red, 1 yellow, 2 green, -1 none (NONE or no %: white).
        /// </summary>
        private static int percentBand(KPIDefinition.ViewStatus status, double? percent)
        {
            int s = (int)status;
            if (status == KPIDefinition.ViewStatus.NONE || percent == null)
                return -1;
            if (percent < LOWER[s]) return 0;
            if (percent < UPPER[s]) return 1;
            return 2;
        }

        /// <summary>
        /// Display name of the range whose start &lt;= value &lt; end (bounds compared as numbers;
        /// the value is the % of target for the "percentage" range type), or null when in none.
        /// </summary>
        private static string rangeOf(KPIDefinition kpi)
        {
            double value, start, end;
            double? percent = percentOfTarget(kpi);
            if ("percentage".Equals(kpi.kpiRangeType))
            {
                if (percent == null) return null;
                value = percent.Value;
            }
            else if (!parse(kpi.kpiValue, out value))
                return null;
            if (kpi.kpiRanges == null)
                return null;
            foreach (KPIRange range in kpi.kpiRanges)
            {
                if (parse(range.kpiRangeStartValue, out start) && parse(range.kpiRangeEndValue, out end)
                    && start <= value && value < end)
                    return range.kpiRangeDisplayName;
            }
            return null;
        }

        private static bool parse(string s, out double d)
        {
            return Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>
        /// Replaces the table's KPIConfig property with one for these KPIs and columns.
        /// </summary>
        private void saveConfig(string name, int row, int column, List<KPIDefinition> kpis, List<DisplayName> columns)
        {
            KPIConfig config = new KPIConfig();
            config.name = name;
            config.row = row;
            config.column = column;
            config.kpis = kpis;
            config.columns = columns;
            CustomProperties props = sheet.CustomProperties;
            foreach (CustomProperty prop in props)
            {
                if (prop.Name.Equals(Constants.KPIS_PROP + name))
                {
                    prop.Delete();
                    break;
                }
            }
            props.Add(Constants.KPIS_PROP + name, config.ToString());
        }
    }
}
