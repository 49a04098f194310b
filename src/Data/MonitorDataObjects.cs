/*
 * Defines the data contracts exchanged as JSON and saved in workbooks. Each DataMember Name is the
 * JSON key, often with spaces, and fields without a DataMember are left out of the JSON. Instances
 * and MonitorContextMetrics each pair a model, version and MC context with metric and filter
 * settings. Each has getPropString, which serializes a reduced copy without result data;
 * Util.putInstanceFilter splits the MonitorContextMetrics string into 250-character workbook
 * properties. InstanceFilter turns time and data filters into its own list of MetricDataFilter
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

using Microsoft.Office.Interop.Excel;
using com.ibm.wbimonitor.addin.excel.Forms;

namespace com.ibm.wbimonitor.addin.excel.Data {
    class Mapping {
        
        public static readonly string COPYRIGHT = "Copyright Fabrikam Ltd. 2008, 2010.";


        public Mapping() {

        }
    }

    /// <summary>
    /// The JSON keys differ from the field names here: the status code arrives under "Status Code".
    /// </summary>
    [DataContract]
    public class Error {
        [DataMember(Name = "Error")]
        public string error;
        [DataMember(Name = "Status Code")]
        public int statusCode;
    }

    /// <summary>
    /// Holds one page of situations: the page size and number sit beside the list of situations on
    /// that page.
    /// </summary>
    [DataContract]
    public class BusinessSituations {
        [DataMember(Name = "Page Size")]
        public int pageSize;
        [DataMember(Name = "Page Number")]
        public int pageNumber;
        [DataMember(Name = "Record Count")]
        public int recordCount;
        [DataMember(Name = "BusinessSituationArray")]
        public List<BusinessSituation> situations;
    }

    [DataContract]
    public class BusinessSituation {

        [DataMember(Name = "Model ID")]
        public string ModelID;
        [DataMember(Name = "Version")]
        public string Version;
        [DataMember(Name = "ID")]
        public string ID;
        [DataMember(Name = "Modeled")]
        public bool Modeled;
        [DataMember(Name = "Description")]
        public string Description;
        [DataMember(Name = "Name")]
        public string Name;
        [DataMember(Name = "Creation Timestamp")]
        public string createTime;
        [DataMember(Name = "User ID")]
        public string UserID;
        [DataMember(Name = "View Access")]
        public int ViewAccess;
        [DataMember(Name = "State")]
        public string State;
        [DataMember(Name = "Permission")]
        public string Permission;
        [DataMember(Name = "Alert Subscription Array")]
        public List<Subscription> subscriptionList;
        [DataMember(Name = "TriggerArray")]
        public List<Trigger> triggerList;

    }


	/// <summary>
	/// Object used to send instance queries and read responses.  This class is 
	/// used for both.  We will often send a query without all these properties and
	/// will get a response with all of them filled in except the version number which is
	/// in the send and in the each instance result, but not in the collection we are looking to work with.
	/// </summary>
    [DataContract]
    public class Instances {
        /// <summary>
        /// When DataContractJsonSerializer builds this object, field initializers are not run. A
        /// response lacking these keys therefore leaves localized false and maxInstances 0, not the
        /// values set here.
        /// </summary>
        [DataMember(Name = "Private allVersions")]
        public bool allVersions = false;

        [DataMember(Name = "Model ID")]
        public String modelid;
        [DataMember(Name = "ModelName")]
        public string modelname;
        [DataMember(Name = "Version")]
        public String versionid;
        [DataMember(Name = "Private localized")]
        public bool localized = true;
        [DataMember(Name = "Record Count")]
        public int recordCount;
        [DataMember(Name = "MCID")]
        public String mcid;
        [DataMember(Name = "MCName")]
        public string mcname;
        [DataMember(Name = "Instance Data")]
        public List<Instance> instances;
        [DataMember(Name = "Metric ID Array")]
        public List<String> metricNames;
        [DataMember(Name = "MaxInstances")]
        public int maxInstances = -1;
        [DataMember(Name = "Page Size")]
        public int pageSize;
        [DataMember(Name = "Page Number")]
        public int pageNumber;
		[DataMember(Name = "Private userMetricNames")]
		public List<DisplayName> userMetricNames;

		/// <summary>
		/// These four fields carry no DataMember, so the worksheet, range and in-use state stay in
		/// memory only and never reach the JSON.
		/// </summary>
		public bool inUse;
		public List<DisplayName> userDeleteMetricNames;
		public Worksheet sheet;
		public Range range;
		[DataMember(Name = "Private userTitle")]
		public string userTitle;
		[DataMember(Name = "Private dataFilters")]
		public List<MetricDataFilter> dataFilters;
		[DataMember(Name = "Private metricTimeFilter")]
		public MetricTimeFilter metricTimeFilter;
		[DataMember(Name = "Private lastUpdate")]
		public long lastUpdate;

		/// <summary>
		/// Returns the dataName of each user metric, in list order. It returns an empty list, never
		/// null, when userMetricNames is unset; for names A and B it gives [A.dataName,
		/// B.dataName].
		/// </summary>
		public List<String> getMetrics() {
			List<String> metrics = new List<string>();
			if (userMetricNames != null) {
				foreach (DisplayName dn in userMetricNames) {
					metrics.Add(dn.dataName);
				}
			}
			return metrics;
		}

        public override string ToString() {
            return Util.ToJsonString(this);
        }

        /// <summary>
        /// Builds a fresh Instances holding only the query settings and serializes that, so
        /// instance rows, recordCount, metricNames and paging fields stay out of the string. The
        /// list and filter fields are assigned by reference, not copied.
        /// </summary>
        public string getPropString() {
            Instances i = new Instances();
            i.allVersions = this.allVersions;
            i.modelid = this.modelid;
            i.modelname = this.modelname;
            i.versionid = this.versionid;
            i.mcid = this.mcid;
            i.mcname = this.mcname;
            i.userTitle = this.userTitle;
            i.localized = this.localized;
            i.maxInstances = this.maxInstances;
            i.userMetricNames = this.userMetricNames;
            i.dataFilters = this.dataFilters;
			i.metricTimeFilter = this.metricTimeFilter;
			i.lastUpdate = this.lastUpdate;
            return Util.ToJsonString(i);
        }

        /// <summary>
        /// Copies the context, title, localization and row limit, and builds a new userMetricNames
        /// list from DisplayName.getCopy of each entry. Adding or removing entries on the copy's
        /// list leaves the original list unchanged. allVersions, dataFilters, metricTimeFilter and
        /// lastUpdate are not copied and keep their defaults: false, null, null and 0.
        /// </summary>
        public Instances getCopy() {
            Instances i = new Instances();
            i.modelid = modelid;
            i.modelname = modelname;
            i.versionid = versionid;
            i.mcid = mcid;
            i.mcname = mcname;
            i.userTitle = userTitle;
            i.localized = localized;
            i.maxInstances = maxInstances;
            if (userMetricNames != null) {
                List<DisplayName> newUserMetricNames = new List<DisplayName>();
                foreach (DisplayName dn in userMetricNames) {
                    newUserMetricNames.Add(dn.getCopy());
                }
                i.userMetricNames = newUserMetricNames;
            }
            return i;
        }
    }
	[DataContract]
    public class Instance {
        [DataMember(Name = "Children")]
        public List<Child> children;
        [DataMember(Name = "Instance ID")]
        public String instanceid;
        [DataMember(Name = "Version")]
        public long version = -1;
        [DataMember(Name = "Metric Data")]
        public List<String> values;

		/// <summary>
		/// Yields the instance ID alone, or null when it is unset.
		/// </summary>
		public override string ToString() {
			return instanceid;
		}
    }

	[DataContract]
    public class Child {
        [DataMember(Name = "Child MC ID")]
        public String mcid;
        [DataMember(Name = "Child Instance IDs")]
        public List<int> childInstanceids;
	}

    /// <summary>
    /// Object to hold the simple name/value properties of the filter.  This doesn't need
    /// to be fancy for find the optimal object to serialize and deserialize in JSON.
    /// </summary>
    [DataContract]
    public class InstanceFilter {

        /// <summary>
        /// These are String.Format templates: doubled braces produce literal JSON braces, and each
        /// template ends with '&amp;' after the closing brace. For a previous period, {1} becomes
        /// "previousPeriod", giving "Repeating Period Basis":"previousPeriod".
        /// </summary>
        private String REPEATING_PERIOD = "{{\"Time Period Method\":\"repeatingPeriod\",\"Repeating Period Duration\":\"{0}\",\"Repeating Period Basis\":\"{1}\",\"Repeating Period Timezone\":\"{2}\"}}&";
        /// <summary>
        /// Quantity {0} is unquoted, so an amount of 3 is written as the JSON number 3, while every
        /// other value is a quoted string.
        /// </summary>
        private String ROLLING_PERIOD = "{{\"Time Period Method\":\"rollingPeriod\",\"Rolling Period Quantity\":{0},\"Rolling Period Duration\":\"{1}\"}}&";
        private String FIXED_TIME = "{{\"Time Period Method\":\"fixedPeriod\",\"Fixed Period Start\":\"{0}\",\"Fixed Period End\":\"{1}\",\"Fixed Period Timezone\":\"{2}\"}}&";

        [DataMember(Name = "Metrics")]
        public List<String> metrics;
		[DataMember(Name = "Filter")]
		public List<MetricDataFilter> dataFilters;

		/// <summary>
		/// Turns a time filter into an enabled MetricDataFilter on the same field, with one
		/// formatted criterion, and appends it. The dataFilters list must already exist, as
		/// addDataFilters ensures, or Add throws. A null timeFilter adds nothing.
		/// </summary>
		internal void addMetricTimeFilter(MetricTimeFilter timeFilter) {
			if (timeFilter != null) {
				MetricDataFilter filter = new MetricDataFilter();
				filter.fieldName = timeFilter.fieldName;
				filter.enabled = true;
				filter.matchingCriteria = new List<string>();
				switch (timeFilter.type) {
					// Setting the criteria to null is what the check after the switch uses to skip
					// adding this filter.
					case (MetricTimeFilter.types.noFilter): {
							filter.matchingCriteria = null; 
							break;
						}
					// The two repeating cases share one template and differ only in the basis
					// name, taken from the case's own enum value.
					case (MetricTimeFilter.types.periodInProgress): {
							filter.matchingCriteria.Add(String.Format(REPEATING_PERIOD, System.Enum.GetName(typeof(MetricTimeFilter.repeadingPeriods), timeFilter.period), System.Enum.GetName(typeof(MetricTimeFilter.types), MetricTimeFilter.types.periodInProgress), timeFilter.timezone));
						break;
						}
					case (MetricTimeFilter.types.previousPeriod): {
							filter.matchingCriteria.Add(String.Format(REPEATING_PERIOD, System.Enum.GetName(typeof(MetricTimeFilter.repeadingPeriods), timeFilter.period), System.Enum.GetName(typeof(MetricTimeFilter.types), MetricTimeFilter.types.previousPeriod), timeFilter.timezone));
						break;
						}
					case (MetricTimeFilter.types.fixedInterval): {
							// Start and end are formatted with Constants.FILTER_DATETIME_FORMAT;
							// the timezone is inserted as is.
							filter.matchingCriteria.Add(String.Format(FIXED_TIME, timeFilter.start.ToString(Constants.FILTER_DATETIME_FORMAT), 
                                timeFilter.end.ToString(Constants.FILTER_DATETIME_FORMAT), timeFilter.timezone));
						break;
						}
					case (MetricTimeFilter.types.rollingInterval): {
							filter.matchingCriteria.Add(String.Format(ROLLING_PERIOD, timeFilter.amount, System.Enum.GetName(typeof(MetricTimeFilter.periods), timeFilter.period)));
						break;
						}
				}
				// A type matched by no case keeps the empty criteria list, so it is still added,
				// with no criteria.
				if (filter.matchingCriteria != null)
					dataFilters.Add(filter);
			}
		}

		/// <summary>
		/// Creates this.dataFilters when absent, even for null input. It then appends each filter
		/// that is enabled and has both a fieldName and a fieldOperator; the others are only
		/// traced. The parameter shadows the field, hence this. on the target. Filters are
		/// appended, not merged, so a second call with the same list adds duplicates.
		/// </summary>
		internal void addDataFilters(List<MetricDataFilter> dataFilters) {
			if (this.dataFilters == null) {
				this.dataFilters = new List<MetricDataFilter>();
			}
			if (dataFilters != null) {
				foreach (MetricDataFilter filter in dataFilters) {
                    if (filter.enabled && filter.fieldName != null && filter.fieldOperator != null) {
                        this.dataFilters.Add(filter);
                    } else {
                        Logger.Trace(" Filter not added to list ::" + Util.ToJsonString(filter));
                    }
				}
			}
		}
    }

    /// <summary>
    /// The context (model + version + mc) and primary filters (which can
    /// be null if not yet specified) and the metrics object to control the
    /// columns and order of the result set.  This object is what is sent as part
    /// a put/post and returned in a get to the server to load or save a particular
    /// set of metrics.
    /// </summary>
    [DataContract]
    public class MonitorContextMetrics {
        /// <summary>
        /// maxInstances defaults to Constants.MAX_SHEET_ROWS and localized to true for objects
        /// built in code.
        /// </summary>
        [DataMember(Name = "Localized")]
        public bool localized = true;
        [DataMember(Name = "Model ID")]
        public String modelid;
        /// <summary>
        /// modelName and name have no DataMember, so they are absent from the JSON, and an object
        /// read back from it lacks them.
        /// </summary>
        public String modelName;
        [DataMember(Name = "Version")]
        public String versionid;
        [DataMember(Name = "MCID")]
        public String mcid;
        public String name;
        [DataMember(Name = "Metric Array")]
        public List<Metric> metrics;
		[DataMember(Name = "DataFilters")]
		public List<MetricDataFilter> dataFilters;
		[DataMember(Name = "MetricTimeFilter")]
		public MetricTimeFilter metricTimeFilter;
		[DataMember(Name = "UserMetrics")]
		public List<DisplayName> userMetricNames;
		[DataMember(Name = "MaxInstances")]
		public int maxInstances = Constants.MAX_SHEET_ROWS;
        
        /// <summary>
        /// Same projection as Instances.getMetrics: the dataName of each user metric, or an empty
        /// list when there are none.
        /// </summary>
        public List<String> getMetrics() {
            List<String> metrics = new List<string>();
            if (userMetricNames != null) {
                foreach (DisplayName dn in userMetricNames) {
                    metrics.Add(dn.dataName);
                }
            }
            return metrics;
        }
        
        /// <summary>
        /// Serializes a copy holding the context IDs, filters, user metrics, localization and row
        /// limit, but not the Metric array or the names. Util.putInstanceFilter stores this string
        /// under INSTANCE_FILTER plus modelid, versionid and mcid, and getInstanceFilters reads it
        /// back, so the Metric array is never restored from the workbook.
        /// </summary>
        public string getPropString() {
            MonitorContextMetrics mcm = new MonitorContextMetrics();
            mcm.modelid = this.modelid;
            mcm.versionid = this.versionid;
            mcm.mcid = this.mcid;
            mcm.dataFilters = this.dataFilters;
            mcm.metricTimeFilter = this.metricTimeFilter;
            mcm.userMetricNames = this.userMetricNames;
            mcm.localized = this.localized;
            mcm.maxInstances = this.maxInstances;
            return Util.ToJsonString(mcm);
        }

        /// <summary>
        /// Unlike getPropString, this serializes every DataMember, including the Metric array.
        /// </summary>
        public override string ToString() {
            return Util.ToJsonString(this);
        }
    }

    /// <summary>
    /// A specific metric (which describes any instance in question that is
    /// related to a given context).
    /// 
    /// This is used in the MonitorContextMetrics
    /// </summary>
    [DataContract]
    public class Metric {

        /// <summary>
        /// displayName is filled from the "Metric Name" key.
        /// </summary>
        [DataMember(Name = "Metric ID")]
        public String metricid;
        [DataMember(Name = "Metric Name")]
        public String displayName;
        [DataMember(Name = "Metric Type")]
        public String type;
        [DataMember(Name = "Metric Sortable")]
        public bool sortable;
    }

	[DataContract]
	public class KPIContextVersion {
		[DataMember(Name = "Model ID")]
		public string modelid;
		[DataMember(Name = "Version")]
		public String versionid;
		[DataMember(Name = "KPI Context ID")]
		public string kpiContextid;
		[DataMember(Name = "KPI Context Name")]
        public string kpiContextName;
	}
}
