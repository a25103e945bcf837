using System;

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
    /// Appends errors to the program's day log (Navi.Base.Method.Common.SaveLog).
    /// </summary>
    public static class NavioneError
    {
        public static void SaveLog(ErrorArgs args)
        {
            Navi.Base.Method.Common.SaveLog(args.Source, args.Module, args.Level + " " + args.Action, args.Err);
        }
    }
}
