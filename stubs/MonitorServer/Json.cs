// Stand-in for the monitor server (not the product): JSON for the data file, request bodies and
// replies, through the framework's JavaScriptSerializer. Objects are JObj, numbers are read as
// decimal, arrays as List<object>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Script.Serialization;

namespace MonitorServer
{
    public class JObj : Dictionary<string, object>
    {
        /// <summary>The value of key, null when it is absent.</summary>
        public new object this[string key]
        {
            get { object v; return TryGetValue(key, out v) ? v : null; }
            set { base[key] = value; }
        }

        public string Str(string key) { return Json.Text(this[key]); }
        public List<object> List(string key) { return this[key] as List<object> ?? new List<object>(); }
    }

    public static class Json
    {
        static readonly JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        /// <summary>A value as the add-in's string members want it (numbers invariant, null kept).</summary>
        public static string Text(object v)
        {
            if (v == null) return null;
            if (v is bool) return (bool)v ? "true" : "false";
            if (v is IFormattable) return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
            return v.ToString();
        }

        public static object Parse(string s)
        {
            return Convert(serializer.DeserializeObject(s));
        }

        static object Convert(object v)
        {
            var o = v as IDictionary<string, object>;
            if (o != null)
            {
                var j = new JObj();
                foreach (var kv in o) j[kv.Key] = Convert(kv.Value);
                return j;
            }
            if (v is object[]) return ((object[])v).Select(Convert).ToList();
            if (v is int || v is long || v is double || v is decimal) return System.Convert.ToDecimal(v, CultureInfo.InvariantCulture);
            return v;
        }

        public static string Write(object v)
        {
            return serializer.Serialize(v);
        }
    }
}
