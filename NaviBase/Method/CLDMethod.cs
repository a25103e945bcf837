/*
 * Static helpers for paths, files, web requests and a password hash, each standing alone with no
 * shared state. getHtmlInfo, DeleteFile and GetDirectoryLength report failure through their return
 * values. The other helpers let exceptions reach the caller.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Navi.Base.Method
{
    /// <summary>
    /// 文件、目录与网络的常用方法
    /// </summary>
    public class CLDMethod
    {
        /// <summary>
        /// 目录路径以 "\" 结尾 (已有分隔符时原样返回)
        /// </summary>
        public static string getDirPath(string path)
        {
            // "C:\data" becomes "C:\data\", while a path already ending in either slash is
            // returned as is, so mixed separators are not normalized.
            if (path.EndsWith("\\") || path.EndsWith("/"))
                return path;
            return path + "\\";
        }

        /// <summary>
        /// 目录不存在时创建
        /// </summary>
        public static void CreateDir(string path)
        {
            // CreateDirectory also builds any missing parent folders.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// 提交给服务器的密码：明文 (UTF-8) 的 MD5，小写十六进制
        /// </summary>
        public static string GetPassword(string password, string urlhead)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                // Each of the 16 MD5 bytes becomes two lowercase hex digits (0x0A gives "0a"), for
                // a 32-character result.
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(password)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// GET 取回页面文本 (UTF-8)，出错返回 ""
        /// </summary>
        public static string getHtmlInfo(string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    // Any failure yields an empty string, so callers cannot tell an error from an
                    // empty page.
                    return client.DownloadString(url);
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// POST 提交表单字段，按 codeName 编码取回应答文本，出错抛出
        /// </summary>
        internal static string postHtmlInfo(string url, NameValueCollection values, string codeName)
        {
            using (WebClient client = new WebClient())
            {
                // An unknown codeName throws before any request is sent; the response bytes are
                // decoded with the same encoding.
                Encoding encoding = Encoding.GetEncoding(codeName);
                client.Encoding = encoding;
                return encoding.GetString(client.UploadValues(url, "POST", values));
            }
        }

        /// <summary>
        /// 复制文件，目标存在时覆盖
        /// </summary>
        public static void CopyFileTo(string src, string dest)
        {
            // The destination folder must already exist; an existing destination file is replaced.
            File.Copy(src, dest, true);
        }

        /// <summary>
        /// 目录下 (含子目录) 所有文件的字节数；目录不存在为 0，无权读取的子目录不计
        /// </summary>
        public static long GetDirectoryLength(string path)
        {
            if (!Directory.Exists(path))
                return 0;
            long len = 0;
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                // The catch sits inside each recursive call. An unreadable subfolder contributes
                // whatever it had summed before failing, and its sibling folders are still
                // counted.
                foreach (FileInfo fi in di.GetFiles())
                    len += fi.Length;
                foreach (DirectoryInfo sub in di.GetDirectories())
                    len += GetDirectoryLength(sub.FullName);
            }
            catch (UnauthorizedAccessException)
            {
            }
            return len;
        }

        /// <summary>
        /// 删除文件；已删除或本不存在返回 true，删除失败 (如文件占用) 返回 false
        /// </summary>
        public static bool DeleteFile(string file)
        {
            try
            {
                // A missing file counts as success, so true means the file is gone afterwards.
                if (File.Exists(file))
                    File.Delete(file);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 文件改名 (移动)
        /// </summary>
        public static void ReName(string src, string dest)
        {
            // Throws if dest already exists or src is missing.
            File.Move(src, dest);
        }

        /// <summary>
        /// 删除目录及其全部内容，目录不存在时不做任何事
        /// </summary>
        public static void DeleteFolder(string path)
        {
            // Removes all contents recursively; any error during deletion propagates to the
            // caller.
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }
    }

    /// <summary>
    /// CLDMethod 的另一品牌名
    /// </summary>
    public class OBDAREXMethod : CLDMethod
    {
    }
}
