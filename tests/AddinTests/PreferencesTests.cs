/*
 * Drives the Preferences form through the ribbon and checks what ServerConfig then stores. It also
 * covers the range checks and their messages, Load Defaults, Test Connection, the prompting when
 * no server is set up, and the certificate prompt. Field finds a control by name anywhere in a
 * form, Enter sets text from name and value pairs, and Click presses a button, so each Dialogs
 * callback fills the form as a user would. Settings persist through ServerConfig.store, so some
 * tests store or reset values first.
 */
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Forms;
using com.ibm.wbimonitor.addin.excel.Properties;
using Microsoft.Office.Core;
using Xunit;
using FormsUtil = com.ibm.wbimonitor.addin.excel.Forms.Util;

namespace AddinTests
{
    [Collection("addin")]
    public class PreferencesTests
    {
        readonly AddinFixture fixture;
        public PreferencesTests(AddinFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// Passing true searches nested containers such as tab pages. [0] throws if no control has
        /// that name.
        /// </summary>
        static Control Field(Form form, string name) { return form.Controls.Find(name, true)[0]; }

        static void Enter(Form form, params string[] nameValues)
        {
            // Arguments alternate name, value. An odd count would index past the end.
            for (int i = 0; i < nameValues.Length; i += 2) Field(form, nameValues[i]).Text = nameValues[i + 1];
        }

        /// <summary>
        /// PerformClick runs the button's Click handler as a user press would.
        /// </summary>
        static void Click(Form form, string button) { ((Button)Field(form, button)).PerformClick(); }

        [Fact]
        public void OkStoresWhatWasEnteredAndTheRibbonFollowsAutoRefresh()
        {
            Addin addin = fixture.Load();
            using (new Dialogs(f =>
            {
                Enter(f, "addressText", "localhost:" + fixture.Port, "userText", "jdoe", "passwordText", "jdoe",
                    "timeoutText", "45", "refreshText", "5", "pageSizeText", "250", "dateText", "dd/mm/yyyy");
                ((CheckBox)Field(f, "refreshCheck")).Checked = true;
                Click(f, "okButton");
                return true;
            }))
                addin.Click("preferences");

            ServerConfig stored = new ServerConfig();
            // The address is kept as typed and also in a full form equal to the fixture's Address.
            Assert.Equal("localhost:" + fixture.Port, stored.NonUriAddress);
            Assert.Equal(fixture.Address, stored.Address);
            // Timeout and refresh rate are compared as strings, page size as an int.
            Assert.Equal(new object[] { "jdoe", "jdoe", "45", "5", true, 250, "dd/mm/yyyy" }, new object[] {
                stored.Username, stored.Password, stored.Timeout, stored.RefreshRate, stored.AutoRefreshActive, stored.PageSize, stored.DateFormat });
            // Turning auto refresh on enables both ribbon controls and invalidates the ribbon so
            // it redraws.
            Assert.True(addin.Enabled("autorefresh") && addin.Enabled("autoOn"));
            Assert.True(addin.Invalidated > 0);

            using (new Dialogs(f => { ((CheckBox)Field(f, "refreshCheck")).Checked = false; Click(f, "okButton"); return true; }))
                addin.Click("preferences");
            Assert.False(addin.Enabled("autorefresh") || addin.Enabled("autoOn"));
        }

        [Fact]
        public void EachRangeCheckRefusesItsBadValue()
        {
            Addin addin = fixture.Load();
            string timeout = Resources.Server_Timeout + " " + Resources.Server_notRange_1_300;
            string refresh = Resources.Server_Refresh_interval + " " + Resources.Server_notRange_1_1440;
            // Triples of field, bad value and expected message. Each number lies one past its
            // range's top (300, 1440, 5000), and the address has a letter in its port.
            string[] cases = { "timeoutText", "301", timeout, "refreshText", "1441", refresh, "pageSizeText", "5001", Resources.Server_Pagesize_1_5000,
                "addressText", "localhost:91x2", Resources.Server_addressRequired };
            bool stayedOpen = true;
            Dialogs dialogs;
            using (dialogs = new Dialogs(f =>
            {
                // Message boxes are declined here, so only the Preferences form is handled by this
                // callback.
                if (Dialogs.MessageText(f) != null) return false;
                f.BeginInvoke((Action)(() =>
                {
                    for (int i = 0; i < cases.Length; i += 3)
                    {
                        // The three range fields get valid values first, so each OK is refused
                        // only because of the field under test.
                        Enter(f, "timeoutText", "30", "refreshText", "60", "pageSizeText", "500", cases[i], cases[i + 1]);
                        Click(f, "okButton");
                        // Stays true only if the form was still visible after every refused OK.
                        stayedOpen &= f.Visible;
                    }
                    Click(f, "cancelButton");
                }));
                return true;
            }))
                addin.Click("preferences");

            List<string> expected = new List<string>();
            for (int i = 2; i < cases.Length; i += 3) expected.Add(cases[i]);
            Assert.Equal(expected, dialogs.Messages);
            Assert.True(stayedOpen);
            Assert.Equal("60", new ServerConfig().RefreshRate);
        }

        [Fact]
        public void LoadDefaultsPutsTheChangedFormatsBack()
        {
            // Stores the fixture's settings with both formats changed, then builds a new Addin so
            // the form opens with the changed values.
            ServerConfig config = fixture.StoreSettings();
            config.DateFormat = "dd/mm/yyyy";
            config.DecimalFormat = "0.0";
            config.store();
            Addin addin = new Addin();
            using (new Dialogs(f =>
            {
                Assert.Equal("dd/mm/yyyy", Field(f, "dateText").Text);
                ((TabControl)Field(f, "tabControl")).SelectedTab = (TabPage)Field(f, "tabFormatters");
                // Load Defaults on the formatters tab, then OK stores the default formats.
                Click(f, "defaultsButton");
                Click(f, "okButton");
                return true;
            }))
                addin.Click("preferences");
            ServerConfig stored = new ServerConfig();
            Assert.Equal(new[] { "yyyy-mm-dd", "#,##0.00" }, new[] { stored.DateFormat, stored.DecimalFormat });
        }

        [Fact]
        public void TestConnectionAnswersForAGoodAndARefusedPassword()
        {
            Addin addin = fixture.Load("jdoe");
            Dialogs dialogs;
            using (dialogs = new Dialogs(f =>
            {
                if (Dialogs.MessageText(f) != null) return false;
                f.BeginInvoke((Action)(() =>
                {
                    Click(f, "testButton");
                    Enter(f, "passwordText", "wrong");
                    Click(f, "testButton");
                    Click(f, "cancelButton");
                }));
                return true;
            }))
                addin.Click("preferences");
            // One message box per Test press: first the connection succeeds, then the password is
            // refused.
            Assert.Equal(new[] { Resources.Server_ableConnect, Resources.Server_userpassword_notvalid }, dialogs.Messages);
        }

        [Fact]
        public void GetServerConfigShowsPreferencesUntilOkAndKeepsTheAddressInTheWorkbook()
        {
            // With an empty stored address no server is configured, so Refresh Instances first
            // shows Preferences.
            new ServerConfig { Address = "" }.store();
            Addin addin = new Addin();
            int shown = 0;
            Dialogs dialogs;
            // Cancelled twice: the third pass gives up.
            using (dialogs = new Dialogs(f =>
            {
                if (!(f is Server)) return false;
                shown++;
                // The form is expected to be flagged incomplete each time it appears for missing
                // settings.
                Assert.True(((Server)f).Incomplete);
                Click(f, "cancelButton");
                return true;
            }))
                addin.Click("doRefreshInstances");
            Assert.Equal(2, shown);
            Assert.Equal(new[] { Resources.Connect_failGetServerInfo }, dialogs.Messages);

            // Cancelled once, then completed: stored and written into the workbook.
            shown = 0;
            using (new Dialogs(f =>
            {
                if (!(f is Server)) return false;
                if (shown++ == 0) Click(f, "cancelButton");
                else
                {
                    Enter(f, "addressText", "localhost:" + fixture.Port, "userText", "admin", "passwordText", "admin");
                    Click(f, "okButton");
                }
                return true;
            }))
                addin.Click("doRefreshInstances");
            Assert.Equal(2, shown);
            Assert.Equal(fixture.Address, new ServerConfig().Address);
            // The address and the password flag are written as workbook document properties, and
            // the flag is stored as the text "True".
            DocumentProperties props = (DocumentProperties)addin.Workbook.CustomDocumentProperties;
            Assert.Equal(fixture.Address, props[Constants.SERVER_ADDRESS].Value);
            Assert.Equal("True", props[Constants.USING_PW].Value);
        }

        [Fact]
        public void GetServerConfigTakesAnAddressNeedingNoPasswordFromTheWorkbook()
        {
            Addin addin = fixture.Load();
            // The workbook names a server that needs no password. Refresh takes that address and
            // stores it without showing Preferences, and the handler throws if Preferences
            // appears.
            FormsUtil.putServerAddressProp(addin.Workbook, new ServerConfig { Address = "http://other:1", UsingPassword = false });
            new ServerConfig { Address = "" }.store();
            using (new Dialogs(f => { if (f is Server) throw new InvalidOperationException("Preferences shown"); return false; }))
                addin.Click("doRefreshInstances");
            Assert.Equal("http://other:1", new ServerConfig().Address);
        }

        [Fact]
        public void CertificatePromptAnswersYesOrNoAndIsNotAskedAgainOnceAccepted()
        {
            X509Certificate2 selfSigned = new X509Certificate2(Convert.FromBase64String(
                "MIIBhTCCASugAwIBAgIUZ3hz7M/4kDvTTc08YlMr93tmzFUwCgYIKoZIzj0EAwIwFzEVMBMGA1UEAwwMdGVzdC5pbnZhbGlkMCAXDTI2MTIxMzE4MjQ0NVoYDzIxMjYxMTE5MTgyNDQ1WjAXMRUwEwYDVQQDDAx0ZXN0LmludmFsaWQwWTATBgcqhkjOPQIBBggqhkjOPQMBBwNCAAS7pBedN2SKSxd+TzrAjNs1ujcXq2tVn57HbA/w25Feq5JMvc/zqTOFw7+p61cGyw3ssDjywdo22mvqS11h+SxSo1MwUTAdBgNVHQ4EFgQUWwabufMzqjK1UcoxLm3tpqkAJBgwHwYDVR0jBBgwFoAUWwabufMzqjK1UcoxLm3tpqkAJBgwDwYDVR0TAQH/BAUwAwEB/zAKBggqhkjOPQQDAgNIADBFAiEAnlbJi+8HNyyIx5cOULS31/RYIyVeZTT3ea9seGxlzkACIBq0cLBQFOmHENN0aWqFwn1YVRBq1KWdM5kaQlXQGlrT"));
            // Clearing the accepted certificate makes the first check prompt.
            Connect.certificate = null;
            // Answers are used in order, No and then Yes. A third prompt would index an empty list
            // and throw.
            List<string> answers = new List<string> { "noButton", "yesButton" };
            using (new Dialogs(f =>
            {
                Assert.Contains("CN=test.invalid", Field(f, "details").Text);
                Click(f, answers[0]);
                answers.RemoveAt(0);
                return true;
            }))
            {
                // With chain errors, No refuses and Yes accepts. The third call passes without a
                // prompt because the accepted certificate is kept.
                Assert.False(FormsUtil.ValidateCertificate(null, selfSigned, null, SslPolicyErrors.RemoteCertificateChainErrors));
                Assert.True(FormsUtil.ValidateCertificate(null, selfSigned, null, SslPolicyErrors.RemoteCertificateChainErrors));
                Assert.True(FormsUtil.ValidateCertificate(null, selfSigned, null, SslPolicyErrors.RemoteCertificateChainErrors));
            }
            // Both answers were used, so there were exactly two prompts.
            Assert.Empty(answers);
        }
    }
}
