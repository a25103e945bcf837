using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;
using Fenrizo.Navione.MyNavi;

namespace MyDeviceHost
{
    /// <summary>
    /// MyDeviceHost [shellMyDevice|shellFenrizoDevice] [name=value ...]: docks the shell's "my device" page in a
    /// host window with the parameters given (defaults: the demo account and device 501 of the server stand-in;
    /// appPath/DataPath/TempPath in a folder under the temp folder).
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            string work = Path.Combine(Path.GetTempPath(), "MyDeviceHost");
            Hashtable given = new Hashtable(StringComparer.OrdinalIgnoreCase);
            given["name"] = "frmRestore";

            ShellInterface shell = new shellMyDevice();
            foreach (string arg in args)
            {
                if (arg == "shellFenrizoDevice")
                    shell = new shellFenrizoDevice();
                else if (arg.IndexOf('=') > 0)
                    given[arg.Substring(0, arg.IndexOf('='))] = arg.Substring(arg.IndexOf('=') + 1);
            }

            Application.EnableVisualStyles();
            Application.Run(new frmHost(shell, frmHost.DemoParameters(work, given)));
        }
    }
}
