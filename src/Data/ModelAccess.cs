/*
 * Fetches monitoring data from a REST server and turns its JSON replies into model objects.
 * testServer probes the models URL and may rewrite the configured address to https;
 * getModelsFromServer then calls getModelVersionsFromServer, which caches the model list in the
 * models field, and calls getMonitorContextsFromServer for each version to fill its monitor
 * contexts in place. The metrics and instance calls build either an all-versions URL or a
 * single-version URL. Each request method reads the whole reply as text, treats a body that begins
 * with {"Error as a server error shown in a message box, and otherwise deserializes the expected
 * type. On failure they return null, an empty list or nothing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using System.Runtime.Serialization.Json;
using System.ServiceModel.Web;
using com.ibm.wbimonitor.addin.excel.Properties;
using com.ibm.wbimonitor.addin.excel.Forms;

namespace com.ibm.wbimonitor.addin.excel.Data
{
	/// <summary>
	/// Access methods for the REST protocol calling the Business Monitor Server
	/// </summary>
	public class ModelAccess
	{
		public static readonly String COPYRIGHT = "Copyright Example Software 2008, 2009.";

        // the server configuration is initialized in the constructor.
        public ServerConfig serverConfig;

        /// <summary>
        /// Cache of the last model list, filled only by a successful getModelVersionsFromServer and
        /// read by getModelsFromServer and getModels; it stays null until then.
        /// </summary>
        private List<Model> models;
        /// <summary>
        /// Backing field for the MetricList property; the getInstances methods build their own
        /// filter per call instead of reading it.
        /// </summary>
        private InstanceFilter instanceFilter;
        public InstanceFilter MetricList
        {
            get { return this.instanceFilter; }
            set { this.instanceFilter = value; }
        }

        // constant definitions for setting request arguments:
        private Object missing = System.Type.Missing;
        /// <summary>
        /// Used to turn each response string back into UTF-8 bytes, so the
        /// DataContractJsonSerializer can read it from a MemoryStream after the text has been
        /// inspected.
        /// </summary>
        private UTF8Encoding encoding = new UTF8Encoding();
        private Object missingArg = System.Reflection.Missing.Value;

        /// <summary>
        /// Create some global variables for access
        /// </summary>
        /// <param name="serverConfig">required to setup the Server configuration</param>
		public ModelAccess(ServerConfig serverConfig)
		{
            // Every URL and credential used by the request methods comes from this object;
            // testServer may rewrite its Address to an https form.
            this.serverConfig = serverConfig;

        } // public ModelAccess(ServerConfig serverConfig)

        /// <summary>
        /// Close the workbooks used to hold the data.
        /// </summary>
        public void close()
        {
        }

        /// <summary>
        /// Get the models from the Monitor Server
        /// </summary>
        /// <returns></returns>
        public List<Model> getModelsFromServer(bool crossAllVersions)
        {
            Logger.MethodStart();

            // Cleared first, so a failed fetch, which returns an empty list without touching this
            // field, leaves it null and this method returns null.
            models = null;

            // The returned list is ignored; the rest of the method relies on the side effect of
            // this call setting this.models.
            getModelVersionsFromServer( );

            Logger.Trace("ModelAccess: back from getting the models");

            if (models != null)
            {
                Version version;
                foreach (Model model in models)
                {
                    // With crossAllVersions, the whole version list of a model is replaced by one
                    // ALL_VERSIONS entry that keeps the first version's modelName. For example,
                    // versions 1 and 2 become a single entry, so the inner loop makes one
                    // all-versions request instead of two.
                    if (crossAllVersions)
                    {
                        version = model.Versions[0];
                        model.Versions.Clear();
                        model.Versions.Add(new Version(Constants.ALL_VERSIONS,
                                version.modelName));
                    }

                    Logger.Trace("ModelAccess: looking at Model " + model.ModelID);
                    foreach (Version modelVersion in model.Versions)
                    {
                        version = modelVersion;
                        Logger.Trace("ModelAccess: looking at Model " + version.modelName);

                        // Fills version.monitorContexts in place. If one request fails, the error
                        // is shown and the loop goes on with the next version, so some versions
                        // may be left without contexts.
                        getMonitorContextsFromServer(model.ModelID, version);
                    }
                }
            }

            Logger.MethodEnd();
            return models;
        } // public List<Model> getModelsFromServer(bool crossAllVersions)

        /// <summary>
        /// checks to to see if the server is accessable
        /// </summary>
        /// <returns> boolean indicating if it is reacable</returns>
        public bool testServer()
        {
            Logger.MethodStart();
            Uri uri = new Uri(this.serverConfig.Address + Constants.REST_MODELS);
            Logger.Trace("Server Address:" + uri);
            // Placeholder values only; TestServerConnection overwrites both through its out
            // parameters.
            WebExceptionStatus retWebStatus = WebExceptionStatus.Success;
            HttpStatusCode retHttpStatus = HttpStatusCode.OK;

            Stream responseStream = Util.TestServerConnection(uri, this.serverConfig.Username, this.serverConfig.Password,
                    this.serverConfig.Timeout, out retWebStatus, out retHttpStatus);
            // if we got into the catch, display message to user
            if (responseStream == null)
            {
                // if protocol cannot be determined, TestServerConnection will return null and
                // retWebStatus will be WebExceptionStatus.ServerProtocolViolation.
                // try again with a modified address
                if (retWebStatus == WebExceptionStatus.ServerProtocolViolation)
                {
                    // The retry applies only when the address the user typed has no scheme. A
                    // scheme the user gave explicitly is not replaced, and the error is reported
                    // instead.
                    String nonUriAddress = this.serverConfig.NonUriAddress;

                    if (nonUriAddress != null && nonUriAddress.Length > 0 &&
                        (!nonUriAddress.StartsWith("http://")) &&
                        (!nonUriAddress.StartsWith("https://")))
                    {
                        // Reset before the second attempt so the status from the failed first
                        // attempt cannot leak into the result.
                        retWebStatus = WebExceptionStatus.Success;
                        retHttpStatus = HttpStatusCode.OK;
                        responseStream = Util.TestServerConnection(new Uri("https://" + nonUriAddress
                                                    + Constants.REST_MODELS), this.serverConfig.Username,
                                this.serverConfig.Password, this.serverConfig.Timeout,
                                out retWebStatus, out retHttpStatus);
                        // if the stream is still null, then display message to user and return
                        if (responseStream == null)
                        {
                            ShowErrorToUser(retWebStatus, retHttpStatus);
                            Logger.MethodEndAbort();
                            return false;
                        }
                        else if (retWebStatus == WebExceptionStatus.Success)
                        {
                            // Storing the https form here means every later request in this class
                            // goes straight to the address that worked.
                            this.serverConfig.Address = "https://" + nonUriAddress;
                        }
                    }
                    else
                    {
                        // Reached when there is no usable scheme-less address to retry with, so
                        // the original protocol error is shown.
                        ShowErrorToUser(retWebStatus, retHttpStatus);
                        Logger.MethodEndAbort();
                        return false;
                    }
                }
                else
                {
                    // Any failure other than a protocol violation is reported at once, without a
                    // retry.
                    ShowErrorToUser(retWebStatus, retHttpStatus);
                    Logger.MethodEndAbort();
                    return false;
                }
            }


            // A non-null stream here comes either from the first attempt or from the https retry;
            // the body is read fully before it is checked.
            StreamReader sr = new StreamReader(responseStream);
            String response = sr.ReadToEnd();
            MemoryStream mem = new MemoryStream(encoding.GetBytes(response));

            // The check needs the body to start exactly with {"Error; a reply with leading
            // whitespace would fall through to the model-list parse.
            if (response != null && response.IndexOf("{\"Error") == 0)
            {
                Logger.Trace(" Response ==>" + response + "<==");
                DataContractJsonSerializer serializerError =
                        new DataContractJsonSerializer(typeof(Error));
                Error error = serializerError.ReadObject(mem) as Error;
                Logger.Error("Problem getting test data.\nServer Message: " + error.error);
                // The resource text holds literal backslash-n pairs; Replace turns them into real
                // line breaks for the message box.
                String message = String.Format(Properties.Resources.Access_getDataProblem,
                                this.serverConfig.Address, error.error, error.statusCode).Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return false;
            }
            else
            {
                try
                {
                    DataContractJsonSerializer serializer =
                        new DataContractJsonSerializer(typeof(List<Model>));
                    // The parsed result is discarded. The call only proves that the reply is a
                    // model list, and any parse exception is taken to mean that the address is not
                    // the expected kind of server.
                    serializer.ReadObject(mem);
                }
                catch (Exception)
                {
                    Logger.Error("Problem getting Model Versions from server.\nServer Message: not wbimonitor site");
                    String message = String.Format(Properties.Resources.Access_getDataProblem,
                                this.serverConfig.Address, Properties.Resources.AlertsView_unableGetDataServer, "200").Replace("\\n", "\n");
                    Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    responseStream.Close();
                    Logger.MethodEndAbort();
                    return false;
                }
                
                // Closed on each exit that has a stream, including both error branches above.
                responseStream.Close();
                Logger.MethodEnd();
                return true;
            }
        } // public bool testServer()


        /// <summary>
        /// Turns a failed connection's web and HTTP status into a logged line and one message box.
        /// Timeouts, certificate, protocol, name and login problems get specific warnings;
        /// everything else gets a generic error that names the server address.
        /// </summary>
        private void ShowErrorToUser(WebExceptionStatus webStatus, HttpStatusCode httpStatus)
        {
            String messageText = "";

            switch (webStatus)
            {
                case WebExceptionStatus.Timeout:
                    Logger.Trace("The connection timed out. Timeout value: " + this.serverConfig.Timeout);
                    Forms.Util.messageShow(Properties.Resources.Server_connect_timeout,
                            Properties.Resources.MessageBox_WARNING,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case WebExceptionStatus.TrustFailure:
                    Logger.Trace("The server certificate could not be validated. Server address: "
                            + this.serverConfig.Address);
                    messageText = Properties.Resources.Server_connect_cert_invalid;
                    Forms.Util.messageShow(String.Format(messageText, this.serverConfig.Address),
                            Properties.Resources.MessageBox_WARNING,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case WebExceptionStatus.ServerProtocolViolation:
                    Logger.Trace("Server Protocol Violation. Server address: " + this.serverConfig.Address);
                    if (this.serverConfig.NonUriAddress != null && this.serverConfig.NonUriAddress.IndexOf("//") > 2)
                    {
                        String protocol = this.serverConfig.NonUriAddress.Substring(0, this.serverConfig.NonUriAddress.IndexOf("//") - 1);
                        messageText = Properties.Resources.Server_connect_protocol;
                        Forms.Util.messageShow(String.Format(messageText, protocol),
                                Properties.Resources.MessageBox_WARNING,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        Forms.Util.messageShow(Properties.Resources.Server_connect_protocol_0,
                                Properties.Resources.MessageBox_WARNING,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;
                case WebExceptionStatus.NameResolutionFailure:
                    Logger.Trace("Server could not be found. Server address: " + this.serverConfig.Address);
                    Forms.Util.messageShow(Properties.Resources.Server_not_known,
                            Properties.Resources.MessageBox_WARNING,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case WebExceptionStatus.ProtocolError:
                    // A ProtocolError carries a real HTTP status, so the message uses httpStatus;
                    // the other branches below use webStatus instead.
                    switch (httpStatus)
                    {
                        // Only 401 gets its own message, about a wrong username or password.
                        case HttpStatusCode.Unauthorized:
                            Logger.Trace("The username and password could not be authenticated.");
                            Forms.Util.messageShow(Properties.Resources.Server_userpassword_notvalid,
                                    Properties.Resources.MessageBox_WARNING,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        // These listed codes and the default branch below show the same message;
                        // the list just names the common cases.
                        case HttpStatusCode.BadRequest:
                        case HttpStatusCode.Forbidden:
                        case HttpStatusCode.NotFound:
                        case HttpStatusCode.RequestTimeout:
                        case HttpStatusCode.InternalServerError:
                        case HttpStatusCode.ServiceUnavailable:
                            Logger.Error("Unable to retrieve data from the Monitor Server "
                                    + this.serverConfig.Address + "\nWebExceptionStatus: " + webStatus
                                    + "  HttpStatusCode: " + httpStatus);
                            messageText = Properties.Resources.ModelAccess_getDataServerError;
                            Forms.Util.messageShow(String.Format(messageText, this.serverConfig.Address, httpStatus),
                                    Properties.Resources.MessageBox_ERROR,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        default:
                            Logger.Error("Unable to retrieve data from the Monitor Server "
                                    + this.serverConfig.Address + "\nWebExceptionStatus: " + webStatus
                                    + "  HttpStatusCode: " + httpStatus);
                            messageText = Properties.Resources.ModelAccess_getDataServerError;
                            Forms.Util.messageShow(String.Format(messageText, this.serverConfig.Address, httpStatus),
                                    Properties.Resources.MessageBox_ERROR,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                    }
                    break;
                // These failures have no HTTP reply, so the web status is formatted into the
                // message in place of an HTTP code.
                case WebExceptionStatus.ConnectFailure:
                case WebExceptionStatus.ReceiveFailure:
                case WebExceptionStatus.SendFailure:
                case WebExceptionStatus.SecureChannelFailure:
                    Logger.Error("Unable to retrieve data from the Monitor Server "
                            + this.serverConfig.Address + "\nWebExceptionStatus: " + webStatus
                            + "  HttpStatusCode: " + httpStatus);
                    messageText = Properties.Resources.ModelAccess_getDataServerError;
                    Forms.Util.messageShow(String.Format(messageText, this.serverConfig.Address, webStatus),
                            Properties.Resources.MessageBox_ERROR,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                default:
                    Logger.Error("Unable to retrieve data from the Monitor Server "
                            + this.serverConfig.Address + "\nWebExceptionStatus: " + webStatus
                            + "  HttpStatusCode: " + httpStatus);
                    messageText = Properties.Resources.ModelAccess_getDataServerError;
                    Forms.Util.messageShow(String.Format(messageText, this.serverConfig.Address, webStatus),
                            Properties.Resources.MessageBox_ERROR,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        /// <summary>
        /// Gets the list of models out of server repos
        /// </summary>
        /// <returns></returns>
        public List<Model> getModelVersionsFromServer()
        {
            Logger.MethodStart();
            // The locale is sent so the server returns localized names.
            Uri uri = new Uri(this.serverConfig.Address + Constants.REST_MODELS + "?locale=" + Connect.locale);
            Logger.Trace("Server Address:" + uri);
            Stream responseStream = Util.GetFromServer(uri, serverConfig.Username,
                            serverConfig.Password, serverConfig.Timeout);
            // if we got into the catch, display message to user
            if( responseStream == null )
            {
                Logger.MethodEndAbort();
                // On a failed request this returns an empty list and leaves this.models unchanged,
                // so a caller can't tell an empty server from a failure by the return value alone.
                return new List<Model>();
            }

            StreamReader sr = new StreamReader(responseStream);
            String response = sr.ReadToEnd();
            // Only the first 100 characters are traced, to keep large model lists out of the log.
            if (response != null && response.Length > 100)
            {
                Logger.Trace(" Response ==>" + response.Substring(0, 100) + "<=="); // only print out 100 characters
            }
            else if (response != null)
            {
                Logger.Trace(" Response ==>" + response + "<==");
            }
            else
            {
                Logger.Trace(" Response ==> null <==");
            }
            MemoryStream mem = new MemoryStream(encoding.GetBytes(response));

            // A JSON error object from the server is shown to the user with its message and status
            // code.
            if (response != null && response.IndexOf("{\"Error") == 0)
            {
                DataContractJsonSerializer serializerError =
                        new DataContractJsonSerializer(typeof(Error));
                Error error = serializerError.ReadObject(mem) as Error;
                Logger.Error("Problem getting Model Versions from server.\nServer Message: " + error.error);
                String message = String.Format(Properties.Resources.Access_getDataProblem,
                                serverConfig.Address, error.error, error.statusCode).Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return new List<Model>();
            }else if (response != null && response.IndexOf("<!DOCTYPE html") > -1)
            {
                Logger.Error("Problem getting Model Versions from server.\nServer Message: not wbimonitor site");
                String message = String.Format(Properties.Resources.Access_getDataProblem,
                                serverConfig.Address, Properties.Resources.AlertsView_unableGetDataServer, "200").Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return new List<Model>();
            }

            DataContractJsonSerializer serializer =
                new DataContractJsonSerializer(typeof(List<Model>));
            // The as cast yields null instead of throwing when the reply deserializes to something
            // else; the null check below then skips the display names.
            List<Model> models = serializer.ReadObject(mem) as List<Model>;

            // The cache is set only here, which is what getModelsFromServer and getModels depend
            // on.
            this.models = models;
            if (this.models != null)
            {
                foreach (Model model in this.models)
                {
                    if (model.Versions != null) {
                        // The display name comes from the first version's modelName; a model whose
                        // Versions is null keeps whatever displayName the JSON gave it.
                        model.displayName = model.Versions[0].modelName;
                    }
                }
            }
            responseStream.Close();
            Logger.MethodEnd();
            return models;
        }
        /// <summary>
        /// Get the monitor contexts from the Server, with it's metrics
        /// when versionid == "ALL", then it will cross the versions and use the 
        /// allChildLevels on the query.  I can not do with a was rest service.
        /// Need to do seperate calls for each version.
        /// </summary>
        /// <param name="modelID"></param>
        /// <param name="version"></param>
        public void getMonitorContextsFromServer(String modelID, Version version)
        {
            Logger.MethodStart();
            Uri uri = null;
            // ALL_VERSIONS selects the URL without a version segment. For example, model "M1" and
            // version "5" give the models path followed by
            // "/M1/versions/5/mcs?allChildLevels=true&locale=…", while ALL_VERSIONS gives
            // "/M1/mcs?allChildLevels=true&locale=…".
            if (version.versionid.Equals(Constants.ALL_VERSIONS)) {
                uri = new Uri(serverConfig.Address + Constants.REST_MODELS +
                "/" + modelID + "/mcs?allChildLevels=true&locale=" + Connect.locale); }
            else {
                uri = new Uri(serverConfig.Address + Constants.REST_MODELS + "/" +
                    modelID + "/versions/" + version.versionid + "/mcs?allChildLevels=true&locale=" + Connect.locale); }
            Logger.Trace("Server Address:" + uri);
            
            Stream responseStream = Util.GetFromServer(uri, serverConfig.Username,
                            serverConfig.Password, serverConfig.Timeout);
            // if we got into the catch, display message to user
            if( responseStream == null )
            {
                Logger.MethodEndAbort();
                // On failure the Version object is left as it was, so its monitorContexts keep any
                // earlier value.
                return;
            }

                // read the item and put it on the in memory repository
            StreamReader sr = new StreamReader(responseStream);
            String response = sr.ReadToEnd();
            MemoryStream mem = new MemoryStream(encoding.GetBytes(response));

            if (response != null && response.IndexOf("{\"Error") == 0)
            {
                Logger.Trace(" Response ==>" + response + "<==");
                DataContractJsonSerializer serializerError =
                        new DataContractJsonSerializer(typeof(Error));
                Error error = serializerError.ReadObject(mem) as Error;
                Logger.Error("Problem getting Monitor Contexts from server.\nServer Message: " + error.error);
                String message = String.Format(Properties.Resources.Access_getDataProblem,
                                serverConfig.Address, error.error, error.statusCode).Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return;
            }

            DataContractJsonSerializer serializer =
                new DataContractJsonSerializer(typeof(MonitorContextVersion));
            MonitorContextVersion mcRaw =
                serializer.ReadObject(mem) as MonitorContextVersion;

            // Now fix them up
            version.monitorContexts = mcRaw.monitorContexts;
            // Results are delivered only through the caller's Version object, because this method
            // returns nothing.
            Logger.Trace("Found Contexts:" + mcRaw.monitorContexts.Count);

            responseStream.Close();
            // The whole version is serialized to JSON only when tracing is on, so that cost is
            // paid only during diagnosis.
            if (Logger.isTrace()) Logger.Trace(Util.ToJsonString(version));
            Logger.MethodEnd();
            return;
        }


        /// <summary>
        /// Gets the monitor contexts from server.
        /// </summary>
        /// <param name="modelID">The model ID.</param>
        /// <returns></returns>
        public MonitorContextMetrics getMonitorContextsMetricsFromServer(
                String modelID, String versionid,
                String mcid)
        {
            Logger.MethodStart();
            Uri uri = null;
            // Same URL choice as for monitor contexts, with "/mcs/{mcid}/metrics" added after the
            // optional version segment.
            if (versionid.Equals(Constants.ALL_VERSIONS)) {
                uri = new Uri(serverConfig.Address + Constants.REST_MODELS +
                "/" + modelID + "/mcs/" + mcid + "/metrics?allChildLevels=true&locale=" + Connect.locale); }
            else {
                uri = new Uri(serverConfig.Address + Constants.REST_MODELS + "/"
                    + modelID + "/versions/" + versionid + "/mcs/" + mcid +
                    "/metrics?allChildLevels=true&locale=" + Connect.locale ); }
            Logger.Trace("Server Address:" + uri);


            Stream responseStream = Util.GetFromServer(uri, serverConfig.Username,
                            serverConfig.Password, serverConfig.Timeout);
            // if we got into the catch, display message to user
            if (responseStream == null)
            {
                Logger.MethodEndAbort();
                return null;
            }
            // read the item and put it on the in memory repository
            StreamReader sr = new StreamReader(responseStream);
            String response = sr.ReadToEnd();
            MemoryStream mem = new MemoryStream(encoding.GetBytes(response));

            if (response != null && response.IndexOf("{\"Error") == 0)
            {
                Logger.Trace(" Response ==>" + response + "<==");
                DataContractJsonSerializer serializerError =
                        new DataContractJsonSerializer(typeof(Error));
                Error error = serializerError.ReadObject(mem) as Error;
                Logger.Error("Problem getting Monitor Context Metrics from server.\nServer Message: " + error.error);
                String message = String.Format(Properties.Resources.Access_getDataProblem,
                                serverConfig.Address, error.error, error.statusCode).Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return null;
            }

            DataContractJsonSerializer serializer =
                new DataContractJsonSerializer(typeof(MonitorContextMetrics));
            MonitorContextMetrics mcm =
                serializer.ReadObject(mem) as MonitorContextMetrics;

            responseStream.Close();
            // Stamping the requested versionid on the result lets
            // getInstances(MonitorContextMetrics, …) build the same kind of URL, all-versions or
            // single-version, later on.
            mcm.versionid = versionid;
            Logger.MethodEnd();
            return mcm;
        }


        /// <summary>
        /// Gets the instances from server.
        /// </summary>
        public Instances getInstancesFromServer(String modelid,
                String versionid, String monitorContext, InstanceFilter instanceFilter, int page, int pagesize)
        {
            Logger.MethodStart();
            // The page values are filled in by String.Format. For example, page 2 and pagesize 50
            // give "?locale=…&page=2&pagesize=50&timezoneoffset=0&sortby=MCIID&order=asc", so
            // results come sorted by MCIID in ascending order with a fixed zero time zone offset.
            String requestFormat = "?locale=" + Connect.locale;
            requestFormat += "&page={0}&pagesize={1}";
            requestFormat += "&timezoneoffset=" + 0 + "&sortby=MCIID&order=asc";
            requestFormat = String.Format(requestFormat, page, pagesize);
            String postData = null;

            // A request body is built only when there is at least one data filter; with none, a
            // plain GET is sent and the filter's metrics and time filter are not sent at all.
            if (instanceFilter != null && instanceFilter.dataFilters.Count > 0)
            {
                postData = Util.ToJsonString(instanceFilter);
                // The first two replacements undo the serializer's escaping of quotes and slashes,
                // so nested JSON text becomes raw JSON.
                postData = postData.Replace("\\\"", "\"");
                postData = postData.Replace("\\/", "/");
                // The serializer writes the time filter value as a string inside an array. These
                // two replacements drop the ["…&"] wrapper, so for example "Filter
                // Value":["{"Time…}&"] becomes "Filter Value":{"Time…}, a nested object. They
                // depend on the "&" that follows the closing brace.
                postData = postData.Replace("\"Filter Value\":[\"{\"Time", "\"Filter Value\":{\"Time");
                postData = postData.Replace("}&\"]", "}");
            }

            Logger.Trace(" here is the filter and metric post data ==>" + postData 
                + "<==");
            String serverURL = null;

            // Same all-versions or single-version URL choice as for metrics, ending in
            // "/instances" plus the query string.
            if (versionid.Equals(Constants.ALL_VERSIONS))
            {
                serverURL = serverConfig.Address + Constants.REST_MODELS +
                                "/" + modelid +
                                "/mcs/" + monitorContext + "/instances" + requestFormat;
            }
            else
            {
                serverURL = serverConfig.Address + Constants.REST_MODELS +
                                "/" + modelid + "/versions/" + versionid +
                                "/mcs/" + monitorContext + "/instances" + requestFormat;
            }
            Uri uri = new Uri(serverURL);
            Logger.Trace("Server Address:" + uri);

            Stream responseStream = null;
            // Without filters the data is fetched with GetFromServer; with filters the JSON is
            // sent as a body through PostToServer, passing Constants.GET_METHOD as the method
            // argument.
            if (postData == null)
                responseStream = Util.GetFromServer(uri, serverConfig.Username,
                            serverConfig.Password, serverConfig.Timeout);
            else
                responseStream = Util.PostToServer(uri, serverConfig.Username,
                            serverConfig.Password, postData, Constants.GET_METHOD,
                            serverConfig.Timeout);

            // if we got into the catch, display message to user
            if( responseStream == null )
            {
                Logger.MethodEndAbort();
                return null;
            }

            StreamReader sr = new StreamReader(responseStream);
            String response = sr.ReadToEnd();
            MemoryStream mem = new MemoryStream(encoding.GetBytes(response));

            if (response != null && response.IndexOf("{\"Error") == 0)
            {
                Logger.Trace(" Response ==>" + response + "<==");
                DataContractJsonSerializer serializerError =
                        new DataContractJsonSerializer(typeof(Error));
                Error error = serializerError.ReadObject(mem) as Error;
                Logger.Error("Problem getting test data " + error.error);
                String message = String.Format(Properties.Resources.Access_getDataProblem,
                                serverConfig.Address, error.error, error.statusCode).Replace("\\n", "\n");
                Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                responseStream.Close();
                Logger.MethodEndAbort();
                return null;
            }
            DataContractJsonSerializer serializer =
                new DataContractJsonSerializer(typeof(Instances));
            Instances instances =
                serializer.ReadObject(mem) as Instances;
            // The record count and page values traced here come from the server's reply, not from
            // the request.
            Logger.Trace("RecordCount:" + instances.recordCount + 
                " page:" + instances.pageNumber + " pagesize:" 
                + instances.pageSize);
            Logger.Trace(" Instances returned   " 
                + Util.ToJsonString(instances));
            responseStream.Close();
            // The requested versionid is copied onto the result so the getInstances(Instances, …)
            // overloads can ask for further pages of the same version.
            instances.versionid = versionid;
            Logger.MethodEnd();
            return instances;
        }

        /// <summary>
        /// Gets the models.
        /// </summary>
        /// <returns></returns>
        public Model[] getModels()
        {
            // Returns an empty array rather than null before any models are loaded, so callers can
            // iterate without a check.
            if (models == null)
            {
                return new Model[0];
            }
            return models.ToArray();
        }

        public Instances getInstances(Instances instances)
        {
            // Re-runs the query described by an earlier result, starting at page 1 with the
            // configured MaxInstances as the page size.
            return getInstances(instances.modelid,
                instances.versionid, instances.mcid, instances.dataFilters, instances.metricTimeFilter, instances.getMetrics(), 1, serverConfig.MaxInstances);
        }

        /// <summary>
        /// Same as above but for a chosen page, for example to step through a result set page by
        /// page.
        /// </summary>
        public Instances getInstances(Instances instances, int page, int pagesize)
        {
            return getInstances(instances.modelid,
                instances.versionid, instances.mcid, instances.dataFilters, instances.metricTimeFilter, instances.getMetrics(), page, pagesize);
        }

        /// <summary>
        /// Starts a query from a metrics description; its versionid, set by
        /// getMonitorContextsMetricsFromServer, decides which URL form is used.
        /// </summary>
        public Instances getInstances(MonitorContextMetrics context, int page, int pagesize)
        {
            return getInstances(context.modelid,
                context.versionid, context.mcid, context.dataFilters,context.metricTimeFilter,
                    context.getMetrics(), page, pagesize);
        }

        /// <summary>
        /// V3 rest services getdata.  Updated to send in the metrics so the result
        /// </summary>
        /// <param name="modelid"></param>
        /// <param name="versionid"></param>
        /// <param name="mcid"></param>
        /// <param name="dataFilters"></param>
        /// <param name="timeFilter"></param>
        /// <param name="metrics"></param>
        /// <returns></returns>
        public Instances getInstances(String modelid, String versionid, String mcid,
            List<MetricDataFilter> dataFilters, MetricTimeFilter timeFilter, List<String> metrics, int page, int pagesize)
        {
            // get the monitor context and setup from it, so it doesn't have to be passed
            // in as a parameter. 
            InstanceFilter instanceFilter = new InstanceFilter();

            // A new filter is built on each call from the parameters alone. Whether any of it is
            // sent depends on dataFilters having entries, as getInstancesFromServer checks.
            instanceFilter.addDataFilters(dataFilters);
            instanceFilter.addMetricTimeFilter(timeFilter);
            instanceFilter.metrics = metrics;
            Instances instances = getInstancesFromServer(modelid, versionid, mcid, instanceFilter, page, pagesize);
            return instances;
        }
	} // public class ModelAccess
}
