using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using com.ibm.wbimonitor.addin.excel;
using com.ibm.wbimonitor.addin.excel.Data;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Xunit;

namespace AddinTests
{
    /// <summary>
    /// Starts the monitor server stand-in in-process on a free loopback port for the whole run.
    /// The settings live in the registry under the HOME the test command gives (see README).
    /// </summary>
    public sealed class AddinFixture : IDisposable
    {
        public readonly MonitorServer.Server Server;
        public readonly int Port;

        public AddinFixture()
        {
            Server = new MonitorServer.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "monitor-data.json"));
            Port = Server.Start(0);
        }

        public string Address => "http://localhost:" + Port;

        /// <summary>Stores settings pointing at the server stand-in as the given user.</summary>
        public ServerConfig StoreSettings(string user = "admin", bool autoRefresh = false)
        {
            ServerConfig config = new ServerConfig();
            config.Address = Address;
            config.Username = user;
            config.Password = user;
            config.UsingPassword = true;
            config.AutoRefreshActive = autoRefresh;
            config.RefreshRate = "60";
            config.store();
            return config;
        }

        /// <summary>A fresh Excel stand-in with the add-in loaded as Excel loads it.</summary>
        public Addin Load(string user = "admin", bool autoRefresh = false)
        {
            StoreSettings(user, autoRefresh);
            return new Addin();
        }

        public void Dispose() { Server.Stop(); }
    }

    [CollectionDefinition("addin")]
    public class AddinCollection : ICollectionFixture<AddinFixture> { }

    /// <summary>The Excel stand-in and the add-in's Connect, joined in Excel's order.</summary>
    public sealed class Addin : IRibbonUI
    {
        public readonly Excel.ApplicationClass App = new Excel.ApplicationClass();
        public readonly Connect Connect = new Connect();
        public readonly XElement Ribbon;
        public int Invalidated;

        public Addin()
        {
            Array custom = new object[0];
            Connect.OnConnection(App, Extensibility.ext_ConnectMode.ext_cm_AfterStartup, null, ref custom);
            Connect.OnAddInsUpdate(ref custom);
            Connect.OnStartupComplete(ref custom);
            Ribbon = XElement.Parse(Connect.GetCustomUI("Microsoft.Excel.Workbook"));
            Call((string)Ribbon.Attribute("onLoad"), this);
        }

        public Excel.Workbook Workbook => App.ActiveWorkbook;
        public Excel.Worksheet Sheet => (Excel.Worksheet)App.ActiveSheet;

        /// <summary>The auto refresh timer that Connect keeps.</summary>
        public System.Timers.Timer Timer =>
            (System.Timers.Timer)typeof(Connect).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Connect);

        XElement Control(string id) { return Ribbon.Descendants().Single(e => (string)e.Attribute("id") == id); }

        /// <summary>Calls a ribbon callback by name as Office does: of overloads, the one taking one argument.</summary>
        object Call(string callback, object argument)
        {
            return typeof(Connect).GetMethods().Single(m => m.Name == callback && m.GetParameters().Length == 1)
                .Invoke(Connect, new[] { argument });
        }

        /// <summary>Whether the control is enabled, as the getEnabled callback the ribbon XML gives it says.</summary>
        public bool Enabled(string id)
        {
            string callback = (string)Control(id).Attribute("getEnabled");
            return callback == null || (bool)Call(callback, new RibbonControlStandIn(id));
        }

        /// <summary>Clicks a ribbon button: the onAction the ribbon XML gives the id, once it and its menus are enabled.</summary>
        public void Click(string id)
        {
            XElement control = Control(id);
            foreach (XElement e in control.AncestorsAndSelf().Where(e => e.Attribute("id") != null))
                Assert.True(Enabled((string)e.Attribute("id")), (string)e.Attribute("id") + " is not enabled");
            Call((string)control.Attribute("onAction"), new RibbonControlStandIn(id));
        }

        public void Invalidate() { Invalidated++; }
    }

    /// <summary>
    /// Answers the modal windows a call shows: a WinForms timer created before the call ticks
    /// inside the modal loop and hands each new open form to the handler.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 50 };
        readonly HashSet<Form> seen = new HashSet<Form>();
        readonly Func<Form, bool> handler;
        /// <summary>The texts of the message boxes closed so far.</summary>
        public readonly List<string> Messages = new List<string>();
        public readonly List<Exception> Errors = new List<Exception>();

        /// <summary>handler returns true when it handled the form; message boxes not handled are closed with OK.</summary>
        public Dialogs(Func<Form, bool> handler = null)
        {
            this.handler = handler ?? (f => false);
            timer.Tick += Tick;
            timer.Start();
        }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible || seen.Contains(form)) continue;
                seen.Add(form);
                try
                {
                    string text = MessageText(form);
                    if (text != null) Messages.Add(text);
                    // A box shown by a worker thread is closed on that thread.
                    if (!handler(form) && text != null) form.BeginInvoke((Action)form.Close);
                }
                catch (Exception ex) { Errors.Add(ex); form.Close(); }
            }
        }

        /// <summary>The text of a message box, null for any other form.</summary>
        public static string MessageText(Form form)
        {
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field == null ? null : (string)field.GetValue(form);
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            if (Errors.Count > 0) throw new AggregateException(Errors);
        }
    }
}
