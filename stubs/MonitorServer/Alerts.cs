// Stand-in for the monitor server (not the product): the calling user's dashboard alerts (list,
// details, read flags, delete, forward to another user), alert subscriptions and the user lookup.
// Changes are kept in memory for the life of the process.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MonitorServer
{
    public partial class Server
    {
        List<object> AlertList { get { return data.List("alerts"); } }

        IEnumerable<JObj> AlertsOf(string user)
        {
            return AlertList.Cast<JObj>().Where(a => a.Str("user") == user);
        }

        JObj AlertOf(string user, string id)
        {
            JObj a = AlertsOf(user).FirstOrDefault(x => x.Str("id") == id);
            if (a == null) throw new ApiError(404, "Alert " + id + " not found for user " + user);
            return a;
        }

        static JObj AlertJson(JObj a, CultureInfo ci)
        {
            DateTime created = DateTime.Parse(a.Str("created"), Inv, DateTimeStyles.AdjustToUniversal);
            return new JObj { { "ID", a.Str("id") }, { "Subject", a.Str("subject") ?? "" },
                { "Creation Timestamp", created.ToString("yyyy-MM-dd'T'HH:mm:ss", Inv) },
                { "Creation Timestamp Localized", created.ToString(ci) },
                { "Model ID", a.Str("model") }, { "Context ID", a.Str("context") }, { "Instance ID", a.Str("instance") },
                { "Acknowledged", a["read"] is bool && (bool)a["read"] ? "true" : "false" },
                { "Alert Event", a.Str("event") }, { "Body", a.Str("body") }, { "CBE", a.Str("cbe") } };
        }

        static CultureInfo Culture(NameValueCollection q)
        {
            try { return new CultureInfo((q["locale"] ?? "").Replace('_', '-')); }
            catch (CultureNotFoundException) { return Inv; }
        }

        object GetAlerts(string user, NameValueCollection q)
        {
            var all = AlertsOf(user).OrderByDescending(a => a.Str("created"), StringComparer.Ordinal).ToList();
            int page, size;
            var shown = Page(all, q, out page, out size);
            CultureInfo ci = Culture(q);
            return new JObj { { "Record Count", all.Count.ToString(Inv) }, { "Page Size", size.ToString(Inv) },
                { "Page Number", Math.Max(page, 1).ToString(Inv) },
                { "Dashboard Alert Array", shown.Select(a => AlertJson(a, ci)).ToList() } };
        }

        object Alert(string user, string id, NameValueCollection q)
        {
            return AlertJson(AlertOf(user, id), Culture(q));
        }

        /// <summary>PUT: sets the read flags of the listed alerts; DELETE: removes them.</summary>
        object UpdateAlerts(string user, object body, bool delete)
        {
            var updates = (body as List<object> ?? new List<object> { body }).Cast<JObj>().ToList();
            var found = updates.Select(u => AlertOf(user, u.Str("ID"))).ToList();
            for (int i = 0; i < found.Count; i++)
            {
                if (delete) AlertList.Remove(found[i]);
                else found[i]["read"] = "true".Equals(updates[i].Str("Acknowledged"), StringComparison.OrdinalIgnoreCase);
            }
            return new JObj { { "Record Count", found.Count.ToString(Inv) } };
        }

        /// <summary>POST: copies the listed alerts, unread, to another user.</summary>
        object ForwardAlerts(string user, JObj forward)
        {
            if (forward == null) throw new ApiError(400, "Forward request expected");
            string to = forward.Str("User ID");
            if (!Users().Any(u => u.Str("id") == to)) throw new ApiError(404, "User " + to + " not found");
            var copies = forward.List("IDS").Cast<JObj>().Select(x => AlertOf(user, x.Str("ID"))).ToList();
            int next = AlertList.Cast<JObj>().Select(a => int.Parse(a.Str("id"), Inv)).DefaultIfEmpty(0).Max();
            foreach (JObj a in copies)
            {
                var copy = new JObj();
                foreach (var kv in a) copy[kv.Key] = kv.Value;
                copy["id"] = (++next).ToString(Inv);
                copy["user"] = to;
                copy["read"] = false;
                AlertList.Add(copy);
            }
            return new JObj { { "Record Count", copies.Count.ToString(Inv) } };
        }

        // ---- subscriptions ----

        IEnumerable<JObj> SubscriptionsOf(string user)
        {
            return data.List("subscriptions").Cast<JObj>().Where(s => s.Str("user") == user);
        }

        static readonly string[] Channels = { "Dashboard", "E-Mail", "Cell", "Pager" };

        object GetSubscriptions(string user, NameValueCollection q)
        {
            var all = SubscriptionsOf(user).ToList();
            int page, size;
            var shown = Page(all, q, out page, out size);
            return new JObj { { "Record Count", all.Count.ToString(Inv) }, { "Page Size", size.ToString(Inv) },
                { "Page Number", Math.Max(page, 1).ToString(Inv) },
                { "Alert Subscription Array", shown.Select(s => {
                    var o = new JObj { { "ID", s.Str("id") }, { "Name", s.Str("name") },
                        { "Description", s.Str("description") }, { "Category", s.Str("category") } };
                    foreach (string c in Channels) o.Add(c, s[c.ToLowerInvariant()] is bool && (bool)s[c.ToLowerInvariant()]);
                    return o; }).ToList() } };
        }

        /// <summary>PUT: stores the delivery channels of each listed subscription.</summary>
        object PutSubscriptions(string user, object body)
        {
            var updates = (body as List<object> ?? ((JObj)body).List("Alert Subscription Array")).Cast<JObj>().ToList();
            foreach (JObj u in updates)
            {
                JObj s = SubscriptionsOf(user).FirstOrDefault(x => x.Str("id") == u.Str("ID"));
                if (s == null) throw new ApiError(404, "Subscription " + u.Str("ID") + " not found for user " + user);
                foreach (string c in Channels)
                    if (u[c] is bool) s[c.ToLowerInvariant()] = u[c];
            }
            return new JObj { { "Record Count", updates.Count.ToString(Inv) } };
        }

        // ---- users ----

        /// <summary>Users whose id or name matches the filter: * or % are wildcards, otherwise a
        /// case-insensitive part of the id or name; an empty filter lists everyone.</summary>
        object GetUsers(string filter)
        {
            filter = (filter ?? "").Trim();
            string rx = filter.IndexOfAny(new[] { '*', '%' }) >= 0
                ? "^" + Regex.Escape(filter).Replace("\\*", ".*").Replace("%", ".*") + "$"
                : Regex.Escape(filter);
            return new JObj { { "User Array", Users()
                .Where(u => Regex.IsMatch(u.Str("id"), rx, RegexOptions.IgnoreCase) || Regex.IsMatch(u.Str("name") ?? "", rx, RegexOptions.IgnoreCase))
                .Select(u => u.Str("id")).ToList() } };
        }
    }
}
