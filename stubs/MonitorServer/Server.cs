// Stand-in for the monitor server (not the product): the REST API as the add-in's data layer
// (src/Data/ModelAccess.cs, KPIAccess.cs, AlertAccess.cs) calls it, on an HttpListener bound to
// 127.0.0.1, serving the JSON data file. Basic authentication against the file's users; errors
// as {"Error":..,"Status Code":..}; POST with X-Method-Override GET/PUT/DELETE; changes to
// alerts and subscriptions last for the life of the process.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MonitorServer
{
    /// <summary>A reply other than 200: written as the server's error object.</summary>
    public class ApiError : Exception
    {
        public readonly int Status;
        public ApiError(int status, string message) : base(message) { Status = status; }
    }

    public partial class Server
    {
        // The add-in's Constants.REST_MODELS, REST_ALERTS, REST_SUBSCRIPTIONS, REST_USERS and ALL_VERSIONS.
        const string MODELS = "/rest/monitor/models";
        const string ALERTS = "/rest/monitor/alerts";
        const string SUBSCRIPTIONS = "/rest/monitor/subscriptions";
        const string USERS = "/rest/monitor/users";
        const string ALL_VERSIONS = "ALL";

        readonly JObj data;
        HttpListener listener;
        Thread thread;

        public Server(string dataFile)
        {
            data = (JObj)Json.Parse(File.ReadAllText(dataFile, Encoding.UTF8));
        }

        /// <summary>Listens on 127.0.0.1:port (0 picks a free port) and returns the port.</summary>
        public int Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true, Name = "MonitorServer" };
            thread.Start();
            return port;
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            listener = null;
        }

        void Loop()
        {
            HttpListener l = listener;
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception e) { Console.Error.WriteLine(e); }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string body = null;
            using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            string method = req.Headers["X-Method-Override"] ?? req.HttpMethod;
            string path = req.Url.AbsolutePath.TrimEnd('/');
            int status = 200;
            object reply;
            string user = User(req);
            try
            {
                if (user == null)
                {
                    ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"Monitor\"");
                    throw new ApiError(401, "Authentication required: no or wrong user and password");
                }
                reply = Route(method.ToUpperInvariant(), path, req.QueryString, body, user);
            }
            catch (Exception e)
            {
                // ApiError carries its status; a body or filter the server cannot read is a bad request.
                status = e is ApiError ? ((ApiError)e).Status
                    : e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException ? 400 : 500;
                reply = new JObj { { "Error", e is ApiError ? e.Message : (status == 400 ? "Bad request: " : "Server error: ") + e.Message }, { "Status Code", status } };
            }
            Console.WriteLine(req.HttpMethod + (method != req.HttpMethod ? "(" + method + ")" : "")
                + " " + req.Url.PathAndQuery + " -> " + status);
            byte[] bytes = Encoding.UTF8.GetBytes(Json.Write(reply));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>The user named by a valid Basic Authorization header, else null.</summary>
        string User(HttpListenerRequest req)
        {
            string auth = req.Headers["Authorization"];
            if (auth == null || !auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
            string pair;
            try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim())); }
            catch (FormatException) { return null; }
            int colon = pair.IndexOf(':');
            if (colon < 0) return null;
            string id = pair.Substring(0, colon), pw = pair.Substring(colon + 1);
            JObj u = Users().FirstOrDefault(x => x.Str("id") == id);
            return u != null && u.Str("password") == pw ? id : null;
        }

        object Route(string method, string path, NameValueCollection q, string body, string user)
        {
            if (path == SUBSCRIPTIONS)
            {
                if (method == "GET") return GetSubscriptions(user, q);
                if (method == "PUT") return PutSubscriptions(user, Body(body));
            }
            else if (path == ALERTS)
            {
                if (method == "GET") return GetAlerts(user, q);
                if (method == "PUT") return UpdateAlerts(user, Body(body), false);
                if (method == "DELETE") return UpdateAlerts(user, Body(body), true);
                if (method == "POST") return ForwardAlerts(user, Body(body) as JObj);
            }
            else if (path.StartsWith(ALERTS + "/"))
            {
                if (method == "GET") return Alert(user, path.Substring(ALERTS.Length + 1), q);
            }
            else if (path == USERS)
            {
                if (method == "GET") return GetUsers(q["filter"]);
            }
            else if (path == MODELS || path.StartsWith(MODELS + "/"))
            {
                string[] seg = path.Substring(MODELS.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (method == "GET") return Models(seg, q, string.IsNullOrWhiteSpace(body) ? null : Body(body) as JObj);
            }
            else throw new ApiError(404, "No such resource: " + path);
            throw new ApiError(405, "Method " + method + " not supported on " + path);
        }

        static object Body(string body)
        {
            if (string.IsNullOrWhiteSpace(body)) throw new ApiError(400, "Request body missing");
            return Json.Parse(body);
        }

        /// <summary>A page of a list: page 1 is the first, page -1 (or 0) or no pagesize means all.</summary>
        static List<T> Page<T>(List<T> all, NameValueCollection q, out int page, out int size)
        {
            int.TryParse(q["page"], out page);
            int.TryParse(q["pagesize"], out size);
            if (page < 1 || size < 1) { size = all.Count; return all; }
            return all.Skip((page - 1) * size).Take(size).ToList();
        }

        IEnumerable<JObj> Users() { return data.List("users").Cast<JObj>(); }
    }
}
