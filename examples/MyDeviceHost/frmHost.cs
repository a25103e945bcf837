using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;

namespace MyDeviceHost
{
    /// <summary>
    /// A plain host: gives the shell its parameters, docks the shell's page in pnlShell and shows the shell's
    /// events in the status line. While a PortStop status locks, the host counts as busy (IsLocked).
    /// </summary>
    public partial class frmHost : Form
    {
        private readonly ShellInterface _shell;
        private StatusInfo _status = new StatusInfo(StatusInfo.emStatus.None, "", false);

        public frmHost(ShellInterface shell, IDictionary parameters)
        {
            InitializeComponent();
            _shell = shell;
            foreach (DictionaryEntry p in parameters)
                _shell.AddParameter((string)p.Key, p.Value);
            _shell.onComponentEvent += new EventComponentEvent(_shell_onComponentEvent);
            _shell.onGotoModule += new EventGotoModule(_shell_onGotoModule);
            _shell.Shell(pnlShell);
        }

        /// <summary>
        /// The demo parameters (the demo account and device 501 of the server stand-in; appPath/DataPath/TempPath in
        /// work) with the given ones (any case) over them; DataPath and TempPath are created.
        /// </summary>
        public static Hashtable DemoParameters(string work, IDictionary given)
        {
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
            foreach (DictionaryEntry p in given)
                parameters[p.Key] = p.Value;
            Directory.CreateDirectory((string)parameters["DataPath"]);
            Directory.CreateDirectory((string)parameters["TempPath"]);
            return parameters;
        }

        public ShellInterface Shell
        {
            get { return _shell; }
        }

        public bool IsLocked
        {
            get { return _status.isLock; }
        }

        void _shell_onComponentEvent(EventName eventName, Hashtable parameters, StatusInfo status)
        {
            _status = status;
            lblStatus.Text = eventName + " " + status.opCaption;
        }

        void _shell_onGotoModule(string shellAppName, parameterEventArgs args)
        {
            lblStatus.Text = "goto " + shellAppName;
        }
    }
}
