using System;
using System.Collections;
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
