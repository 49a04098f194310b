/*
 * Provides the add-in's HTTP request helpers and two small formatting helpers. Each request method
 * builds a GET or POST HttpWebRequest with a JSON content type, a timeout given as text in
 * seconds, and optional network credentials. It then returns the raw response stream for the
 * caller to read and close, or null after logging. On most failure paths it also shows an error
 * dialog. Every request method brackets its work with Logger start and end calls, and
 * convertVersionid reformats a compact timestamp into a readable one.
 */
using System;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Runtime.Serialization.Json;
using System.Security;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    public static class Util
    {
        public static readonly string COPYRIGHT = "Copyright Example Vendor 2008.";

      /**
       * Objects in the COM environment do not have a toString that can be called.
       * Instead they need to be serialized.
       */ 
      internal static string ToJsonString(this Object o)
      {
         MemoryStream stream = new MemoryStream();
         // The object's runtime type must be serializable by DataContractJsonSerializer, otherwise
         // WriteObject throws and the exception reaches the caller; a null receiver fails at
         // GetType, since extension methods can be invoked on null.
         DataContractJsonSerializer serializer = new DataContractJsonSerializer(o.GetType());
         serializer.WriteObject(stream, o);
         stream.Position = 0; // must be rewound to read from it
         // The serializer writes UTF-8, which is also what StreamReader reads by default, so the
         // text comes back intact.
         StreamReader reader = new StreamReader(stream);
         return reader.ReadToEnd();
      }

      /** 
      * testServerConnection
      * Differs from others - doesn't provide diagnostic information, because this is
      * a test for success.  We want to return Error checking of the response to the caller
      * of this method.
      */
      public static System.IO.Stream TestServerConnection(Uri uri, string username, string password, string timeout_string, out WebExceptionStatus webStatus, out HttpStatusCode httpStatus)
        {
            Logger.MethodStart();
            // Both out values start as success; httpStatus stays OK when a failure carries no HTTP
            // response, such as a timeout, so callers should check webStatus first.
            webStatus = WebExceptionStatus.Success;
            httpStatus = System.Net.HttpStatusCode.OK;
            HttpWebRequest request = WebRequest.Create(uri) as HttpWebRequest;
            request.Method = "GET";
            // The timeout text is in seconds, so "30" gives 30000 ms, while null or non-numeric
            // text is caught and leaves the 10000 ms default.
            int timeout = 10000;
            try { timeout = Int32.Parse(timeout_string) * 1000; }
            catch { Logger.Trace(" bad timeout value " + timeout_string); }
            request.Timeout = timeout;
            request.ContentType = "application/jsonrequest";
            // Credentials are attached only when a username is given, and the password is passed
            // through as is.
            if (username != null)
            {
                 Logger.Trace(" adding credentials");
                request.Credentials = new NetworkCredential(username, password);
            }
            WebResponse response = null;
            try {
                response = request.GetResponse();
                Stream responseFromServer = response.GetResponseStream();
                Logger.MethodEnd();
                // The caller owns the returned stream and must close it to release the connection.
                return responseFromServer;
            }
            catch (WebException wex)
            {
                Logger.Error(" Problem getting response from server " + wex.ToString() + "\nWebExceptionStatus: " + wex.Status);
                // Only a WebException fills the out values, and no dialog is shown for it, so the
                // caller decides how to report the failure.
                webStatus = wex.Status;
                if (wex.Response != null && wex.Response is HttpWebResponse) {
                    HttpWebResponse hresp = wex.Response as HttpWebResponse;
                    httpStatus = hresp.StatusCode;
                    // Only the status is read; closing the response releases its connection.
                    hresp.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(" Problem getting response from server " + ex.ToString());
                // Any other failure is shown to the user directly, and the out values keep their
                // success settings.
                Forms.Util.messageShow(global::com.ibm.wbimonitor.addin.excel.Properties.Resources.ERROR_getServerResponse.Replace("\\n", "\n") + "\n\n" + ex.Message, global::com.ibm.wbimonitor.addin.excel.Properties.Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Logger.MethodEndAbort();
            return null;
        }

        /// <summary>
        /// Unlike TestServerConnection, an HTTP error status does not yield null: the server's
        /// error body is returned as the stream, so callers must recognise error content
        /// themselves.
        /// </summary>
        public static Stream GetFromServer(Uri uri, string username, string password, string timeout_string)
        {
            Logger.MethodStart();
            HttpWebRequest request = WebRequest.Create(uri) as HttpWebRequest;
            request.Method = "GET";
            int timeout = 10000;
            try { timeout = Int32.Parse(timeout_string) * 1000; }
            catch { Logger.Trace(" bad timeout value " + timeout_string); }
            request.Timeout = timeout;
            request.ContentType = "application/jsonrequest";
            if (username != null)
            {
                Logger.Trace(" adding credentials");
                request.Credentials = new NetworkCredential(username, password);
            }
            WebResponse response = null;
            try { 
                response = request.GetResponse();
                Logger.Trace(" have the response ContentType=" + response.ContentType);
                Stream responseFromServer = response.GetResponseStream();
                Logger.MethodEnd();
                return responseFromServer;
            }
            catch (WebException wex)
            {
                Logger.Error(" Problem getting response from server\n" + wex.ToString() + "\nWebExceptionStatus: " + wex.Status);
                try {
                    // When the exception has no response, as on a timeout or name resolution
                    // failure, this line throws and the inner catch falls through to the error
                    // dialog.
                    Stream responseFromServer = wex.Response.GetResponseStream();
                    Logger.MethodEndAbort();
                    return responseFromServer;
                }
                catch (Exception ex)
                {
                    Logger.Error(" Problem getting response from server " + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(" Problem getting response from server " + ex.ToString());
            }
            // Reached only when no stream at all could be obtained, neither a normal nor an error
            // response.
            Forms.Util.messageShow(global::com.ibm.wbimonitor.addin.excel.Properties.Resources.ERROR_getServerResponse.Replace("\\n", "\n"), global::com.ibm.wbimonitor.addin.excel.Properties.Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            Logger.MethodEndAbort();
            return null;
        }

      public static Stream PostToServer(Uri uri, string username, string password, string parms, string methodOverride, string timeout_string)
      {
         Logger.MethodStart();
         Logger.Trace(" Post with Parms:" + parms);
         HttpWebRequest request = WebRequest.Create(uri) as HttpWebRequest;
         request.Method = "POST";
         int timeout = 10000;
         try
         {
            timeout = Int32.Parse(timeout_string) * 1000;
            request.Timeout = timeout;
         }
         catch { Logger.Trace(" bad timeout value " + timeout_string); }
         request.ContentType = "application/jsonrequest";
         if (username != null)
         {
            Logger.Trace(" adding credentials username: " + username);
            request.Credentials = new NetworkCredential(username, password);
         }
         // The override header is sent only when one is asked for, as a single "name:value" string
         // that Headers.Add splits at the colon.
         if (methodOverride != null)
         {
            Logger.Trace(" adding X-Method-Override:" + methodOverride);
            request.Headers.Add("X-Method-Override:" + methodOverride);
         }
         UTF8Encoding encoding = new UTF8Encoding();
         // ContentLength counts encoded bytes, not characters, so "é" is one character but two
         // bytes. A null parms throws here, outside any catch, and reaches the caller.
         byte[] byteArray = encoding.GetBytes(parms);
         request.ContentLength = byteArray.Length;
         WebResponse response = null;
         try
         {
            // ContentLength must be set before the request stream is opened, and the body must be
            // fully written and closed before GetResponse is called. An unreachable server fails
            // here, and is reported below like any other failed request.
            using (Stream dataStream = request.GetRequestStream())
               dataStream.Write(byteArray, 0, byteArray.Length);
            response = request.GetResponse();
            Stream responseFromServer = response.GetResponseStream();
            Logger.MethodEnd();
            return responseFromServer;
         }
         catch (WebException wex)
         {
            Logger.Error(" Problem getting response from server " + wex.ToString() + "\nWebExceptionStatus: " + wex.Status);
            try {
                // As in GetFromServer, an HTTP error body is handed back as the result, and a
                // missing response falls through to the dialog.
                Stream responseFromServer = wex.Response.GetResponseStream();
                Logger.MethodEndAbort();
                return responseFromServer;
            }
            catch (Exception ex)
            {
                Logger.Error(" Problem getting response from server " + ex.ToString());
            }
         }
         catch (Exception ex)
         {
            Logger.Error(" Problem getting response from server " + ex.ToString());
         }
         Forms.Util.messageShow(global::com.ibm.wbimonitor.addin.excel.Properties.Resources.ERROR_getServerResponse.Replace("\\n", "\n"), global::com.ibm.wbimonitor.addin.excel.Properties.Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
         Logger.MethodEnd();
         return null;
      }

      /**
       * Convert a versionid in YYYYMMddHHmmssZ to format YYYY/MM/dd HH:mm:ss
       * Returns the input unchanged if it cannot be parsed.
       */
      public static string convertVersionid(string versionid)
      {
          string convertedVersion = versionid;
          try {
              // Fixed positions are read: year from characters 0 to 3, then two characters each
              // for month, day, hour, minute and second, so anything after the fourteenth
              // character, such as the trailing Z, is ignored. A short or null string, a non-digit
              // field or an impossible value such as month 13 throws, and the catch below keeps
              // the original text.
              int year = Int32.Parse(versionid.Substring(0, 4));
              int month = Int32.Parse(versionid.Substring(4, 2));
              int day = Int32.Parse(versionid.Substring(6, 2));
              int hour = Int32.Parse(versionid.Substring(8, 2));
              int minute = Int32.Parse(versionid.Substring(10, 2));
              int second = Int32.Parse(versionid.Substring(12, 2));
              // The DateTime mainly validates the fields, and its Kind has no effect on the
              // formatted text, which holds no zone marker.
              DateTime dt = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
              convertedVersion = dt.ToString("yyyy/MM/dd HH:mm:ss");
          }
          catch { }
          return convertedVersion;
      }

   }
}
