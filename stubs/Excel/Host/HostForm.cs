// Stand-in for Excel's window: the add-in's ribbon (from its GetCustomUI XML and callbacks), the
// active sheet in a grid with its sheet tabs, and the status bar.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    class HostForm : Form, IRibbonUI
    {
        readonly Excel.ApplicationClass app = new Excel.ApplicationClass();
        readonly object addin;
        readonly List<(XElement element, Action<string, bool> show)> controls = new List<(XElement, Action<string, bool>)>();
        readonly TabControl ribbon = new TabControl { Dock = DockStyle.Top, Height = 84 };
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToResizeRows = false,
            RowHeadersWidth = 56, SelectionMode = DataGridViewSelectionMode.CellSelect, MultiSelect = false
        };
        readonly ToolStrip sheetTabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        readonly ToolStripStatusLabel status = new ToolStripStatusLabel();
        readonly Timer timer = new Timer { Interval = 1000 };
        string tabsShown;
        bool redrawing;

        public HostForm(Type addinType)
        {
            Text = "Excel stand-in - Book1";
            Size = new Size(1100, 700);
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);
            Controls.AddRange(new Control[] { grid, ribbon, sheetTabs, statusStrip });
            grid.CurrentCellChanged += (s, e) =>
            {
                if (!redrawing && grid.CurrentCell != null)
                    ((Excel.Range)Sheet.Cells[grid.CurrentCell.RowIndex + 1, grid.CurrentCell.ColumnIndex + 1]).Activate();
            };

            // Excel creates the add-in from its ProgId, then connects it and asks for its ribbon.
            addin = Activator.CreateInstance(addinType);
            var ext = (IDTExtensibility2)addin;
            Array custom = new object[0];
            ext.OnConnection(app, ext_ConnectMode.ext_cm_Startup, addin, ref custom);
            ext.OnAddInsUpdate(ref custom);
            ext.OnStartupComplete(ref custom);
            XElement ui = XElement.Parse(((IRibbonExtensibility)addin).GetCustomUI("Microsoft.Excel.Workbook"));
            foreach (XElement tab in ui.Descendants().Where(e => e.Name.LocalName == "tab"))
            {
                var page = new TabPage();
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.Flow };
                page.Controls.Add(strip);
                ribbon.TabPages.Add(page);
                controls.Add((tab, (label, enabled) => page.Text = label));
                foreach (XElement group in tab.Elements().Where(e => e.Name.LocalName == "group"))
                {
                    if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    var title = new ToolStripLabel { Font = new Font(strip.Font, FontStyle.Bold) };
                    strip.Items.Add(title);
                    controls.Add((group, (label, enabled) => title.Text = label + ":"));
                    AddItems(group, strip.Items, false);
                }
            }
            Call(ui.Attribute("onLoad")?.Value, this);
            ShowControls();

            FormClosing += (s, e) =>
            {
                timer.Stop();
                ext.OnBeginShutdown(ref custom);
                ext.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            };
            timer.Tick += (s, e) => Redraw();
            timer.Start();
            Redraw();
        }

        Excel.Worksheet Sheet => (Excel.Worksheet)app.ActiveSheet;

        /// <summary>Buttons and menus (as drop-downs) of the ribbon XML.</summary>
        void AddItems(XElement parent, ToolStripItemCollection items, bool inMenu)
        {
            foreach (XElement e in parent.Elements())
            {
                ToolStripItem item;
                if (e.Name.LocalName == "menu")
                {
                    var menu = inMenu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
                    AddItems(e, menu.DropDownItems, true);
                    item = menu;
                }
                else
                {
                    item = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
                    item.Click += (s, a) => Action(e);
                }
                items.Add(item);
                controls.Add((e, (label, enabled) => { item.Text = label; item.Enabled = enabled; }));
            }
        }

        IRibbonControl Control(XElement e) => new RibbonControlStandIn(e.Attribute("id")?.Value);

        /// <summary>Calls a callback of the add-in by name, as Office does; its failures are reported on stderr.</summary>
        object Call(string name, params object[] args)
        {
            if (name == null) return null;
            // Of overloads (startAutoRefresh() and startAutoRefresh(control)), the one taking the control.
            MethodInfo m = addin.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.Name == name && x.GetParameters().Length <= args.Length)
                .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            if (m == null)
            {
                Console.Error.WriteLine("ribbon callback not found: " + name);
                return null;
            }
            try { return m.Invoke(addin, args.Take(m.GetParameters().Length).ToArray()); }
            catch (TargetInvocationException ex)
            {
                // A failing callback's exception is written to stderr and its result becomes null.
                // Office, by contrast, shows no error for it unless the user turns on add-in user
                // interface errors.
                Console.Error.WriteLine("ribbon callback " + name + " failed: " + ex.InnerException);
                return null;
            }
        }

        void Action(XElement e)
        {
            Call(e.Attribute("onAction").Value, Control(e));
            Redraw();
        }

        /// <summary>Labels and enabled states as the callbacks (getLabel, getEnabled) give them.</summary>
        void ShowControls()
        {
            foreach (var (e, show) in controls)
            {
                // The static label and enabled attributes in the ribbon XML are not read here. A
                // control with no getLabel gets an empty label, and one with no getEnabled is
                // enabled; Office would use the attributes when no callback is given.
                string getEnabled = e.Attribute("getEnabled")?.Value;
                bool enabled = getEnabled == null || (Call(getEnabled, Control(e)) as bool? ?? true);
                show(Call(e.Attribute("getLabel")?.Value, Control(e)) as string ?? "", enabled);
            }
        }

        /// <summary>
        /// Only getLabel and getEnabled are asked again, posted to the form's thread. Office's
        /// Invalidate asks every control's callbacks again, such as getVisible and getImage, which
        /// this host never calls.
        /// </summary>
        void IRibbonUI.Invalidate() => BeginInvoke((Action)(() => ShowControls()));

        /// <summary>Shows the active sheet (at least A1:J30, and its used range), its tabs, the active cell and the status bar.</summary>
        void Redraw()
        {
            redrawing = true;
            try
            {
                Excel.Worksheet ws = Sheet;
                Excel.Range used = ws.UsedRange, active = app.ActiveCell;
                int rows = Math.Max(Math.Max(30, used.Row + used.Rows.Count - 1), active.Row);
                int cols = Math.Max(Math.Max(10, used.Column + used.Columns.Count - 1), active.Column);
                if (grid.ColumnCount != cols)
                {
                    grid.ColumnCount = cols;
                    foreach (DataGridViewColumn column in grid.Columns)
                    {
                        column.HeaderText = Letters(column.Index + 1);
                        column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                }
                for (int c = 1; c <= cols; c++)
                {
                    Excel.Range column = ws.Cells[1, c];
                    grid.Columns[c - 1].Width = (int)(Convert.ToDouble(column.ColumnWidth) * 7 + 5);
                    grid.Columns[c - 1].Visible = !(bool)column.Hidden;
                }
                if (grid.RowCount != rows)
                {
                    grid.RowCount = rows;
                    foreach (DataGridViewRow row in grid.Rows) row.HeaderCell.Value = (row.Index + 1).ToString();
                }
                for (int r = 1; r <= rows; r++)
                    for (int c = 1; c <= cols; c++)
                    {
                        Excel.Range cell = ws.Cells[r, c];
                        DataGridViewCell view = grid[c - 1, r - 1];
                        object v = cell.Value2;
                        string text = v is bool b ? (b ? "TRUE" : "FALSE") : v?.ToString();
                        if (!Equals(view.Value, text)) view.Value = text;
                        Color back = ColorTranslator.FromOle(Convert.ToInt32(cell.Interior.Color));
                        if (view.Style.BackColor != back) view.Style.BackColor = back;
                    }
                DataGridViewCell current = grid[active.Column - 1, active.Row - 1];
                if (grid.CurrentCell != current && current.Visible) grid.CurrentCell = current;

                string tabs = string.Join("\n", app.ActiveWorkbook.Worksheets.Cast<Excel.Worksheet>().Select(s => (s == ws ? "*" : "") + s.Name));
                if (tabs != tabsShown)
                {
                    tabsShown = tabs;
                    sheetTabs.Items.Clear();
                    foreach (Excel.Worksheet s in app.ActiveWorkbook.Worksheets)
                    {
                        var tab = new ToolStripButton(s.Name) { Checked = s == ws };
                        tab.Click += (o, e) => { s.Activate(); Redraw(); };
                        sheetTabs.Items.Add(tab);
                    }
                }
                status.Text = app.StatusBar as string ?? "Ready";
            }
            catch (Exception e) { Console.Error.WriteLine("redraw: " + e); }
            finally { redrawing = false; }
        }

        static string Letters(int column)
        {
            string s = "";
            for (; column > 0; column = (column - 1) / 26) s = (char)('A' + (column - 1) % 26) + s;
            return s;
        }
    }
}
