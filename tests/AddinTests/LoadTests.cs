using System;
using System.Linq;
using System.Xml.Linq;
using com.ibm.wbimonitor.addin.excel;
using com.ibm.wbimonitor.addin.excel.Data;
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
        public void LoadsAndEveryRibbonControlHasItsLabelAndCallback()
        {
            Addin addin = fixture.Load();
            XDocument ribbon = XDocument.Parse(addin.Connect.GetCustomUI("Microsoft.Excel.Workbook"));
            foreach (XElement control in ribbon.Descendants().Where(e => e.Attribute("id") != null))
            {
                Assert.False(string.IsNullOrEmpty(addin.Connect.GetLabel(new RibbonControlStandIn((string)control.Attribute("id")))), (string)control.Attribute("id"));
                foreach (XAttribute callback in control.Attributes().Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get")))
                    Assert.Contains(typeof(Connect).GetMethods(), m => m.Name == callback.Value);
            }
            Array custom = new object[0];
            addin.Connect.OnBeginShutdown(ref custom);
            addin.Connect.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        [Fact]
        public void ASavedInstancesTablePropertyWhoseTableIsGoneIsDropped()
        {
            Addin addin = fixture.Load();
            addin.Sheet.CustomProperties.Add(Constants.INSTANCES_PROP + "Gone", new com.ibm.wbimonitor.addin.excel.Data.Instances { userTitle = "Gone" }.getPropString());
            using (Dialogs dialogs = new Dialogs())
            {
                addin.Click("refreshInstances", "doRefreshInstances");
                Assert.Equal(new[] { string.Format(Resources.Connect_tableNotInSheet, "Gone"), string.Format(Resources.Connect_noTablesFound, addin.Sheet.Name) }, dialogs.Messages);
            }
            Assert.Empty(addin.Connect.findSheetInstances(false, addin.Sheet, true));
            foreach (Microsoft.Office.Interop.Excel.CustomProperty prop in addin.Sheet.CustomProperties)
                Assert.NotEqual(Constants.INSTANCES_PROP + "Gone", prop.Name);
        }

        [Fact]
        public void AnUnknownModelGivesTheServersErrorAsAccessGetDataProblem()
        {
            fixture.Load();
            using (Dialogs dialogs = new Dialogs())
            {
                new ModelAccess(new ServerConfig()).getMonitorContextsFromServer("NoSuchModel", new com.ibm.wbimonitor.addin.excel.Data.Version("20240115093000", "NoSuchModel"));
                string message = Assert.Single(dialogs.Messages);
                Assert.StartsWith(Resources.Access_getDataProblem.Substring(0, 20), message);
                Assert.Contains(fixture.Address, message);
                Assert.Contains("404", message);
            }
        }
    }
}
