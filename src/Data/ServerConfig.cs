using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    /// <summary>
    /// The add-in's settings, kept per user under HKEY_CURRENT_USER\Software\MonitorExcelAddin as
    /// strings. Every new object reads them (a missing value gets its default); store() writes them
    /// back. The password is kept encrypted with ProtectedData for the current user.
    /// </summary>
    public class ServerConfig
    {
        private const string KEY = "Software\\MonitorExcelAddin";

        /// <summary>
        /// Cultures the add-in knows; others fall back to their language, then to English.
        /// </summary>
        private static readonly string[] KNOWN_CULTURES = { "en", "ar", "cs", "de", "es", "fr", "he", "hu",
            "it", "ja", "ko", "pl", "pt-BR", "ru", "tr", "zh-CN", "zh-TW" };

        private string address;
        private string username;

        public string Password;
        public bool UsingPassword;
        /// <summary>
        /// Seconds to wait for the server.
        /// </summary>
        public string Timeout;
        /// <summary>
        /// Minutes between automatic refreshes.
        /// </summary>
        public string RefreshRate;
        public bool AutoRefreshActive;
        public int MaxInstances;
        public int PageSize;
        public int Retries;
        /// <summary>
        /// Logger level, 0 (none) to 4 (verbose).
        /// </summary>
        public string TraceLevel;
        public string LogFolderName;
        /// <summary>
        /// A culture name, or "default" for the system's culture.
        /// </summary>
        public string Language;

        /// <summary>
        /// Excel number formats of the metric types, applied by Sheet.Instances.formatRange.
        /// </summary>
        public string StringFormat;
        public string BooleanFormat;
        public string DecimalFormat;
        public string IntegerFormat;
        public string DateFormat;
        public string TimeFormat;
        public string DateTimeFormat;
        public string DurationFormat;

        public ServerConfig()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY))
            {
                address = read(key, "Address", "");
                username = read(key, "Username", "");
                Password = unprotect(read(key, "Password", ""));
                UsingPassword = bool.Parse(read(key, "UsingPassword", "False"));
                Timeout = read(key, "Timeout", "30");
                RefreshRate = read(key, "RefreshRate", "60");
                AutoRefreshActive = bool.Parse(read(key, "AutoRefreshActive", "False"));
                MaxInstances = int.Parse(read(key, "MaxInstances", "1000"));
                PageSize = int.Parse(read(key, "PageSize", "500"));
                Retries = int.Parse(read(key, "Retries", "3"));
                TraceLevel = read(key, "TraceLevel", "1");
                LogFolderName = read(key, "LogFolderName", Logger.LogFolderName);
                Language = read(key, "Language", "default");
            }
            loadFormats();
        }

        /// <summary>
        /// The server address; http:// is put in front when it names no scheme.
        /// </summary>
        public string Address
        {
            get { return address.Length == 0 || address.Contains("://") ? address : "http://" + address; }
            set { address = value ?? ""; }
        }

        /// <summary>
        /// The server address as entered.
        /// </summary>
        public string NonUriAddress
        {
            get { return address; }
        }

        /// <summary>
        /// True while no server address is set.
        /// </summary>
        public bool Invalid
        {
            get { return address.Length == 0; }
        }

        /// <summary>
        /// Null when no user is set, so no credentials are sent.
        /// </summary>
        public string Username
        {
            get { return username.Length == 0 ? null : username; }
            set { username = value ?? ""; }
        }

        public void loadFormats(bool defaults = false)
        {
            using (RegistryKey key = defaults ? null : Registry.CurrentUser.OpenSubKey(KEY))
            {
                StringFormat = read(key, "StringFormat", "@");
                BooleanFormat = read(key, "BooleanFormat", "General");
                DecimalFormat = read(key, "DecimalFormat", "#,##0.00");
                IntegerFormat = read(key, "IntegerFormat", "#,##0");
                DateFormat = read(key, "DateFormat", "yyyy-mm-dd");
                TimeFormat = read(key, "TimeFormat", "hh:mm:ss");
                DateTimeFormat = read(key, "DateTimeFormat", "yyyy-mm-dd hh:mm:ss");
                DurationFormat = read(key, "DurationFormat", "[hh]:mm:ss");
            }
        }

        public void store()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY))
            {
                key.SetValue("Address", address);
                key.SetValue("Username", username);
                key.SetValue("Password", Password == null || Password.Length == 0 ? "" : Convert.ToBase64String(
                    ProtectedData.Protect(Encoding.UTF8.GetBytes(Password), null, DataProtectionScope.CurrentUser)));
                key.SetValue("UsingPassword", UsingPassword.ToString());
                key.SetValue("Timeout", Timeout);
                key.SetValue("RefreshRate", RefreshRate);
                key.SetValue("AutoRefreshActive", AutoRefreshActive.ToString());
                key.SetValue("MaxInstances", MaxInstances.ToString());
                key.SetValue("PageSize", PageSize.ToString());
                key.SetValue("Retries", Retries.ToString());
                key.SetValue("TraceLevel", TraceLevel);
                key.SetValue("LogFolderName", LogFolderName);
                key.SetValue("Language", Language);
                key.SetValue("StringFormat", StringFormat);
                key.SetValue("BooleanFormat", BooleanFormat);
                key.SetValue("DecimalFormat", DecimalFormat);
                key.SetValue("IntegerFormat", IntegerFormat);
                key.SetValue("DateFormat", DateFormat);
                key.SetValue("TimeFormat", TimeFormat);
                key.SetValue("DateTimeFormat", DateTimeFormat);
                key.SetValue("DurationFormat", DurationFormat);
            }
        }

        private static string read(RegistryKey key, string name, string defaultValue)
        {
            return key == null ? defaultValue : (string)key.GetValue(name, defaultValue);
        }

        /// <summary>
        /// A password that cannot be decrypted (another user's or machine's) reads as empty.
        /// </summary>
        private static string unprotect(string stored)
        {
            if (stored.Length == 0) return "";
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(stored),
                    null, DataProtectionScope.CurrentUser));
            }
            catch (CryptographicException)
            {
                return "";
            }
        }

        /// <summary>
        /// The known culture for a culture name: the name itself, else its language (Chinese and
        /// Portuguese to their known regions), else "en".
        /// </summary>
        public static string getKnownCulture(string cultureName)
        {
            foreach (string known in KNOWN_CULTURES)
            {
                if (known.Equals(cultureName, StringComparison.OrdinalIgnoreCase)) return known;
            }
            string language = cultureName.Split('-')[0].ToLowerInvariant();
            if (language.Equals("zh"))
            {
                return cultureName.Contains("TW") || cultureName.Contains("HK") || cultureName.Contains("MO")
                    || cultureName.Contains("Hant") ? "zh-TW" : "zh-CN";
            }
            if (language.Equals("pt")) return "pt-BR";
            return Array.IndexOf(KNOWN_CULTURES, language) >= 0 ? language : "en";
        }

        /// <summary>
        /// Pixels per character for sizing buttons (Forms.Util.setButtonWidth); wider for Chinese,
        /// Japanese and Korean.
        /// </summary>
        public static int getCharSize(string knownCulture)
        {
            return knownCulture.StartsWith("zh") || knownCulture.StartsWith("ja") || knownCulture.StartsWith("ko") ? 12 : 8;
        }

        /// <summary>
        /// The server's locale parameter for a culture name, e.g. "en-US" gives "en_US"; the
        /// invariant culture gives "en".
        /// </summary>
        public static string convertCulture2Locale(string cultureName)
        {
            return cultureName.Length == 0 ? "en" : cultureName.Replace('-', '_');
        }
    }
}
