/*
 * Fetches monitoring models, KPI contexts, KPI definitions and KPI values from a REST server
 * described by a ServerConfig, and turns the JSON replies into objects with
 * DataContractJsonSerializer. getKPIsFromServer must run first: it caches the model list and puts
 * an extra all-versions Version at the front of each model, and that entry's versions list lets
 * the other methods fan out over every real version. Every request follows the same steps: build a
 * URI from the server address, model id, an optional version segment and the locale, fetch a
 * stream, read it into a string, and treat a body that starts with {"Error as a server error shown
 * in a message box. A missing stream, an error body and a good body lead to different return
 * values in each method, so callers must handle null, empty and partial results.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Text;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Forms;
using System.IO;
namespace com.ibm.wbimonitor.addin.excel.Data
{
    /// <summary>
    /// The only state kept between calls is the cached model list; serverConfig is public, so
    /// changing it affects every later request made through this instance.
    /// </summary>
    public class KPIAccess
    {
        public static readonly String COPYRIGHT = "Copyright IBM Corporation 2008, 2010.";

        /// <summary>
        /// Supplies the address, credentials and timeout used for every request.
        /// </summary>
        public ServerConfig serverConfig;
        /// <summary>
        /// Null until getKPIsFromServer assigns it; it is replaced on each call, so the synthetic
        /// entries are never added twice to the same list.
        /// </summary>
        private List<Model> models;
        private Object missing = System.Type.Missing;
        /// <summary>
        /// Used to turn the response string back into bytes so that one buffer can be handed to
        /// whichever serializer the body's prefix selects.
        /// </summary>
        private UTF8Encoding encoding = new UTF8Encoding();

        public KPIAccess(ServerConfig serverConfig)
        {
            this.serverConfig = serverConfig;
        }


        /// <summary>
        /// Holds nothing to release; each method closes any stream it opened before returning, on
        /// both the error path and the success path.
        /// </summary>
        public void close() {  }

        /// <summary>
        /// Precondition: getKPIsFromServer must already have returned a non-null list, or models is
        /// null and ToArray throws.
        /// </summary>
        public Model[] getModels()
        {
            return models.ToArray();
        }

        /// <summary>
        /// Returns the models reported by ModelAccess, each with an aggregate Version inserted
        /// first, or null if ModelAccess returned null.
        /// </summary>
        public List<Model> getKPIsFromServer()
        {
            Logger.MethodStart();
            ModelAccess ma = new ModelAccess(serverConfig);
            models = ma.getModelVersionsFromServer();
            if (models != null)
            {
                foreach (Model m in models)
                {
                    // The ids are gathered before the insert, so the aggregate lists only real
                    // versions. For example, a model with v1 and v2 ends up as [ALL(v1,v2), v1,
                    // v2].
                    List<String> versions = new List<String>();
                    foreach(Version v in m.Versions)
                    {
                        versions.Add(v.versionid);
                    }
                   
                        Version allVersions = new Version(Constants.ALL_VERSIONS, "DEFAULT");
                        allVersions.versions = versions;
                        m.Versions.Insert(0, allVersions);
                }
            }
            Logger.MethodEnd();
            return models;
        }

        /// <summary>
        /// Returns nothing; on success the contexts are stored on the given Version. If the stream
        /// is null or the server reports an error, version.kpiContexts keeps its previous value.
        /// </summary>
        public void getKPIContextsFromServer(String modelid, Version version) {
            Logger.MethodStart();

            Uri uri = null;

            // The aggregate version has no single version id on the server, so the model-level
            // path without the versions segment is used.
            if (version.versionid.Equals(Constants.ALL_VERSIONS))
            {
                uri = new Uri(serverConfig.Address + Constants.REST_MODELS + "/" + modelid + "/kcs?locale=" + Connect.locale);
            }
            else
            {
                uri = new Uri(serverConfig.Address + Constants.REST_MODELS + "/" + modelid + "/versions/" + version.versionid + "/kcs?locale=" + Connect.locale);
            }

           Logger.Trace("Server Address:" + uri);

            Stream s = Util.GetFromServer(uri, serverConfig.Username, serverConfig.Password, serverConfig.Timeout);
            if (s == null)
            {
                Logger.MethodEndAbort();
            }
            else
            {


                StreamReader reader = new StreamReader(s);
                String response = reader.ReadToEnd();
               

                MemoryStream stream = new MemoryStream(encoding.GetBytes(response));
                // Only a body that begins exactly with {"Error is treated as an error; any other
                // body, including one with leading whitespace, is deserialized as the expected
                // type.
                if (response.IndexOf("{\"Error")==0)
                {
                    Logger.Trace(" Response ==>" + response + "<==");
                    DataContractJsonSerializer serializerErrors = new DataContractJsonSerializer(typeof(Error));
                    Error error = serializerErrors.ReadObject(stream) as Error;
                    Logger.Error("Problem getting KPI Contexts " + error.error);
                  
                    // The resource text holds literal backslash-n sequences; Replace turns them
                    // into real line breaks before the message box shows them.
                    string message =  String.Format(com.ibm.wbimonitor.addin.excel.Properties.Resources.Access_getDataProblem, serverConfig.Address, error.error, error.statusCode).Replace("\\n", "\n");
                    Forms.Util.messageShow(message, com.ibm.wbimonitor.addin.excel.Properties.Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    s.Close();
                    Logger.MethodEndAbort();

                }
                else
                {
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<KPIContextVersion>));
                    List<KPIContextVersion> result = serializer.ReadObject(stream) as List<KPIContextVersion>;
                    version.kpiContexts = result;  // Save these for when the query is done 
                    Logger.Trace("Found Contexts:" + result.Count);
                    s.Close();
                    if (Logger.isTrace()) Logger.Trace(Util.ToJsonString(result));
                    Logger.MethodEnd();

                }
              }
        }


    

        /// <summary>
        /// Issues one definitions request per version and joins the replies in the order of
        /// version.versions. For example, an aggregate Version with versions v1 and v2 yields v1's
        /// definitions followed by v2's.
        /// </summary>
        public List<KPIDefinition> getKPIdefinitions(String modelid, Version version)
        {
            Logger.MethodStart();
            List<KPIDefinition> results = new List<KPIDefinition>();
           
             // For a single version, its versions list is overwritten with a one-item list of its
             // own id, so the loop below handles both cases the same way. This changes the passed
             // Version object.
             if (!version.versionid.Equals(Constants.ALL_VERSIONS))
                {
                   version.versions = new List<string>();
                   version.versions.Add(version.versionid);
                }
            
            foreach (string thisVersion in version.versions)
            {
                Logger.Trace("KPIAccess: looking at Model "+ thisVersion);
                List<KPIDefinition> thisRes = getKPIDefinitionsFromServer(modelid, thisVersion, null);
                // A null reply means no stream was received; the whole call then returns null and
                // drops any definitions already gathered. A server error returns an empty list
                // instead, so that version adds nothing and the loop goes on.
                if (thisRes == null)
                {
                    Logger.MethodEndAbort();
                    return null;
                }

                results.AddRange(thisRes);
                
            }
            Logger.MethodEnd();
            return results;
        }


      
        /// <summary>
        /// Returns null when no stream arrives, an empty list after a server error has been shown,
        /// or the deserialized list. The kpiContext argument does not affect the request.
        /// </summary>
        public List<KPIDefinition> getKPIDefinitionsFromServer(String modelid, String versionid, KPIContextVersion kpiContext)
        {
            Logger.MethodStart();
            Uri uri;
            // The URL always includes a versions segment, so callers pass real version ids, such
            // as those taken from an aggregate's versions list, and not the ALL_VERSIONS marker.
            uri = new Uri(serverConfig.Address + Constants.REST_MODELS +"/"+modelid + "/versions/" + versionid + "/kpis?locale=" + Connect.locale);
            Logger.Trace("Server Address:" + uri);
           

            Stream s = Util.GetFromServer(uri, serverConfig.Username, serverConfig.Password, serverConfig.Timeout);
            if (s == null)
            {
                Logger.MethodEndAbort();
                return null;
            }
            else
            {


                StreamReader reader = new StreamReader(s);
                String response = reader.ReadToEnd();
               

                MemoryStream stream = new MemoryStream(encoding.GetBytes(response));
                if (response.IndexOf("{\"Error") == 0)
                {
                    Logger.Trace(" Response ==>" + response + "<==");
                    DataContractJsonSerializer serializerErrors = new DataContractJsonSerializer(typeof(Error));
                    Error error = serializerErrors.ReadObject(stream) as Error;
                    Logger.Error("Problem getting KPI definitions " + error.error);

                    string message = String.Format(com.ibm.wbimonitor.addin.excel.Properties.Resources.Access_getDataProblem, serverConfig.Address, error.error, error.statusCode).Replace("\\n", "\n");
                    Forms.Util.messageShow(message, com.ibm.wbimonitor.addin.excel.Properties.Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                  
                    s.Close();
                    Logger.MethodEndAbort();
                    return new List<KPIDefinition>();
                }
                else
                {

                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<KPIDefinition>));
                    List<KPIDefinition> result = serializer.ReadObject(stream) as List<KPIDefinition>;
                    s.Close();
                    if (Logger.isTrace()) Logger.Trace(Util.ToJsonString(result));
                    Logger.MethodEnd();

                    return result;
                }
            }
        }

        /// <summary>
        /// Requests the current value of each selected KPI and returns one result per successful
        /// request, in selection order. A KPI that returns a server error is reported and skipped,
        /// but a missing stream for any KPI makes the whole call return null.
        /// </summary>
        public List<KPIDefinition> getKPIValuesFromServer(List<KPIDefinition> selectedList, ProgressBar progressBar)
        {
            Logger.MethodStart();
            int startValue = 0;
            // Counting starts from the bar's current value. For example, with the bar at 3 and
            // three KPIs where the second fails, the bar goes to 4 and then 5. The caller must set
            // Maximum high enough, since ProgressBar.Value rejects values outside
            // Minimum..Maximum.
            if (progressBar != null) startValue = progressBar.Value;
            List<KPIDefinition> results = new List<KPIDefinition>();
            foreach (KPIDefinition def in selectedList)
            {
                Uri uri = null;

                // An aggregate definition asks for the model-level value instead of the value for
                // one version.
                if (def.versionid.Equals(Constants.ALL_VERSIONS))
                {
                    uri = new Uri(serverConfig.Address + Constants.REST_MODELS + "/" + def.modelid + "/kpis/value/"+def.kpiid+"?locale=" + Connect.locale);
                }
                else
                {
                    
                    uri = new Uri(serverConfig.Address + Constants.REST_MODELS + "/" + def.modelid + "/versions/" + def.versionid + "/kpis/value/"+def.kpiid+"?locale=" + Connect.locale);
                }

                Logger.Trace("Server Address:" + uri);

                Stream s = Util.GetFromServer(uri, serverConfig.Username, serverConfig.Password, serverConfig.Timeout);
                // Results gathered for earlier KPIs are dropped, and no further KPIs are
                // requested.
                if (s == null)
                {
                    Logger.MethodEndAbort();
                    return null;
                }
                else
                {
                    StreamReader reader = new StreamReader(s);
                    String response = reader.ReadToEnd();
           

                    MemoryStream stream = new MemoryStream(encoding.GetBytes(response));
                    if (response.IndexOf("{\"Error") == 0)
                    {
                        Logger.Trace(" Response ==>" + response + "<==");
                        DataContractJsonSerializer serializerErrors = new DataContractJsonSerializer(typeof(Error));
                        Error error = serializerErrors.ReadObject(stream) as Error;
                        Logger.Error("Problem with this KPI " + error.error);

                        string message = String.Format(com.ibm.wbimonitor.addin.excel.Properties.Resources.KPIAccess_thisKPIProblem, def.kpiName, serverConfig.Address, error.error, error.statusCode).Replace("\\n", "\n");
                        Forms.Util.messageShow(message, com.ibm.wbimonitor.addin.excel.Properties.Resources.MessageBox_ERROR,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                       
                        s.Close();
                    }
                    else
                    {

                        DataContractJsonSerializer serializerKPIValue = new DataContractJsonSerializer(typeof(KPIDefinition));
                        KPIDefinition result = serializerKPIValue.ReadObject(stream) as KPIDefinition;
                    
                        result.status = def.status;  // preserve the refresh status

                        results.Add(result);
                        s.Close();
                        // Only successful values advance the bar; a KPI that returned an error
                        // leaves it unchanged. The bar shows the number of results added so far.
                        if (progressBar != null) progressBar.Value = ++startValue;
                        if (Logger.isTrace()) Logger.Trace(Util.ToJsonString(result));
                    }
                }
            }
            Logger.MethodEnd();
            return results;
        }


        /// <summary>
        /// Reloads the configuration of one KPI and returns it with the caller's refresh status, or
        /// null after showing a message when no stream arrives or the server reports an error.
        /// </summary>
        public KPIDefinition getKPIDefinitionFromServer(KPIDefinition kpiDef)
        {
            Logger.MethodStart();
            // First get the KPI Defintion - 
            Uri uri = null;

                if (kpiDef.versionid.Equals(Constants.ALL_VERSIONS))
                {
                    // The config path mirrors the value path above: a model-level URL for the
                    // aggregate version, and a version-specific URL otherwise.
                    uri = new Uri(serverConfig.Address + Constants.REST_MODELS + "/" + kpiDef.modelid + "/kpis/config/"+kpiDef.kpiid+"?locale=" + Connect.locale);
                }
                else
                {
                    uri = new Uri(serverConfig.Address + Constants.REST_MODELS + "/" + kpiDef.modelid + "/versions/" + kpiDef.versionid + "/kpis/config/"+kpiDef.kpiid+"?locale=" + Connect.locale);
                }
            
            Logger.Trace("Server Address:" + uri);
            Stream s = Util.GetFromServer(uri, serverConfig.Username, serverConfig.Password, serverConfig.Timeout);
            if (s == null)
            {
                Logger.Error("Problem with this KPI " + kpiDef.kpiName + " response from server was null");
                // With no server reply to report, the resource text fills the error slot of the
                // message and the fixed 99 fills the status code slot.
                string message = String.Format(com.ibm.wbimonitor.addin.excel.Properties.Resources.KPIAccess_thisKPIProblem, kpiDef.kpiName, serverConfig.Address, com.ibm.wbimonitor.addin.excel.Properties.Resources.UpdateInstances_pb, 99).Replace("\\n", "\n");
                Forms.Util.messageShow(message, com.ibm.wbimonitor.addin.excel.Properties.Resources.MessageBox_ERROR,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
               
                Logger.MethodEndAbort();
                return null;
            }
            else
            {

                StreamReader reader = new StreamReader(s);
                String response = reader.ReadToEnd();
               
              
                // As in the other methods, the string is re-encoded so that the error check and
                // the deserialization both read from the same buffer.
                MemoryStream stream = new MemoryStream(encoding.GetBytes(response));
                if (response.IndexOf("{\"Error") == 0)
                {
                    Logger.Trace(" Response ==>" + response + "<==");
                    DataContractJsonSerializer serializerErrors = new DataContractJsonSerializer(typeof(Error));
                    Error error = serializerErrors.ReadObject(stream) as Error;
                    Logger.Error("Problem with this KPI " + kpiDef.kpiName + " with error:" + error.error);
                    string message = String.Format(com.ibm.wbimonitor.addin.excel.Properties.Resources.KPIAccess_thisKPIProblem, kpiDef.kpiName, serverConfig.Address, error.error, error.statusCode).Replace("\\n", "\n");
                    Forms.Util.messageShow(message, com.ibm.wbimonitor.addin.excel.Properties.Resources.MessageBox_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                     s.Close();
                     Logger.MethodEndAbort();
                    return null;
                }
                else
                {

                    DataContractJsonSerializer serializerKPIDefinition = new DataContractJsonSerializer(typeof(KPIDefinition));
                    KPIDefinition result = serializerKPIDefinition.ReadObject(stream) as KPIDefinition;
                   
                    result.status = kpiDef.status; // Preserve the refresh status
                    s.Close();
                    if (Logger.isTrace()) Logger.Trace(Util.ToJsonString(result));
                    Logger.MethodEnd();
                    return result;
                }
            }
        }
    }
}
