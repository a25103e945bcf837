/*
 * Extends XmlUpdate with two overloads that wrap its check and download steps. One also derives a
 * local temporary folder from the server's local path, and the other ends a named program before
 * downloading.
 */
using System.Collections;
using System.IO;

namespace Navi.Control.Autoupdate
{
    /// <summary>
    /// 程序的升级：XmlUpdate 的检查与下载，另外给出临时目录，下载前关闭要更新的程序
    /// </summary>
    public class AutoUpdate : XmlUpdate
    {
        /// <summary>
        /// 获取更新的信息
        /// </summary>
        /// <param name="tempPath">返回存放升级文件的本地临时目录</param>
        /// <returns> 更新的个数，如果出错了，返回一个负数</returns>
        public int CheckUpdate(string configfile, out string updateUrl, out string serverLocalPath, out Hashtable htUpdateFile, out bool blnzip, out string tempPath, out string msg)
        {
            int count = CheckUpdate(configfile, out updateUrl, out serverLocalPath, out htUpdateFile, out blnzip, out msg);
            tempPath = serverLocalPath == "" ? "" : Path.GetDirectoryName(serverLocalPath);
            return count;
        }

        /// <summary>
        /// 关闭 mainAppExe 后开始下载
        /// </summary>
        /// <param name="mainAppExe">要关闭的程序，例如 NaviUpdate.exe</param>
        /// <returns>要大于0则成功，要小于0则失败</returns>
        public int DownFiles(string updateUrl, string tempUpdatePath, Hashtable htUpdateFile, bool blnZip, string mainAppExe, out string msg)
        {
            // The program is ended first, and the count and msg come unchanged from the base
            // download.
            KillMain(mainAppExe);
            return DownFiles(updateUrl, tempUpdatePath, htUpdateFile, blnZip, out msg);
        }
    }
}
