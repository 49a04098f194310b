/*
 * Describes one KPI as exchanged in JSON: identity, model and version, target and ranges,
 * aggregation and time-period settings, formatting and the current value, each keyed by the spaced
 * name in its attribute. Most values, numbers and dates included, travel as strings, and several
 * come in raw and localized pairs. Nested metric filters and ranges use their own contracts, and a
 * view status enum rides along. ToString and isAllVersion are the only behaviour.
 */
using System;
using System.Collections.Generic;


using System.Runtime.Serialization;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    /// <summary>
    /// container for a KPI definition
    /// </summary>
    [DataContract]
    public class KPIDefinition
    {
        /// <summary>
        /// Reordering or inserting members changes the underlying integer of each later member,
        /// which breaks any stored data that holds the status as a number.
        /// </summary>
        public enum ViewStatus { NONE, ICON2, ICON3, ICON4, ICON5, PERCENT8050, PERCENT9070, PERCENT10080 }

        [DataMember(Name = "KPI ID")]
        public String kpiid;
        [DataMember(Name = "Model ID")]
        public String modelid;
        [DataMember(Name = "Version")]
        public String versionid;
        [DataMember(Name = "Locale")]
        public String locale;
        [DataMember(Name = "Model Display Name")]
        public String modelname;
        [DataMember(Name = "KPI Context ID")]
        public String kpiContextid;
        [DataMember(Name = "KPI Context Name")]
        public String kpiContextName;
        [DataMember(Name = "KPI Display Name")]
        public String kpiName;
        [DataMember(Name = "KPI Description")]
        public String kpiDescription;
        [DataMember(Name = "KPI Origin")]
        public String kpiOrigin;
        [DataMember(Name = "KPI Data Type")]
        public String kpiDataType;
        /// <summary>
        /// Paired with kpiTargetLocalized; both are plain strings and nothing here keeps them in
        /// step.
        /// </summary>
        [DataMember(Name = "Target")]
        public String kpiTarget;
        [DataMember(Name = "Target Localized")]
        public String kpiTargetLocalized;
        [DataMember(Name = "KPI Range Type")]
        public String kpiRangeType;

        [DataMember(Name = "KPI Calc Method")]
        public String kpiCalcMethod;

        [DataMember(Name = "Aggregated Metric ID")]
        public String aggregatedMetricid;
        [DataMember(Name = "Aggregated Metric Name")]
        public String aggregatedMetricName;
        [DataMember(Name = "Aggregated Metric Type")]
        public String aggregatedMetricType;
        [DataMember(Name = "Aggregated Metric MC ID")]
        public String aggregatedMetricMCid;
        [DataMember(Name = "Aggregated Metric MC Name")]
        public String aggregatedMetricMCname;
        [DataMember(Name = "Aggregated Function")]
        public String aggregatedFunction;
        [DataMember(Name = "Version Aggregation")]
        public String versionAggregation;
        [DataMember(Name = "Time Period Metric ID")]
        public String timePeriodMetricid;
        [DataMember(Name = "Time Period Metric Name")]
        public String timePeriodMetricName;
        /// <summary>
        /// Nothing here enforces which of the repeating, rolling or fixed period fields apply; all
        /// stay independent strings.
        /// </summary>
        [DataMember(Name = "Time Period Method")]
        public String timePeriodMethod;
        [DataMember(Name = "Repeating Period Duration")]
        public String repeatingPeriodDuration;
        [DataMember(Name = "Repeating Period Basis")]
        public String repeatingPeriodBasis;
        [DataMember(Name = "Repeating Period Timezone")]
        public String repeatingPeriodTimezone;
        [DataMember(Name = "Rolling Period Duration")]
        public String rollingPeriodDuration;
        [DataMember(Name = "Rolling Period Quantity")]
        public String rollingPeriodQuantity;
        [DataMember(Name = "Fixed Period Start")]
        public String fixedPeriodStart;
        [DataMember(Name = "Fixed Period End")]
        public String fixedPeriodEnd;
        [DataMember(Name = "Fixed Period Timezone")]
        public String fixedPeriodTimezone;
        [DataMember(Name = "Calculated KPI Expression")]
        public String calculatedKPIExpression;
        [DataMember(Name = "User ID")]
        public String userid;
        [DataMember(Name = "View Access")]
        public String viewAccess;
        [DataMember(Name = "Format Decimal Precision")]
        public String formatDecimalPrecision;
        [DataMember(Name = "Format Currency")]
        public String formatCurrency;
        [DataMember(Name = "Format Percentage")]
        public String formatPercentage;
        /// <summary>
        /// As with the target, the value and its localized twin are independent strings with no
        /// parsing or validation in this class.
        /// </summary>
        [DataMember(Name = "KPI Value")]
        public String kpiValue;
        [DataMember(Name = "KPI Value Localized")]
        public String kpiValueLocalized;
        /// <summary>
        /// Like kpiRanges, this is null rather than empty when the key is missing from the input,
        /// so check before iterating.
        /// </summary>
        [DataMember(Name = "KPI Metric Filter Array")]
        public List<KPIMetricFilter> kpiMetricFilters;
        [DataMember(Name = "KPI Range Array")]
        public List<KPIRange> kpiRanges;
        /// <summary>
        /// A missing key leaves this at NONE, the enum's zero value, rather than null.
        /// </summary>
        [DataMember(Name = "Private status type")]
        public ViewStatus status;

        /// <summary>
        /// need this as when multiple elements are selected the property to distinquish has to defined
        /// </summary>        
        public bool isAllVersion()
        {
            // Equals is called on the constant, not on versionid, so a null version yields false
            // instead of throwing, provided the constant itself is non-null.
            return Constants.ALL_VERSIONS.Equals(versionid);
        }

        public override string ToString()
        {
            // Passes the whole definition, nested filters and ranges included, to
            // Util.ToJsonString.
            return Util.ToJsonString(this);            
        }
        
    }
}
