using System.Configuration;

namespace DesktopCardService
{
    /// <summary>
    /// The program's settings, read from the appSettings of App.config.
    /// </summary>
    internal static class Config
    {
        public static bool UseProxy = GetBool("UseProxy");
        public static string ProxyAddr = GetString("ProxyAddr");
        public static int ProxyPort = GetInt("ProxyPort");
        public static string ProxyUser = GetString("ProxyUser");
        public static string ProxyPass = GetString("ProxyPass");

        /// <summary>Model names of the supported tokens, separated by ';'.</summary>
        public static string CardModels = GetString("CardModels");

        /// <summary>The PKCS#11 library that talks to the cards.</summary>
        public static string Pkcs11Library = GetString("Pkcs11Library");

        static string GetString(string name)
        {
            return ConfigurationManager.AppSettings[name] ?? "";
        }

        static bool GetBool(string name)
        {
            bool.TryParse(GetString(name), out bool value);
            return value;
        }

        static int GetInt(string name)
        {
            int.TryParse(GetString(name), out int value);
            return value;
        }
    }
}
