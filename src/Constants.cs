using System;

namespace com.ibm.wbimonitor.addin.excel
{
    /// <summary>
    /// Names and values shared by the add-in: REST paths (appended to the server address), HTTP
    /// method overrides, property names kept in workbooks and sheets, limits and formats.
    /// </summary>
    public static class Constants
    {
        public const string REST_MODELS = "/rest/monitor/models";
        public const string REST_ALERTS = "/rest/monitor/alerts";
        public const string REST_SUBSCRIPTIONS = "/rest/monitor/subscriptions";
        public const string REST_USERS = "/rest/monitor/users";

        public const string GET_METHOD = "GET";
        public const string PUT_METHOD = "PUT";
        public const string DELETE_METHOD = "DELETE";

        /// <summary>
        /// The version id standing for all versions of a model.
        /// </summary>
        public const string ALL_VERSIONS = "ALL";
        /// <summary>
        /// The metric type of a column the user added to an instances table.
        /// </summary>
        public const string USER_COLUMN = "USER";

        /// <summary>
        /// Sheet custom property prefixes, followed by the table title.
        /// </summary>
        public const string INSTANCES_PROP = "MonitorInstances_";
        public const string KPIS_PROP = "MonitorKPIs_";
        /// <summary>
        /// Workbook document property names and prefixes; none is a prefix of another.
        /// </summary>
        public const string INSTANCE_FILTER = "MonitorInstanceFilter_";
        public const string ALERT_PROPERTY = "MonitorAlertView";
        public const string SERVER_ADDRESS = "MonitorServerAddress";
        public const string USING_PW = "MonitorUsingPassword";

        /// <summary>
        /// The page size of the request that reads a table's record count before a refresh.
        /// </summary>
        public const int MAX_RECORD_COUNT = 5000;
        /// <summary>
        /// Rows in an Excel worksheet.
        /// </summary>
        public const int MAX_SHEET_ROWS = 1048576;

        /// <summary>
        /// Start and end of a fixed time filter as sent to the server (culture independent).
        /// </summary>
        public const string FILTER_DATETIME_FORMAT = "yyyy'-'MM'-'dd'T'HH':'mm':'ss";
        /// <summary>
        /// Display of a version id: year, month, day, hour, minute, second (and milliseconds).
        /// </summary>
        public const string VIEW_VERSION_FORMAT = "{0}/{1}/{2} {3}:{4}:{5}";
        public const string VIEW_VERSION_FORMAT_MILLIS = "{0}/{1}/{2} {3}:{4}:{5}.{6}";
    }
}
