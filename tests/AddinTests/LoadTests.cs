/*
 * Checks the add-in's wiring and its simple commands: ribbon labels and callbacks, shutdown
 * stopping the auto-refresh timer, the help file path, the About box and the debug log view. The
 * ribbon test walks every element with an id in the ribbon XML. It requires a non-empty label for
 * each and, for each attribute starting with "on" or "get", a public Connect method of that name.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using com.ibm.wbimonitor.addin.excel;
using com.ibm.wbimonitor.addin.excel.Forms;
using com.ibm.wbimonitor.addin.excel.Properties;
using Microsoft.Office.Core;
using Xunit;

namespace AddinTests
{
    [Collection("addin")]
    public class LoadTests
    {
        readonly AddinFixture fixture;
        public LoadTests(AddinFixture fixture) { this.fixture = fixture; }

        [Fact]
        public void LoadsEveryRibbonControlWithItsLabelAndCallbackAndShutdownStopsTheTimer()
        {
            Addin addin = fixture.Load(autoRefresh: true);
            foreach (XElement control in addin.Ribbon.Descendants().Where(e => e.Attribute("id") != null))
            {
                // The control carries only its id, and the id is passed as the failure message so
                // a failing control is named.
                Assert.False(string.IsNullOrEmpty(addin.Connect.GetLabel(new RibbonControlStandIn((string)control.Attribute("id")))), (string)control.Attribute("id"));
                foreach (XAttribute callback in control.Attributes().Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get")))
                    Assert.Contains(typeof(Connect).GetMethods(), m => m.Name == callback.Value);
            }
            System.Timers.Timer timer = addin.Timer;
            Assert.True(timer.Enabled);
            // The shutdown calls take the custom array by ref, and an empty one is enough.
            Array custom = new object[0];
            addin.Connect.OnBeginShutdown(ref custom);
            Assert.False(timer.Enabled);
            // Called last, after the timer state has been checked.
            addin.Connect.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        [Fact]
        public void HelpPathJoinsDirectoryAndFileWithASeparator()
        {
            Addin addin = fixture.Load();
            // The help file is looked for beside the add-in's assembly, and a single backslash
            // joins the directory and the file name.
            string path = Path.GetDirectoryName(typeof(Connect).Assembly.Location) + "\\mon_dash_help_xls_toc.chm";
            Assert.Equal(path, Connect.helpFilePath);
            Dialogs dialogs;
            using (dialogs = new Dialogs())
                addin.Click("help");
            // The file is not there, so Help reports the not-found message with the full path.
            Assert.Equal(new[] { string.Format(Resources.Help_not_found, path) }, dialogs.Messages);
        }

        [Fact]
        public void AboutShowsTheProductTheVersionLineAndTheDescription()
        {
            fixture.Load().Click("about");
            // The About form is found among the open forms, so the click does not block. The using
            // disposes it after the check.
            using (Form about = Application.OpenForms.OfType<About>().Single())
                Assert.Equal(new[] { Resources.About_ProductName, Resources.About_Version0, Resources.About_Description },
                    new[] { "labelProductName", "labelVersion", "textBoxDescription" }.Select(name => about.Controls.Find(name, true)[0].Text));
        }

        [Fact]
        public void DebugShowsTheCurrentLogWithALineJustLogged()
        {
            Addin addin = fixture.Load();
            // The GUID makes the line unique, so the check cannot pass on text logged by an
            // earlier run.
            string line = "logged for the debug test " + Guid.NewGuid();
            Logger.Error(line);
            string shown = null;
            using (new Dialogs(f =>
            {
                if (!(f is Debug)) return false;
                shown = f.Controls.Find("textLog", true)[0].Text;
                // Closing the Debug form lets the click return.
                f.Close();
                return true;
            }))
                addin.Click("debug");
            Assert.Contains(line, shown);
        }
    }
}
