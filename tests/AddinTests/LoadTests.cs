using System;
using System.Linq;
using System.Xml.Linq;
using com.ibm.wbimonitor.addin.excel;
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
    }
}
