using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Collections;
using Microsoft.Office.Core;
using System.ServiceModel;
using System.ServiceModel.Channels;
using com.ibm.wbimonitor.addin.excel.Properties;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Exceptions;

namespace com.ibm.wbimonitor.addin.excel.Forms {
    /// <summary>
    /// Static helpers shared by the add-in's forms: message boxes, button sizing, workbook
    /// custom-property storage, version text formatting and certificate checks.
    /// </summary>
    public static class Util {
        public static readonly string COPYRIGHT = "Copyright Fabrikam Ltd. 2008, 2009.";
        
        
        /// <summary>
        /// Wraps MessageBox so every dialog follows the right-to-left setting; callers should use
        /// this rather than MessageBox.Show directly.
        /// </summary>
        public static DialogResult messageShow(String message, String title, MessageBoxButtons buttons, MessageBoxIcon icon) {
            if (Connect.right2left) {
                return MessageBox.Show(message, title, buttons, icon, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
            } else {
                return MessageBox.Show(message, title, buttons, icon);
            }
        }

        public static void setButtonWidth(System.Windows.Forms.Button button) {
            // Width scales with text length, so localized labels grow the button; 80 pixels is the
            // floor, so a short caption like "OK" still gets a usable button.
            button.Width = button.Text.Length * Connect.char_size;
            if (button.Width < 80) button.Width = 80;
            button.Height = 25;
            Logger.Trace("button:" + button.Text + "  Width=" + button.Width + " Height=" + button.Height);
        }

        private static object missing = Type.Missing;

        /// <summary>
        /// Sets the server address config values from a custom property saved in the workbook.  If it is
        /// not set it remains as whatever is default in the serverConfig object.
        /// Both the server address and the password required flag must exist as properties
        /// for the call to have any effect.
        /// </summary>
        /// <param name="workbook">Workbook containing the config properties</param>
        /// <param name="serverConfig">Object to set the properties on</param>
        /// <returns>True if the properties were found, false if not</returns>
        public static bool getServerAddressProp(Workbook workbook, ServerConfig serverConfig) {
            Logger.MethodStart();
            bool foundProp = false;
            int found = 0;

            DocumentProperties docProperties = (Microsoft.Office.Core.DocumentProperties)workbook.CustomDocumentProperties;
            System.Collections.IEnumerator enumerator = docProperties.GetEnumerator();
            
            // Each matching property overwrites the config field, so if a name occurs twice the
            // last one enumerated wins, and the duplicate still counts toward the two needed.
            while (enumerator.MoveNext()) { // iterate through DocumentProperties
                DocumentProperty docProperty = (DocumentProperty)enumerator.Current;
                String name = docProperty.Name;
                Logger.Trace("looking at prop name=" + docProperty.Name + " value=" + docProperty.Value);
                if (name.Equals(Constants.SERVER_ADDRESS)) {
                    found++;
                    serverConfig.Address = (String)docProperty.Value;
                    // Returns true only after both properties have been seen; the fields are still
                    // assigned when only one is present, so false does not mean serverConfig was
                    // left untouched.
                    if (found == 2) foundProp = true;
                }
                if (name.Equals(Constants.USING_PW)) {
                    found++;
                    // Boolean.Parse throws FormatException unless the stored text is "True" or
                    // "False" (any case); putServerAddressProp writes bool.ToString(), which
                    // satisfies this.
                    serverConfig.UsingPassword = (Boolean.Parse((String)docProperty.Value));
                    if (found == 2) foundProp = true;
                }
            }  
            Logger.MethodEnd();
            return foundProp;
        }

        /// <summary>
        /// Saves the Server Address and whether or not a password is required
        /// to work with that server to the workbook as a document property.
        /// 
        /// It deletes any existing properties of that name and then adds new ones
        /// </summary>
        /// <param name="workbook">Workbook to store the properties on</param>
        /// <param name="serverConfig">Object containing the server properties</param>
        public static void putServerAddressProp(Workbook workbook, ServerConfig serverConfig) {
            DocumentProperties docProperties = (Microsoft.Office.Core.DocumentProperties)workbook.CustomDocumentProperties;
            // A copy is enumerated: deleting from the live collection would skip the next property.
            System.Collections.IEnumerator enumerator = docProperties.Cast<DocumentProperty>().ToList().GetEnumerator();
            while (enumerator.MoveNext()) { // iterate through DocumentProperties
                DocumentProperty docProperty = (DocumentProperty)enumerator.Current;
                String name = docProperty.Name;
                Logger.Trace("looking at prop name=" + docProperty.Name);
                if (name.Equals(Constants.SERVER_ADDRESS) ||
                    name.Equals(Constants.USING_PW)) {
                    // Old entries are deleted first because adding a custom property whose name
                    // already exists fails.
                    docProperty.Delete();
                }
            }
            // The flag is stored as text rather than a boolean property so that
            // getServerAddressProp can read both values back the same way, as strings.
            docProperties.Add(Constants.SERVER_ADDRESS, false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, serverConfig.Address, missing);
            docProperties.Add(Constants.USING_PW, false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, serverConfig.UsingPassword.ToString(), missing);

            Logger.Trace("wrote server address to workbook:" + serverConfig.Address + " password required:" + serverConfig.UsingPassword);
        }


        public static AlertViewConfig getAlertConfig(Workbook workbook) {
            AlertViewConfig alertViewConfig = null;
            string propBaseName = Constants.ALERT_PROPERTY;
            
            string json = getConfig(propBaseName, workbook);

            // An empty string means no pieces were found; the method then returns null, and
            // callers must handle that.
            if (json != null && json.Length > 0) {
                alertViewConfig = AlertUtil.CreateFromJson(json);
            }
            return alertViewConfig;
        }

        public static MonitorContextMetrics getInstanceFilters(MonitorContextMetrics filterContext, Workbook workbook) {
            MonitorContextMetrics savedContext = new MonitorContextMetrics();
            // Filters are keyed per model, version and monitoring context by simple concatenation,
            // so each combination keeps its own saved filter.
            string propBaseName = Constants.INSTANCE_FILTER + filterContext.modelid + filterContext.versionid +
            filterContext.mcid;
            
            string json = getConfig(propBaseName, workbook); 
            
            // When nothing is saved, an empty MonitorContextMetrics is returned rather than null.
            if (json != null && json.Length > 0) {
                savedContext = ModelUtil.CreateMonitorContextMetricsFromJson(json);
            }
            return savedContext;
        }

        /// <summary>
        /// Reassembles a value that putConfig split across properties named base_0, base_1, ... in
        /// index order.
        /// </summary>
        private static string getConfig(string propBaseName, Workbook workbook) {

            DocumentProperties docProperties = (Microsoft.Office.Core.DocumentProperties)workbook.CustomDocumentProperties;
            System.Collections.IEnumerator enumerator = docProperties.GetEnumerator();
            Hashtable pieces = new Hashtable();
            Logger.Trace("Looking for props with base of " + propBaseName);
            while (enumerator.MoveNext()) { // iterate through DocumentProperties
                DocumentProperty docProperty = (DocumentProperty)enumerator.Current;
                String name = docProperty.Name;
                Logger.Trace("JSON property string for name: " + name + "\n" + docProperty.Value.ToString());
                // Only the pieces of this base name (base_N) match, not those of another key
                // that begins with it.
                if (name.StartsWith(propBaseName) && name.LastIndexOf("_") == propBaseName.Length) {
                    Logger.Trace("match add to pieces list");
                    string propIx = name.Substring(name.LastIndexOf("_") + 1);
                    // Hashtable.Add throws on a duplicate index.
                    pieces.Add(Int32.Parse(propIx), (String)docProperty.Value);
                }
            }

            StringBuilder jsonStringBuilder = new StringBuilder();
            if(pieces.Count > 0) {
               
                // Pieces are read by index 0..Count-1; a missing index yields null from the
                // Hashtable, and Append(null) adds nothing, so a gap silently drops text and the
                // final piece is never read.
                for (int i = 0; i < pieces.Count; i++) {
                    jsonStringBuilder.Append(pieces[i]);
                }
            }
            return jsonStringBuilder.ToString();
        }

        public static void putAlertConfig(AlertViewConfig viewConfig, Workbook workbook) {
            string propBaseName = Constants.ALERT_PROPERTY;

            putConfig(viewConfig.ToString(), propBaseName, workbook);

        }

        public static void putInstanceFilter(MonitorContextMetrics filterContext, Workbook workbook) {
            string propBaseName = Constants.INSTANCE_FILTER + filterContext.modelid + filterContext.versionid +
            filterContext.mcid;
            Logger.Trace("Saving property:" + propBaseName + "     with values:" + filterContext.getPropString());
            putConfig(filterContext.getPropString(), propBaseName, workbook);

        }

        /// <summary>
        /// Stores data as one or more string properties of at most 250 characters each, named
        /// base_0, base_1, and so on.
        /// </summary>
        private static void putConfig(string data, string propBaseName, Workbook workbook) { 
            if (data == null || propBaseName == null) {
                Logger.Trace("data object or propBaseName is null...not saving");
                return;
            }
            DocumentProperties docProperties = (Microsoft.Office.Core.DocumentProperties)workbook.CustomDocumentProperties;
            // A copy is enumerated: deleting from the live collection would skip the next piece.
            System.Collections.IEnumerator enumerator = docProperties.Cast<DocumentProperty>().ToList().GetEnumerator();
            while (enumerator.MoveNext()) { // iterate through DocumentProperties
                DocumentProperty docProperty = (DocumentProperty)enumerator.Current;
                String name = docProperty.Name;
                // Every piece of the base name is removed first, so a shorter new value leaves no
                // stale trailing pieces behind.
                if (name.StartsWith(propBaseName) && name.LastIndexOf("_") == propBaseName.Length) {
                    Logger.Trace("removing property with JSON string :" + docProperty.Value.ToString());
                    docProperty.Delete();
                }
            }

            int cnt = 0;
            bool working = true; 
            String remaining = data;
            while (working) {
                String piece = null;
                // Example: 600 characters become pieces of 250, 250 and 100 named _0, _1 and _2.
                // Data that is exactly 250 long, or empty, still produces one piece.
                if (remaining.Length > 250) {
                    piece = remaining.Substring(0, 250);
                    remaining = remaining.Substring(250);
                } else {
                    working = false;
                    piece = remaining;
                }
                docProperties.Add(propBaseName + "_" + (cnt++), false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, piece, missing);
            }
        }
        /// <summary>
        /// Turns a 14-or-more-digit timestamp string into display text; shorter strings are
        /// returned unchanged.
        /// </summary>
        public static string versionFormat(string version) {
            if (version == null) return null;
            if (version.Equals(Constants.ALL_VERSIONS)) {
                return Resources.AllVersions;
            }
            if (version.Length < 14) {
                return version;
            }
            string viewFormat = Constants.VIEW_VERSION_FORMAT;

            // Split is yyyy MM dd HH mm ss; anything after position 14 is treated as milliseconds
            // and switches to the millisecond format.
            string[] pieces = new string[] { version.Substring(0, 4),
                    version.Substring(4, 2), version.Substring(6, 2),
                    version.Substring(8, 2), version.Substring(10, 2),
                    version.Substring(12, 2), null};
            if (version.Length > 14) {
                pieces[6] = version.Substring(14);
                viewFormat = Constants.VIEW_VERSION_FORMAT_MILLIS;
            }
            return String.Format(viewFormat, pieces);
        }

        /// <summary>
        /// Method used to attempt to validate the certificate. This checks to see if the certificate is good...
        /// and determines whether to continue or not, asking the user when needed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="newCertificate"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns></returns>
        internal static bool ValidateCertificate(object sender,
    X509Certificate newCertificate,
    X509Chain chain,
    SslPolicyErrors sslPolicyErrors) {
            bool notRejected = false;
            // Accepted outright only when the TLS stack reports no policy errors.
            if (sslPolicyErrors == SslPolicyErrors.None) {//Good case...certificate is good
                notRejected = true;
            }
            else { //it is not a good certificate.  Check to see if it is the same as the accepted cert
                X509Certificate2 cert = (X509Certificate2)newCertificate;
                // The lock serializes concurrent validation callbacks, so the user is asked at
                // most once at a time and the remembered certificate is not read while it is being
                // replaced.
                lock (Connect.certificateLock) {
                    //It isn't good but the user has already accepted this same certificate, ignore the other cert problems
                    if (Connect.certificate != null && sameCertificate(Connect.certificate, cert)) {
                        notRejected = true;
                    }
                    else { // Certificate not seen or doesn't match, ask user to validate
                        CertificateValidation cv = new CertificateValidation(newCertificate);
                        if (cv.ShowDialog() == DialogResult.Yes) {
                            notRejected = true;
                            // Only the most recently accepted certificate is kept; accepting a
                            // different one replaces it.
                            Connect.certificate = new X509Certificate2(newCertificate);                                
                        }
                    }
                }
            }
            return notRejected;
        }

        /// <summary>
        /// Byte-by-byte comparison of the DER data; a null on either side or a length mismatch
        /// counts as different.
        /// </summary>
        private static bool sameCertificate(X509Certificate first, X509Certificate second) {
            byte[] a = first.GetRawCertData();
            byte[] b = second.GetRawCertData();
            if (a == null || b == null || a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++) {
                if (a[i] != b[i]) return false;
            }
            return true;
        }
    }
}
