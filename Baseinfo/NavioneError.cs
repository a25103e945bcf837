using System;
using System.IO;
using System.Windows.Forms;

namespace Fenrizo.Navione.Baseinfo
{
    public enum ErrorLevel
    {
        Error,
        严重错误,
        提示,
        调试
    }

    /// <summary>
    /// One log entry: where it happened, the module and action, the exception (may be null).
    /// </summary>
    public class ErrorArgs : EventArgs
    {
        public string Source;
        public string Module;
        public string Action;
        public Exception Err;
        public bool isError;
        public ErrorLevel Level;

        public ErrorArgs(string source, string module, string action, Exception err, bool isError, ErrorLevel level)
        {
            this.Source = source;
            this.Module = module;
            this.Action = action;
            this.Err = err;
            this.isError = isError;
            this.Level = level;
        }
    }

    /// <summary>
    /// Appends errors to the day's log file, Log\yyyyMMdd.log beside the program.
    /// </summary>
    public static class NavioneError
    {
        private static readonly object _lock = new object();

        private static string LogFile
        {
            get { return Path.Combine(Path.Combine(Application.StartupPath, "Log"), DateTime.Now.ToString("yyyyMMdd") + ".log"); }
        }

        public static void SaveLog(ErrorArgs args)
        {
            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                    File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + args.Level + "\t" + args.Source + "\t" + args.Module + "\t" + args.Action
                        + (args.Err != null ? "\t" + args.Err.ToString().Replace(Environment.NewLine, " | ") : "") + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
