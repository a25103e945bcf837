/*
 * Shared plumbing for the library. SaveLog appends timestamped entries to a daily file under the
 * program folder. Raise invokes event handlers one by one, marshalling to a control's thread when
 * needed, and logs through SaveLog only when given a where label.
 */
using System;
using System.ComponentModel;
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
                // The lock keeps concurrent writers in this process from interleaving; any
                // failure, such as an unwritable folder, is swallowed so logging never throws.
                lock (locker)
                {
                    string dir = Path.Combine(Application.StartupPath, "log");
                    Directory.CreateDirectory(dir);
                    // When present, ex contributes its full ToString text, including the stack
                    // trace, on the following lines.
                    string text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + where + "] " + who + " " + message
                        + (ex == null ? "" : Environment.NewLine + ex) + Environment.NewLine;
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"), text, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 逐个调用订阅者：目标是控件或窗体且不在其线程时转到它的线程上 (同步 Invoke)，否则在当前线程上调用；出错时 where 不为 null 则写日志，否则忽略
        /// </summary>
        public static void Raise(Delegate handlers, string where, params object[] args)
        {
            if (handlers == null) return;
            foreach (Delegate h in handlers.GetInvocationList())
            {
                // A handler whose target is a control or form implements ISynchronizeInvoke;
                // static handlers have a null Target and run directly.
                ISynchronizeInvoke sync = h.Target as ISynchronizeInvoke;
                try
                {
                    // Invoke makes the raising thread wait until the UI thread has run the
                    // handler.
                    if (sync != null && sync.InvokeRequired)
                        sync.Invoke(h, args);
                    else
                        h.DynamicInvoke(args);
                }
                catch (Exception ex)
                {
                    // Each handler has its own try, so one failure does not skip later
                    // subscribers. DynamicInvoke wraps a handler's exception in
                    // TargetInvocationException, and that wrapper's message is what gets logged.
                    if (where != null)
                        SaveLog(where, h.Method.Name, ex.Message, ex);
                }
            }
        }
    }
}
