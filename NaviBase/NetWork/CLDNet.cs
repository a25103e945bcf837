/*
 * Fetches the server time as text with a GET to a fixed endpoint, trimming whitespace from the
 * reply.
 */
using Navi.Base.Method;

namespace Navi.Base.NetWork
{
    /// <summary>
    /// 网络工具
    /// </summary>
    public class CLDNet
    {
        private const string timeUrl = "http://api.navi-portal.example/api.php?ac=nettime";

        /// <summary>
        /// 取服务器时间 ("yyyy-MM-dd HH:mm:ss")，失败返回 ""
        /// </summary>
        public static string getNetTime()
        {
            return CLDMethod.getHtmlInfo(timeUrl).Trim();
        }
    }
}
