using System;
using System.Runtime.Serialization.Json;
using System.IO;

namespace com.ibm.wbimonitor.addin.excel.Data
{

	/// <summary>
	/// Utility methods for the model access classes
	/// </summary>
	public static class ModelUtil
	{
		#region Methods for transforming to and from Json Streams
		/// <summary>
		/// Creates the instances from json.
		/// </summary>
		/// <param name="s">The s.</param>
		/// <returns></returns>
		internal static Instances CreateFromJson(String s)
		{
			Logger.MethodStart();
			MemoryStream mem = new MemoryStream();
			// The string is encoded as UTF-8, the encoding the serializer reads, so text outside
			// ASCII (a title such as "Größe") survives.
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s);
			mem.Write(bytes, 0, bytes.Length);
			mem.Position = 0;
			Instances data = CreateFromJson(mem);
			Logger.MethodEnd();
            return data;
		} /* internal static Instances CreateFromJson(String s) */

		/// <summary>
		/// Used for creating the instances from json
		/// </summary>
		/// <param name="s"></param>
        /// <returns></returns>
		internal static Instances CreateFromJson(Stream s)
		{
			Logger.MethodStart();
			// Rewinds the stream, so the caller may pass a stream that has just been written
			// without seeking back. The stream must be seekable.
			s.Position = 0;
			DataContractJsonSerializer serializer =
				new DataContractJsonSerializer(typeof(Instances));
			// A direct cast is used, so JSON of the wrong type throws here instead of returning
			// null as the "as" casts in ModelAccess do.
			Instances instances = (Instances)serializer.ReadObject(s);
			Logger.MethodEnd();
			return instances;
		} /* internal static Instances CreateFromJson(Stream s) */


        /// <summary>
        /// Creates the kicp config from json.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        internal static KPIConfig CreateKPIConfigFromJson(String s)
        {
            Logger.MethodStart();
            MemoryStream mem = new MemoryStream();
            // UTF-8 here as well, so a table title or KPI name outside ASCII survives.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s);
            mem.Write(bytes, 0, bytes.Length);
            mem.Position = 0;
            KPIConfig kpiConfig = CreateKPIConfigFromJson(mem);
            Logger.MethodEnd();
            return kpiConfig;
        } /* internal static KPIConfig CreateKPIConfigFromJson(String s) */

        /// <summary>
        /// Creates the kicp config from json.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        internal static KPIConfig CreateKPIConfigFromJson(Stream s)
        {
            Logger.MethodStart();
            s.Position = 0;
            DataContractJsonSerializer serializer =
                new DataContractJsonSerializer(typeof(KPIConfig));
            KPIConfig kpiConfig = (KPIConfig)serializer.ReadObject(s);
            Logger.MethodEnd();
            return kpiConfig;
        } /* internal static KPIConfig CreateKPIConfigFromJson(Stream s) */

        /// <summary>
        /// Creates the monitor context metrics from json.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        internal static MonitorContextMetrics CreateMonitorContextMetricsFromJson(String s)
        {
            Logger.MethodStart();
            MemoryStream mem = new MemoryStream();
            // UTF-8 here as well, so localized metric names outside ASCII survive.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s);
            mem.Write(bytes, 0, bytes.Length);
            mem.Position = 0;
            MonitorContextMetrics data = CreateMonitorContextMetricsFromJson(mem);
            Logger.MethodEnd();
            return data;
        } /* internal static MonitorContextMetrics CreateMonitorContextMetricsFromJson(String s) */

        /// <summary>
        /// Creates from json.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        internal static MonitorContextMetrics CreateMonitorContextMetricsFromJson(Stream s)
        {
            Logger.MethodStart();
            s.Position = 0;
            DataContractJsonSerializer serializer =
                new DataContractJsonSerializer(typeof(MonitorContextMetrics));
            MonitorContextMetrics mcm = (MonitorContextMetrics)serializer.ReadObject(s);
            Logger.MethodEnd();
            return mcm;
        } /* internal static MonitorContextMetrics CreateMonitorContextMetricsFromJson(Stream s) */


		#endregion /* Methods for transforming to and from Json Streams */

		

	} /* public static class ModelUtil */
} /* namespace com.ibm.wbimonitor.addin.excel.Data */
