/*
 * Wraps the monitor server's REST resources for alert subscriptions, alerts, alert details and
 * users, plus helpers that turn JSON into view configuration and alert lists. Each request method
 * builds its URL from serverConfig's Address, a resource constant, Connect.locale and, when set,
 * the user id. It then reads the whole reply into a string, checks its prefix for a server error,
 * and deserializes the same text from a UTF-8 MemoryStream. Read methods show a message box and
 * return null (or an empty Alert) on failure. Write methods throw so the caller can tell failure
 * apart. getAlertsFromServer stores its result in the alerts field, which getAlerts later reads.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
using com.ibm.wbimonitor.addin.excel.Forms;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    /// <summary>
    /// Execute methods receive data from the server via RESTfull APIs.
    /// </summary>
    public class AlertAccess
    {
        public static readonly string COPYRIGHT = "Copyright IBM Corporation 2008, 2010.";
        /// <summary>
        /// Address, Username, Password and Timeout are read again on every request, so changes to
        /// this shared config take effect on the next call without rebuilding the object.
        /// </summary>
        public ServerConfig serverConfig;
        /// <summary>
        /// Filled only by getAlertsFromServer; it stays null until that call succeeds.
        /// </summary>
        private Alerts alerts;
        private Object missing = System.Type.Missing;
        /// <summary>
        /// Turns response text back into bytes so DataContractJsonSerializer, which reads streams,
        /// can parse a reply that has already been read into a string.
        /// </summary>
        private UTF8Encoding encoding = new UTF8Encoding();

        /// <summary>
        /// Only stores the config; no network traffic happens until a request method is called.
        /// </summary>
        public AlertAccess(ServerConfig serverConfig)
        {
            this.serverConfig = serverConfig;
        }

        public void close()
        {

        }

        /// <summary>
        /// Get alert subscriptions from the server.
        /// </summary>
        /// <returns>Array of alert subscriptions</returns>
        public AlertSubscriptions getAlertsSubscriptionsFromServer()
        {
            // Each exit path pairs this with MethodEnd or MethodEndAbort, so any new return or
            // throw added here needs the matching end call.
            Logger.MethodStart();
            // call the server REST with user and password in url
            string query = serverConfig.Address + Constants.REST_SUBSCRIPTIONS + "?page=-1&locale=" + Connect.locale;
            // With locale "en" and Username "u1" the query part becomes
            // "?page=-1&locale=en&userid=u1"; with a null Username the userid parameter is left
            // off entirely.
            if (serverConfig.Username != null) query += "&userid=" + serverConfig.Username;
            // The Uri constructor throws UriFormatException if Address is not an absolute URI, so
            // a badly configured address surfaces here as an exception rather than a null result.
            Uri uri = new Uri(query);
            Logger.Trace("Server Address:" + uri);
            Stream responseStream = Util.GetFromServer(uri, serverConfig.Username,
                    serverConfig.Password, serverConfig.Timeout);
            // A null stream means no response was obtained; the method returns null without
            // showing its own dialog, so callers must treat null as failure.
            if (responseStream == null)
            {
                Logger.MethodEndAbort();
                return null;
            }
            StreamReader readStream = new StreamReader(responseStream);
            string responseContent = readStream.ReadToEnd();
            // The full text is kept so its prefix can be inspected before parsing; the
            // MemoryStream starts at position 0 and is read by exactly one of the two serializers
            // below.
            MemoryStream newStream = new MemoryStream(encoding.GetBytes(responseContent));
            // Only a body whose very first characters are {"Error counts as a server error:
            // "{\"Error\":..." gives index 0, while the same text after a leading space gives 1
            // and goes on to the normal deserializer.
            if (responseContent != null && responseContent.IndexOf("{\"Error") == 0)
            {
                Logger.Trace(" Response ==>" + responseContent + "<==");
                DataContractJsonSerializer serializerError = new DataContractJsonSerializer(typeof(Error));
                Error errorMessage = serializerError.ReadObject(newStream) as Error;
                Logger.Error("Problem getting Alerts subscriptions from server.\nServer Message: " + errorMessage.error);
                // The resource format receives the server address, the server's error text and its
                // status code; literal backslash-n sequences in the resource text become real line
                // breaks.
                string message = String.Format(Properties.Resources.Access_getDataProblem, serverConfig.Address,
                        errorMessage.error, errorMessage.statusCode).Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return null;
            }

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(
                    typeof(AlertSubscriptions));
            // The as cast yields null instead of throwing if the serializer produces another type,
            // so the returned value can be null even on a normal reply.
            AlertSubscriptions alertSubscriptions = serializer.ReadObject(newStream) as AlertSubscriptions;
            responseStream.Close();
            // The object is serialized back to JSON only when tracing is on, so normal runs skip
            // that cost.
            if (Logger.isTrace()) Logger.Trace(Util.ToJsonString(alertSubscriptions));
            Logger.MethodEnd();
            return alertSubscriptions;
        }

        /// <summary>
        /// Process the update alert subscriptions request.
        /// </summary>
        public void updateAlertSubscriptions(AlertSubscriptionsUpdate updates)
        {
            Logger.MethodStart();
            // call the server REST with user and password in url
            string query = serverConfig.Address + Constants.REST_SUBSCRIPTIONS + "?locale=" + Connect.locale;
            if (serverConfig.Username != null) query += "&userid=" + serverConfig.Username;
            Uri uri = new Uri(query);
            Logger.Trace("Server Address:" + uri);
            Stream responseStream = Util.PostToServer(uri, serverConfig.Username, serverConfig.Password,
                Util.ToJsonString(updates.alertSubscriptions), Constants.PUT_METHOD, serverConfig.Timeout);
            // A missing response or an error reply is thrown, so the caller does not report success.
            if (responseStream == null)
            {
                Logger.MethodEndAbort();
                throw new Exception("Unable to update the alert subscriptions");
            }
            // The body is read completely before the stream is closed, so the error check below
            // works on the saved string.
            string responseContent = new StreamReader(responseStream).ReadToEnd();
            responseStream.Close();
            if (responseContent.IndexOf("{\"Error") == 0)
            {
                // Unlike the read methods, no message box is shown here; the server's error text
                // travels to the caller as the exception message.
                Error errorMessage = new DataContractJsonSerializer(typeof(Error)).ReadObject(
                    new MemoryStream(encoding.GetBytes(responseContent))) as Error;
                Logger.MethodEndAbort();
                throw new Exception(errorMessage.error);
            }
            Logger.MethodEnd();
        }

        /// <summary>
        /// Get the Alerts array.
        /// </summary>
        public List<Alert> getAlerts()
        {
            // Returns the list cached by the last successful getAlertsFromServer call, so that
            // call must come first.
            return alerts.getAlerts();
        }

        /// <summary>
        /// Process the retrieve alerts request.
        /// </summary>
        public Alerts getAlertsFromServer() 
        {
            Logger.MethodStart();
            // call the server REST with user and password in url
            string query = serverConfig.Address + Constants.REST_ALERTS + "?page=-1&locale=" + Connect.locale;
            if (serverConfig.Username != null) query += "&userid=" + serverConfig.Username;
            Uri uri = new Uri(query);
            Logger.Trace("Server Address:" + uri);
            Stream responseStream = Util.GetFromServer(uri, serverConfig.Username,
                    serverConfig.Password, serverConfig.Timeout);
            // Returns null rather than throwing, so getAlerts cannot be relied on after a failed
            // fetch.
            if (responseStream == null)
            {
                Logger.MethodEndAbort();
                return null;
            }
            StreamReader readStream = new StreamReader(responseStream);
            string responseContent = readStream.ReadToEnd();
            MemoryStream newStream = new MemoryStream(encoding.GetBytes(responseContent));
            if (responseContent != null && responseContent.IndexOf("{\"Error") == 0)
            {
                Logger.Trace(" Response ==>" + responseContent + "<==");
                DataContractJsonSerializer serializerError = new DataContractJsonSerializer(typeof(Error));
                Error errorMessage = serializerError.ReadObject(newStream) as Error;
                Logger.Error("Problem getting Alerts from server.\nServer Message: " + errorMessage.error);
                string message = String.Format(Properties.Resources.Access_getDataProblem, serverConfig.Address,
                        errorMessage.error, errorMessage.statusCode).Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return null;
            }
            // Runs only after the error-prefix check fails; if the text contains an HTML doctype
            // anywhere, the address answered with a web page instead of this REST service, and a
            // fixed "200" is shown as the status because the HTTP request itself succeeded.
            if (responseContent != null && responseContent.IndexOf("<!DOCTYPE html") > -1)//issue72970
            {
                Logger.Error("Problem getting Model Versions from server.\nServer Message: " + "not wbimonitor site");
                string message = String.Format(Properties.Resources.Access_getDataProblem, serverConfig.Address,
                        Properties.Resources.AlertsView_unableGetDataServer, "200").Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return null;
            }
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(
                    typeof(Alerts));
            // Deserialized from the same UTF-8 copy that both checks above inspected.
            Alerts jsonResult = serializer.ReadObject(newStream) as Alerts;
            // Stored before cleanup so later getAlerts calls see this result.
            this.alerts = jsonResult;
            responseStream.Close();

            //issue 41267
            foreach (Alert alert in this.alerts.dashboardAlerts) {
                // Carriage returns and line feeds are removed from each subject, so "Disk\r\nfull"
                // becomes "Diskfull" and each subject stays on a single line.
                alert.subject = alert.subject.Replace("\n", "");
                alert.subject = alert.subject.Replace("\r", "");
            }

            if (Logger.isTrace()) Logger.Trace(Util.ToJsonString(jsonResult));
            Logger.MethodEnd();
            // Returns the field just assigned, which is the same object as jsonResult.
            return alerts;
        }

        /// <summary>
        /// Process the retrieve alert details request.
        /// </summary>
        public Alert getAlertDetails(string id)
        {
            // The id is placed as a path segment after the alerts resource, for example Address +
            // alerts constant + "/42?locale=en", and is inserted exactly as given.
            Logger.MethodStart();
            // call the server REST with user and password in url
            string query = serverConfig.Address + Constants.REST_ALERTS + "/" + id 
                + "?locale=" + Connect.locale;
            if (serverConfig.Username != null) query += "&userid=" + serverConfig.Username;
            Uri uri = new Uri(query);
            Logger.Trace("Server Address:" + uri);
            Stream responseStream = Util.GetFromServer(uri, serverConfig.Username,
                    serverConfig.Password, serverConfig.Timeout);
            // Failure returns a new empty Alert instead of null, so callers always get an object
            // but must detect emptiness themselves.
            if (responseStream == null)
            {
                Logger.MethodEndAbort();
                return new Alert();
            }
            StreamReader readStream = new StreamReader(responseStream);
            string responseContent = readStream.ReadToEnd();
            MemoryStream newStream = new MemoryStream(encoding.GetBytes(responseContent));
            if (responseContent != null && responseContent.IndexOf("{\"Error") == 0)
            {
                Logger.Trace(" Response ==>" + responseContent + "<==");
                DataContractJsonSerializer serializerError = new DataContractJsonSerializer(typeof(Error));
                Error errorMessage = serializerError.ReadObject(newStream) as Error;
                Logger.Error("Problem getting Alert details from server.\nServer Message: " + errorMessage.error);
                string message = String.Format(Properties.Resources.Access_getDataProblem, serverConfig.Address,
                        errorMessage.error, errorMessage.statusCode).Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return new Alert();
            }

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(
                    typeof(Alert));
            Alert jsonResult = serializer.ReadObject(newStream) as Alert;
            responseStream.Close();
            if (Logger.isTrace()) Logger.Trace(Util.ToJsonString(jsonResult));
            Logger.MethodEnd();
            return jsonResult;
        }

        /// <summary>
        /// Process a request to retrieve users.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public Users getUsers(string filter)
        {
            // Looks up users matching filter; Uri.EscapeDataString turns "a b&c" into "a%20b%26c"
            // so the filter cannot break the query string, and it throws ArgumentNullException if
            // filter is null.
            Logger.MethodStart();
            // call the server REST with user and password in url
            string query = serverConfig.Address + Constants.REST_USERS + "/?filter=" + Uri.EscapeDataString(filter) + "&locale="
                + Connect.locale;
            if (serverConfig.Username != null) query += "&userid=" + serverConfig.Username;
            Uri uri = new Uri(query);
            Logger.Trace("Server Address:" + uri);
            Stream responseStream = Util.GetFromServer(uri, serverConfig.Username,
                    serverConfig.Password, serverConfig.Timeout);
            // As with the other reads, a missing response gives null with no dialog.
            if (responseStream == null)
            {
                Logger.MethodEndAbort();
                return null;
            }
            StreamReader readStream = new StreamReader(responseStream);
            string responseContent = readStream.ReadToEnd();
            MemoryStream newStream = new MemoryStream(encoding.GetBytes(responseContent));
            if (responseContent != null && responseContent.IndexOf("{\"Error") == 0)
            {
                Logger.Trace(" Response ==>" + responseContent + "<==");
                DataContractJsonSerializer serializerError = new DataContractJsonSerializer(typeof(Error));
                Error errorMessage = serializerError.ReadObject(newStream) as Error;
                Logger.Error("Problem getting Users from server.\nServer Message: " + errorMessage.error);
                string message = String.Format(Properties.Resources.Access_getDataProblem, serverConfig.Address,
                        errorMessage.error, errorMessage.statusCode).Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return null;
            }

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(
                    typeof(Users));
            Users jsonResult = serializer.ReadObject(newStream) as Users;
            responseStream.Close();
            if (Logger.isTrace()) Logger.Trace(Util.ToJsonString(jsonResult));
            Logger.MethodEnd();
            return jsonResult;
        }

        //issue 45292
        /// <summary>
        /// Remove the alert request.
        /// </summary>
        public void removeAlert(UpdateAlert updateAlert)
        {
            Logger.MethodStart();
            // Wraps the single alert in a one-element list and reuses updateAlerts with
            // DELETE_METHOD as the override, so deletion shares the same URL, body format and
            // error handling.
            List<UpdateAlert> alertList = new List<UpdateAlert>();
            alertList.Add(updateAlert);
            updateAlerts(alertList, Constants.DELETE_METHOD);
            Logger.MethodEnd();
        }

        /// <summary>
        /// Update a single alert on the server.
        /// </summary>
        public void updateAlert(UpdateAlert updateAlert)
        {
            Logger.MethodStart();
            List<UpdateAlert> alertList = new List<UpdateAlert>();
            alertList.Add(updateAlert);
            // Same single-element wrapping as removeAlert, but with PUT_METHOD.
            updateAlerts(alertList, Constants.PUT_METHOD);
            Logger.MethodEnd();
        }

        /// <summary>
        /// Update a list of alerts on the server.
        /// </summary>
        public void updateAlerts(List<UpdateAlert> updateAlerts, string methodOverride)
        {
            // Sends the whole list as one JSON array in a single request; methodOverride is handed
            // to PostToServer unchanged and selects update or delete.
            Logger.MethodStart();
            string query = serverConfig.Address + Constants.REST_ALERTS + "?locale=" + Connect.locale;
            if (serverConfig.Username != null) query += "&userid=" + serverConfig.Username;
            Uri uri = new Uri(query);
            Logger.Trace("Server Address:" + uri);
            Stream responseStream = Util.PostToServer(uri, serverConfig.Username, serverConfig.Password,
                Util.ToJsonString(updateAlerts), methodOverride, serverConfig.Timeout);
            // A missing response ends the method quietly with no exception and no dialog, unlike
            // an error reply below, which does both.
            if (responseStream == null) {
                Logger.MethodEndAbort();
                return;
            }
            StreamReader readStream = new StreamReader(responseStream);
            string responseContent = readStream.ReadToEnd();
            MemoryStream newStream = new MemoryStream(encoding.GetBytes(responseContent));
            // No null check on the content is needed because ReadToEnd returns at least an empty
            // string, which gives -1 here.
            if (responseContent.IndexOf("{\"Error") == 0)
            {
                DataContractJsonSerializer serializerError = new DataContractJsonSerializer(typeof(Error));
                Error errorMessage = serializerError.ReadObject(newStream) as Error;
                Logger.Error("Problem updating the alert -- " + errorMessage.error);
                Forms.Util.messageShow(String.Format(Properties.Resources.Access_updateDataProblem,
                        serverConfig.Address,
                        errorMessage.error, errorMessage.statusCode).Replace("\\n", "\n"),
                        Properties.Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                // The dialog has already been shown, so the exception only tells the caller the
                // change was not applied; the message is the server's text.
                throw new Exception(errorMessage.error);
            }
            Logger.Trace(" Forward response:" + responseContent);
            responseStream.Close();
            readStream.Close();
            Logger.MethodEnd();
        }

        /// <summary>
        /// Process the forward request.
        /// </summary>
        public void forwardAlerts(Forward forwardAlert)
        {
            // Posts a Forward object to the same alerts URL used by updateAlerts, but passes null
            // as the method override.
            Logger.MethodStart();
            string query = serverConfig.Address + Constants.REST_ALERTS + "?locale=" + Connect.locale;
            if (serverConfig.Username != null) query += "&userid=" + serverConfig.Username;
            Uri uri = new Uri(query);
            Logger.Trace("Server Address:" + uri);
            Stream responseStream = Util.PostToServer(uri, serverConfig.Username, serverConfig.Password,
                Util.ToJsonString(forwardAlert), null, serverConfig.Timeout);
            // A missing response throws here, while updateAlerts returns quietly in the same
            // situation.
            if (responseStream == null)
            {
                Logger.MethodEndAbort();
                throw new System.Exception("Unable to forward the alert");
            }
            StreamReader readStream = new StreamReader(responseStream);
            string responseContent = readStream.ReadToEnd();
            MemoryStream newStream = new MemoryStream(encoding.GetBytes(responseContent));
            // An error reply shows the same update-problem dialog as updateAlerts and then throws
            // with the server's text.
            if (responseContent.IndexOf("{\"Error") == 0)
            {
                DataContractJsonSerializer serializerError = new DataContractJsonSerializer(typeof(Error));
                Error errorMessage = serializerError.ReadObject(newStream) as Error;
                Logger.Error("Problem forwarding the alert -- " + errorMessage.error);
                Forms.Util.messageShow(String.Format(Properties.Resources.Access_updateDataProblem,
                        serverConfig.Address,
                        errorMessage.error, errorMessage.statusCode).Replace("\\n", "\n"),
                        Properties.Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.MethodEndAbort();
                responseStream.Close();
                throw new Exception(errorMessage.error);
            }
            Logger.Trace(" Forward response:" + responseContent);
            responseStream.Close();
            readStream.Close();
            Logger.MethodEnd();
        }
    }
    
    /// <summary>
    /// Builds AlertViewConfig and Alerts objects from JSON text or streams, without any server
    /// call; each string overload converts to a stream and delegates to its stream overload.
    /// </summary>
    public static class AlertUtil
    {

        internal static AlertViewConfig CreateFromJson(string s)
        {
            MemoryStream ms = new MemoryStream();
            // UTF-8, the encoding the serializer reads, so accented names survive this overload.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(s);
            ms.Write(data, 0, data.Length);
            ms.Position = 0;
            return CreateFromJson(ms);
        }
        /// <summary>
        /// Resets Position to 0 before reading, so the caller's stream position does not matter,
        /// but the stream must be seekable or setting Position throws NotSupportedException.
        /// </summary>
        internal static AlertViewConfig CreateFromJson(Stream s)
        {
            s.Position = 0;
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(AlertViewConfig));
            return (AlertViewConfig)ser.ReadObject(s);
        }
        internal static Alerts CreateAlertsFromJson(string s)
        {
            MemoryStream ms = new MemoryStream();
            // Same UTF-8 conversion as CreateFromJson.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(s);
            ms.Write(data, 0, data.Length);
            ms.Position = 0;
            return CreateAlertsFromJson(ms);
        }
        /// <summary>
        /// Same reset-and-deserialize steps as the AlertViewConfig stream overload, with Alerts as
        /// the root type; the hard cast fails if the serializer returns another type.
        /// </summary>
        internal static Alerts CreateAlertsFromJson(Stream s)
        {
            s.Position = 0;
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(Alerts));
            return (Alerts)ser.ReadObject(s);
        }
    }
}
