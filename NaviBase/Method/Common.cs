using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Navi.Base.Method
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static class Common
    {
        private static readonly object locker = new object();

        /// <summary>
        /// 写日志：程序目录 log\yyyyMMdd.log，每条记录时间、位置、模块、消息与异常
        /// </summary>
        public static void SaveLog(string where, string who, string message, Exception ex)
        {
            try
            {
                lock (locker)
                {
                    string dir = Path.Combine(Application.StartupPath, "log");
                    Directory.CreateDirectory(dir);
                    string text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + where + "] " + who + " " + message
                        + (ex == null ? "" : Environment.NewLine + ex) + Environment.NewLine;
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"), text, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
