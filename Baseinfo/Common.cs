/*
 * Static settings shared by all shells in the process. Each holds its empty or zero default until
 * assigned, so anything read before the host's parameters are copied in sees those defaults.
 */
namespace Fenrizo.Navione.Baseinfo
{
    /// <summary>
    /// Settings the shells take from the host's parameters (ShellInterface.getParameter).
    /// TempPath ends with "\", appPath does not.
    /// </summary>
    public static class Common
    {
        public static string UrlHead = "";
        public static string UrlApiHead = "";
        public static string Key = "";
        public static string UserId = "";
        public static string UserName = "";
        public static string binduid = "";
        public static string bindusername = "";
        public static string Server = "";
        public static int linkDeviceId = 0;
        public static string sn = "";
        public static string asn = "";
        public static string ver = "";
        public static string appPath = "";
        public static string DataPath = "";
        public static string TempPath = "";
        /// <summary>
        /// SOFTVER and linkDeviceId are the only fields not starting as an empty string;
        /// linkDeviceId stays 0 until set.
        /// </summary>
        public static string SOFTVER = "1.0.1.14";
        public static bool isDebug = false;
    }
}
