// Stand-in for the monitor server (not the product): models, versions, monitoring contexts,
// metrics, instances (paged, metric selection, data and time filters) and KPIs whose values are
// aggregated from the instances, all read from the data file.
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
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>GET (or POST overridden to GET) below the models path; seg are the path segments after it.</summary>
        object Models(string[] seg, NameValueCollection q, JObj body)
        {
            if (seg.Length == 0) return data.List("models").Cast<JObj>().Select(ModelJson).ToList();
            JObj model = data.List("models").Cast<JObj>().FirstOrDefault(m => m.Str("id") == seg[0]);
            if (model == null) throw new ApiError(404, "Model " + seg[0] + " not found");
            string version = null;
            int i = 1;
            if (seg.Length > 2 && seg[1] == "versions")
            {
                version = seg[2];
                if (!model.List("versions").Contains(version))
                    throw new ApiError(404, "Version " + version + " of model " + seg[0] + " not found");
                i = 3;
            }
            string[] rest = seg.Skip(i).ToArray();
            string route = rest.Length == 3 && rest[0] == "mcs" ? "mcs/*/" + rest[2]
                : rest.Length == 3 && rest[0] == "kpis" ? "kpis/" + rest[1] + "/*" : string.Join("/", rest);
            switch (route)
            {
                case "mcs": return ContextsJson(model, version);
                case "mcs/*/metrics": return MetricsJson(model, version, Context(model, rest[1]));
                case "mcs/*/instances": return InstancesJson(model, version, Context(model, rest[1]), q, body);
                case "kcs":
                    return model.List("kpiContexts").Cast<JObj>().Select(kc => new JObj {
                        { "Model ID", model.Str("id") }, { "Version", version ?? ALL_VERSIONS },
                        { "KPI Context ID", kc.Str("id") }, { "KPI Context Name", kc.Str("name") } }).ToList();
                case "kpis":
                    return Kpis(model).Select(k => KpiJson(model, version, k.Item1, k.Item2, q["locale"], false)).ToList();
                case "kpis/value/*":
                case "kpis/config/*":
                    var kpi = Kpis(model).FirstOrDefault(k => k.Item2.Str("id") == rest[2]);
                    if (kpi == null) throw new ApiError(404, "KPI " + rest[2] + " not found in model " + model.Str("id"));
                    return KpiJson(model, version, kpi.Item1, kpi.Item2, q["locale"], true);
            }
            throw new ApiError(404, "No such resource below model " + model.Str("id"));
        }

        // ---- models, contexts, metrics ----

        JObj ModelJson(JObj m)
        {
            return new JObj { { "Model ID", m.Str("id") }, { "Version Array", m.List("versions").Select(v =>
                new JObj { { "Version", v }, { "Model Display Name", m.Str("name") } }).ToList() } };
        }

        static IEnumerable<JObj> AllContexts(List<object> contexts)
        {
            foreach (JObj c in contexts)
            {
                yield return c;
                foreach (JObj child in AllContexts(c.List("children"))) yield return child;
            }
        }

        static JObj Context(JObj model, string mcid)
        {
            JObj c = AllContexts(model.List("contexts")).FirstOrDefault(x => x.Str("id") == mcid);
            if (c == null) throw new ApiError(404, "Monitoring context " + mcid + " not found in model " + model.Str("id"));
            return c;
        }

        object ContextsJson(JObj model, string version)
        {
            Func<JObj, JObj> mc = null;
            mc = c => new JObj { { "MCID", c.Str("id") }, { "MCName", c.Str("name") },
                { "Child MC Array", c.List("children").Cast<JObj>().Select(mc).ToList() } };
            return new JObj { { "Model ID", model.Str("id") }, { "Version", version ?? ALL_VERSIONS },
                { "MC Array", model.List("contexts").Cast<JObj>().Select(mc).ToList() } };
        }

        object MetricsJson(JObj model, string version, JObj ctx)
        {
            return new JObj { { "Localized", true }, { "Model ID", model.Str("id") }, { "Version", version ?? ALL_VERSIONS },
                { "MCID", ctx.Str("id") },
                { "Metric Array", ctx.List("metrics").Cast<JObj>().Select(m => new JObj {
                    { "Metric ID", m.Str("id") }, { "Metric Name", m.Str("name") },
                    { "Metric Type", m.Str("type") }, { "Metric Sortable", true } }).ToList() } };
        }

        // ---- instances ----

        static IEnumerable<JObj> Rows(JObj ctx, string version)
        {
            return ctx.List("instances").Cast<JObj>().Where(r => version == null || r.Str("version") == version);
        }

        static string MetricType(JObj ctx, string metric)
        {
            JObj m = ctx.List("metrics").Cast<JObj>().FirstOrDefault(x => x.Str("id") == metric);
            if (m == null) throw new ApiError(404, "Metric " + metric + " not found in monitoring context " + ctx.Str("id"));
            return m.Str("type");
        }

        object InstancesJson(JObj model, string version, JObj ctx, NameValueCollection q, JObj body)
        {
            var all = ctx.List("metrics").Cast<JObj>().Select(m => m.Str("id")).ToList();
            var metrics = body == null ? all : body.List("Metrics").Select(Json.Text).Where(all.Contains).ToList();
            if (metrics.Count == 0) metrics = all;
            IEnumerable<JObj> rows = Rows(ctx, version);
            if (body != null)
                foreach (JObj f in body.List("Filter"))
                {
                    if (f["Enabled"] is bool && !(bool)f["Enabled"]) continue;
                    string field = f.Str("Filter Metric ID"), type = MetricType(ctx, field);
                    object value = f["Filter Value"];
                    if (value is JObj)
                        rows = rows.Where(r => InPeriod((JObj)value, Key(type, r[field]))).ToList();
                    else
                        rows = rows.Where(r => Match(type, r[field], f.Str("Filter Operator"),
                            value as List<object> ?? new List<object> { value }, f["Filter Operator Case Sensitive"] as bool? == true)).ToList();
                }
            var sorted = rows.OrderBy(r => (decimal)r["id"]).ToList();
            int page, size;
            var shown = Page(sorted, q, out page, out size);
            var children = ctx.List("children").Cast<JObj>().ToList();
            return new JObj { { "Model ID", model.Str("id") }, { "ModelName", model.Str("name") },
                { "Version", version ?? ALL_VERSIONS }, { "MCID", ctx.Str("id") }, { "MCName", ctx.Str("name") },
                { "Record Count", sorted.Count }, { "Page Size", size }, { "Page Number", Math.Max(page, 1) },
                { "Metric ID Array", metrics },
                { "Instance Data", shown.Select(r => new JObj {
                    { "Instance ID", r.Str("id") },
                    { "Version", long.Parse(r.Str("version"), Inv) },
                    { "Metric Data", metrics.Select(m => Json.Text(r[m])).ToList() },
                    { "Children", children.Select(c => new JObj { { "Child MC ID", c.Str("id") },
                        { "Child Instance IDs", c.List("instances").Cast<JObj>()
                            .Where(x => x.Str("parent") == r.Str("id") && x.Str("version") == r.Str("version"))
                            .Select(x => (decimal)x["id"]).ToList() } }).ToList() } }).ToList() } };
        }

        // ---- data filters: values made comparable by metric type ----

        /// <summary>A metric or filter value as a comparable: decimal (numbers, durations in ms),
        /// DateTime (UTC), bool or string; null stays null.</summary>
        static object Key(string type, object v)
        {
            string s = Json.Text(v);
            if (s == null) return null;
            switch (type)
            {
                case "DECIMAL": case "INTEGER": case "COUNTER":
                    return decimal.Parse(s, NumberStyles.Float, Inv);
                case "DURATION": case "STOPWATCH-A": case "STOPWATCH-NA":
                    return s.Contains("P") ? Duration(s) : decimal.Parse(s, NumberStyles.Float, Inv);
                case "DATE": case "TIME": case "DATETIME":
                    return DateTime.Parse(s, Inv, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                case "BOOLEAN":
                    return bool.Parse(s);
                default:
                    return s;
            }
        }

        static readonly Regex DurationRx = new Regex(@"^(?:duration\(')?(-)?P(?:(\d+)Y)?(?:(\d+)M)?(?:(\d+)D)?" +
            @"(?:T(?:(\d+)H)?(?:(\d+)M)?(?:(\d+(?:\.\d+)?)S)?)?(?:'\))?$");

        /// <summary>duration('[-]PnYnMnDTnHnMnS') (DurationStruct's form) in milliseconds.</summary>
        static decimal Duration(string s)
        {
            Match m = DurationRx.Match(s.Trim());
            if (!m.Success) throw new FormatException("not a duration: " + s);
            Func<int, decimal> g = n => m.Groups[n].Success ? decimal.Parse(m.Groups[n].Value, Inv) : 0;
            decimal ms = ((((g(2) * 365 + g(3) * 30 + g(4)) * 24 + g(5)) * 60 + g(6)) * 60 + g(7)) * 1000;
            return m.Groups[1].Success ? -ms : ms;
        }

        static int Cmp(object a, object b)
        {
            return a.GetType() == b.GetType() ? ((IComparable)a).CompareTo(b) : string.CompareOrdinal(a.ToString(), b.ToString());
        }

        static bool Like(object v, object pattern, bool exact)
        {
            string rx = "^" + Regex.Escape(Json.Text(pattern)).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(Json.Text(v), rx, exact ? RegexOptions.Singleline : RegexOptions.Singleline | RegexOptions.IgnoreCase);
        }

        /// <summary>Does a metric value pass a data filter (operator and matching criteria)? Strings
        /// compare exactly when the filter is case sensitive, regardless of case otherwise.</summary>
        static bool Match(string type, object raw, string op, List<object> criteria, bool exact)
        {
            Func<object, object> fold = x => exact || !(x is string) ? x : ((string)x).ToUpperInvariant();
            object v = fold(Key(type, raw));
            bool isNull = v == null || v as string == "";
            switch (op)
            {
                case "isNull": return isNull;
                case "notNull": return !isNull;
            }
            if (v == null) return false;
            var c = criteria.Select(x => fold(Key(type, x))).Where(x => x != null).ToList();
            if (c.Count == 0) throw new FormatException("filter on " + type + " without a value");
            switch (op)
            {
                case "equals": case "inData": return c.Any(x => Cmp(v, x) == 0);
                case "notEquals": case "notInData": return !c.Any(x => Cmp(v, x) == 0);
                case "lessThan": return Cmp(v, c[0]) < 0;
                case "lessThanOrEquals": return Cmp(v, c[0]) <= 0;
                case "greaterThan": return Cmp(v, c[0]) > 0;
                case "greaterThanOrEquals": return Cmp(v, c[0]) >= 0;
                case "like": return criteria.Any(x => Like(raw, x, exact));
                case "notLike": return !criteria.Any(x => Like(raw, x, exact));
            }
            throw new FormatException("unknown filter operator " + op);
        }

        // ---- time filters (also a KPI's time period) ----

        static TimeZoneInfo Zone(string id)
        {
            try { return string.IsNullOrEmpty(id) ? TimeZoneInfo.Utc : TimeZoneInfo.FindSystemTimeZoneById(id); }
            catch (Exception) { return TimeZoneInfo.Utc; }
        }

        static DateTime Add(DateTime d, string unit, int n)
        {
            unit = unit.ToLowerInvariant();
            if (unit.StartsWith("minute")) return d.AddMinutes(n);
            if (unit.StartsWith("hour")) return d.AddHours(n);
            if (unit.StartsWith("day") || unit.StartsWith("daily")) return d.AddDays(n);
            if (unit.StartsWith("week")) return d.AddDays(7 * n);
            if (unit.StartsWith("month")) return d.AddMonths(n);
            if (unit.StartsWith("quarter")) return d.AddMonths(3 * n);
            if (unit.StartsWith("year")) return d.AddYears(n);
            throw new FormatException("unknown period " + unit);
        }

        /// <summary>The start of the period (day, week from Monday, month, quarter, year) holding d.</summary>
        static DateTime PeriodStart(DateTime d, string unit)
        {
            unit = unit.ToLowerInvariant();
            if (unit.StartsWith("hour")) return d.Date.AddHours(d.Hour);
            if (unit.StartsWith("week")) return d.Date.AddDays(-(((int)d.DayOfWeek + 6) % 7));
            if (unit.StartsWith("month")) return new DateTime(d.Year, d.Month, 1);
            if (unit.StartsWith("quarter")) return new DateTime(d.Year, (d.Month - 1) / 3 * 3 + 1, 1);
            if (unit.StartsWith("year")) return new DateTime(d.Year, 1, 1);
            Add(d, unit, 0);
            return d.Date;
        }

        /// <summary>Is a UTC time inside the time filter (fixed, rolling or repeating period)?</summary>
        static bool InPeriod(JObj f, object value)
        {
            if (value == null) return false;
            if (!(value is DateTime)) throw new FormatException("a time filter needs a DATE, TIME or DATETIME metric");
            DateTime v = (DateTime)value, now = DateTime.UtcNow, start, end;
            switch (f.Str("Time Period Method"))
            {
                case "fixedPeriod":
                    TimeZoneInfo tz = Zone(f.Str("Fixed Period Timezone"));
                    Func<string, DateTime, DateTime> at = (s, dflt) => s == null ? dflt : TimeZoneInfo.ConvertTimeToUtc(
                        DateTime.SpecifyKind(DateTime.Parse(s, Inv), DateTimeKind.Unspecified), tz);
                    start = at(f.Str("Fixed Period Start"), DateTime.MinValue);
                    end = at(f.Str("Fixed Period End"), DateTime.MaxValue);
                    return start <= v && v <= end;
                case "rollingPeriod":
                    int n = (int)decimal.Parse(f.Str("Rolling Period Quantity"), Inv);
                    return Add(now, f.Str("Rolling Period Duration"), -n) <= v && v <= now;
                case "repeatingPeriod":
                    TimeZoneInfo rz = Zone(f.Str("Repeating Period Timezone"));
                    string unit = f.Str("Repeating Period Duration");
                    DateTime cur = PeriodStart(TimeZoneInfo.ConvertTimeFromUtc(now, rz), unit);
                    bool previous = f.Str("Repeating Period Basis") == "previousPeriod";
                    start = TimeZoneInfo.ConvertTimeToUtc(previous ? Add(cur, unit, -1) : cur, rz);
                    end = previous ? TimeZoneInfo.ConvertTimeToUtc(cur, rz) : now;
                    return start <= v && (previous ? v < end : v <= end);
            }
            throw new FormatException("unknown time period method " + f.Str("Time Period Method"));
        }

        // ---- KPIs ----

        static List<Tuple<JObj, JObj>> Kpis(JObj model)
        {
            return model.List("kpiContexts").Cast<JObj>()
                .SelectMany(kc => kc.List("kpis").Cast<JObj>().Select(k => Tuple.Create(kc, k))).ToList();
        }

        /// <summary>The KPI's value: its function over its metric in the instances of the version
        /// (all versions when null) that pass its metric filters and its time period.</summary>
        static decimal? KpiValue(JObj model, string version, JObj kpi)
        {
            JObj ctx = Context(model, kpi.Str("context"));
            IEnumerable<JObj> rows = Rows(ctx, version);
            foreach (JObj f in kpi.List("filters"))
                rows = rows.Where(r => Match(MetricType(ctx, f.Str("metric")), r[f.Str("metric")],
                    f.Str("operator"), new List<object> { f["value"] }, true));
            if (kpi["period"] != null)
                rows = rows.Where(r => InPeriod((JObj)kpi["period"],
                    Key(MetricType(ctx, kpi.Str("periodMetric")), r[kpi.Str("periodMetric")])));
            string metric = kpi.Str("metric"), type = MetricType(ctx, metric);
            var present = rows.Select(r => Key(type, r[metric])).Where(x => x != null).ToList();
            if (kpi.Str("function") == "count") return present.Count;
            var values = present.Select(Convert.ToDecimal).ToList();
            switch (kpi.Str("function"))
            {
                case "sum": return values.Sum();
                case "avg": return values.Count == 0 ? (decimal?)null : Math.Round(values.Average(), 6);
                case "min": return values.Count == 0 ? (decimal?)null : values.Min();
                case "max": return values.Count == 0 ? (decimal?)null : values.Max();
            }
            throw new ApiError(500, "KPI " + kpi.Str("id") + " has an unknown function " + kpi.Str("function"));
        }

        static string Localized(decimal? v, string dataType, JObj kpi, CultureInfo ci)
        {
            if (v == null) return null;
            if (dataType == "DURATION") return TimeSpan.FromMilliseconds((double)v.Value).ToString(@"d\.hh\:mm\:ss");
            string s = v.Value.ToString("N" + (kpi.Str("precision") ?? "0"), ci);
            return kpi["currency"] != null ? s + " " + kpi.Str("currency") : s;
        }

        JObj KpiJson(JObj model, string version, JObj kc, JObj kpi, string locale, bool withValue)
        {
            JObj ctx = Context(model, kpi.Str("context"));
            string metric = kpi.Str("metric"), type = MetricType(ctx, metric);
            string dataType = kpi.Str("function") != "count" && type != null && (type == "DURATION" || type.StartsWith("STOPWATCH")) ? "DURATION" : "DECIMAL";
            CultureInfo ci = Inv;
            try { if (!string.IsNullOrEmpty(locale)) ci = new CultureInfo(locale.Replace('_', '-')); } catch (CultureNotFoundException) { }
            decimal? target = kpi["target"] == null ? (decimal?)null : (decimal)kpi["target"];
            JObj metricDef = ctx.List("metrics").Cast<JObj>().First(m => m.Str("id") == metric);
            var o = new JObj {
                { "KPI ID", kpi.Str("id") }, { "Model ID", model.Str("id") }, { "Version", version ?? ALL_VERSIONS }, { "Locale", locale },
                { "Model Display Name", model.Str("name") }, { "KPI Context ID", kc.Str("id") }, { "KPI Context Name", kc.Str("name") },
                { "KPI Display Name", kpi.Str("name") }, { "KPI Description", kpi.Str("description") }, { "KPI Origin", kpi.Str("origin") },
                { "KPI Data Type", dataType }, { "Target", Json.Text(target) }, { "Target Localized", Localized(target, dataType, kpi, ci) },
                { "KPI Range Type", kpi.Str("rangeType") ?? "actualValue" }, { "KPI Calc Method", kpi.Str("calcMethod") },
                { "Aggregated Metric ID", metric }, { "Aggregated Metric Name", metricDef.Str("name") }, { "Aggregated Metric Type", type },
                { "Aggregated Metric MC ID", ctx.Str("id") }, { "Aggregated Metric MC Name", ctx.Str("name") },
                { "Aggregated Function", kpi.Str("function") }, { "Version Aggregation", version == null ? "allVersions" : "versionSpecific" },
                { "View Access", kpi.Str("viewAccess") }, { "Format Decimal Precision", kpi.Str("precision") },
                { "Format Currency", kpi.Str("currency") }, { "Format Percentage", "false" } };
            if (kpi["period"] != null)
            {
                o.Add("Time Period Metric ID", kpi.Str("periodMetric"));
                foreach (var kv in (JObj)kpi["period"]) o.Add(kv.Key, Json.Text(kv.Value));
            }
            if (withValue)
            {
                decimal? v = KpiValue(model, version, kpi);
                o.Add("KPI Value", Json.Text(v));
                o.Add("KPI Value Localized", Localized(v, dataType, kpi, ci));
            }
            o.Add("KPI Metric Filter Array", kpi.List("filters").Cast<JObj>().Select((f, n) => new JObj {
                { "KPI Metric Filter ID", kpi.Str("id") + "_f" + (n + 1) }, { "Filter Metric ID", f.Str("metric") },
                { "Filter Metric Name", ctx.List("metrics").Cast<JObj>().First(m => m.Str("id") == f.Str("metric")).Str("name") },
                { "Filter Metric Type", MetricType(ctx, f.Str("metric")) }, { "Filter Operator", f.Str("operator") },
                { "Filter Operator Case Sensitive", "true" }, { "Filter Value", Json.Text(f["value"]) } }).ToList());
            o.Add("KPI Range Array", kpi.List("ranges").Cast<JObj>().Select(r => new JObj {
                { "KPI Range ID", r.Str("id") }, { "KPI Range Display Name", r.Str("name") },
                { "KPI Range Start Value", r.Str("start") }, { "KPI Range Start Value Localized", Localized((decimal?)r["start"], dataType, kpi, ci) },
                { "KPI Range End Value", r.Str("end") }, { "KPI Range End Value Localized", Localized((decimal?)r["end"], dataType, kpi, ci) },
                { "KPI Range Color", r.Str("color") }, { "KPI Range Icon", r.Str("icon") } }).ToList());
            return o;
        }
    }
}
