/*
 * Exception that records the metric type and formatter involved, keeping both when the exception
 * is serialized.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Security;

namespace com.ibm.wbimonitor.addin.excel.Exceptions {
    [Serializable]
    internal class FormattingError: Exception {
        public static readonly string COPYRIGHT = "Copyright Fabrikam Ltd. 2009.";

        string metricType;
        string formatter;
    #region Constructors

    /// <summary>
    /// Reads back the two values GetObjectData stores; the key strings must match those used there.
    /// A null info leaves both fields null.
    /// </summary>
    protected FormattingError(SerializationInfo info, StreamingContext context) : base(info, context) {
        if (info != null) {
            metricType = info.GetString("metricType");
            formatter = info.GetString("formatter");
        }
    }

    public FormattingError(string metricType, string formatter, string message, Exception innerException)
        : base(message, innerException) {

            this.metricType = metricType;
            this.formatter = formatter;
        }

    #endregion

    #region Serialization overrides

    /// <summary>
    /// Calls the base first so the message and inner exception are stored, then adds both fields
    /// under the keys the serialization constructor reads.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
        base.GetObjectData(info, context);
        if (info != null) {
            info.AddValue("metricType", metricType);
            info.AddValue("formatter", formatter);
        }
    }
    #endregion

    #region Properties        
        public String MetricType {
            get { return metricType; }
            set { metricType = value; }
        }
        public String Formatter {
            get { return formatter; }
            set { formatter = value; }
        }
    #endregion
    }
}
