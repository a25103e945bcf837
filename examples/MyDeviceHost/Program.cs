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
            Hashtable parameters = new Hashtable(StringComparer.OrdinalIgnoreCase);
            parameters["urlHead"] = "http://www.navi-portal.example/";
            parameters["userid"] = 1001;
            parameters["username"] = "demo";
            parameters["key"] = "k-demo-1001";
            parameters["linkDeviceId"] = 501;
            parameters["sn"] = "SN0001";
            parameters["ver"] = "1.0.0";
            parameters["asn"] = "";
            parameters["binduid"] = "";
            parameters["bindusername"] = "";
            parameters["appPath"] = Path.Combine(work, "card", "NaviOne");
            parameters["DataPath"] = Path.Combine(work, "card", "NaviOne", "Data");
            parameters["TempPath"] = Path.Combine(work, "temp") + Path.DirectorySeparatorChar;
            parameters["name"] = "frmRestore";

            ShellInterface shell = new shellMyDevice();
            foreach (string arg in args)
            {
                if (arg == "shellFenrizoDevice")
                    shell = new shellFenrizoDevice();
                else if (arg.IndexOf('=') > 0)
                    parameters[arg.Substring(0, arg.IndexOf('='))] = arg.Substring(arg.IndexOf('=') + 1);
            }
            Directory.CreateDirectory((string)parameters["DataPath"]);
            Directory.CreateDirectory((string)parameters["TempPath"]);

            Application.EnableVisualStyles();
            Application.Run(new frmHost(shell, parameters));
        }
    }
}
