/*
 * Embeds a frmFenrizo form in a host container, or shows it as a modal dialog when no container is
 * given, and keeps it linked to the host. Shell and ShellEvent both call getParameter first, which
 * copies host parameters into Common, so the form sees current values. The form's device-count,
 * go-to-module and component events are raised again through this shell's own onComponentEvent and
 * onGotoModule events. The form reference stays in m_frmMain until the form is disposed, and the
 * next Shell call then builds a new form.
 */
using System;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;
using System.Collections;

namespace Fenrizo.Navione.MyNavi
{
    /// <summary>
    /// Shell for frmFenrizo. It copies more host parameters into Common than shellMyDevice does,
    /// and it also relays the form's own component events.
    /// </summary>
    public class shellFenrizoDevice : ShellInterface
    {

        /// <summary>
        /// Backing delegate for onComponentEvent. The relay methods below invoke it, and they skip
        /// raising the event when it is null because no handler is attached.
        /// </summary>
        private EventComponentEvent onComponentEventEvent = null;
        public override event EventComponentEvent onComponentEvent
        {
            add
            {
                this.onComponentEventEvent += new EventComponentEvent(value);
            }
            remove
            {
                this.onComponentEventEvent -= new EventComponentEvent(value);
            }
        }

        /// <summary>
        /// Backing delegate for onGotoModule, invoked only by m_frmMain_onGotoModule.
        /// </summary>
        private EventGotoModule onGotoModuleEvent = null;
        public override event EventGotoModule onGotoModule
        {
            add
            {
                this.onGotoModuleEvent += new EventGotoModule(value);
            }
            remove
            {
                this.onGotoModuleEvent -= new EventGotoModule(value);
            }
        }

        /// <summary>
        /// Sets this shell's eight parameter keys, against three in shellMyDevice.
        /// </summary>
        protected override void Init()
        {
            parameterKey =
                new string[] 
                { 
                    "urlhead", 
                    "sn", 
                    "ver" ,
                    "asn",
                    "appPath",
                    "DataPath",
                    "TempPath",
                    "key"
                };
        }

        /// <summary>
        /// Overwrites each Common member with the parameter of the same name when the string lookup
        /// returns non-null, and otherwise keeps the current Common value, so a null lookup never
        /// clears a value set earlier.
        /// </summary>
        public override void getParameter()
        {
            Common.UrlHead = parameterToString("urlHead", _parameters) != null ? 
                             parameterToString("urlHead", _parameters) : Common.UrlHead;
            Common.UrlApiHead = parameterToString("UrlApiHead", _parameters) != null ? 
                                parameterToString("UrlApiHead", _parameters) : Common.UrlApiHead;
            Common.Key = parameterToString("Key", _parameters) != null ? 
                         parameterToString("Key", _parameters) : Common.Key;

            Common.UserId = parameterToString("userid", _parameters) != null ? 
                            parameterToString("userid", _parameters) : Common.UserId;
            Common.UserName = parameterToString("username", _parameters) != null ? 
                              parameterToString("username", _parameters) : Common.UserName;
            
            Common.binduid = parameterToString("binduid", _parameters) != null ? 
                             parameterToString("binduid", _parameters) : Common.binduid;
            Common.bindusername = parameterToString("bindusername", _parameters) != null ?
                                  parameterToString("bindusername", _parameters) : Common.bindusername;
            Common.Server = parameterToString("Server", _parameters) != null ? 
                            parameterToString("Server", _parameters) : Common.Server;

            // Presence is tested with the string lookup, but the stored value comes from
            // parameterToInt because linkDeviceId holds an int.
            Common.linkDeviceId = parameterToString("linkdeviceid", _parameters) != null ? 
                                  parameterToInt("linkdeviceid", _parameters) : Common.linkDeviceId;
            Common.sn = parameterToString("sn", _parameters) != null ? parameterToString("sn", _parameters) : Common.sn;
            Common.asn = parameterToString("asn", _parameters) != null ? parameterToString("asn", _parameters) : Common.asn;
            Common.ver = parameterToString("ver", _parameters) != null ? parameterToString("ver", _parameters) : Common.ver;

            Common.appPath = parameterToString("appPath", _parameters) != null ? parameterToString("appPath", _parameters) : Common.appPath;
            Common.DataPath = parameterToString("DataPath", _parameters) != null ? parameterToString("DataPath", _parameters) : Common.DataPath;
            Common.TempPath = parameterToString("TempPath", _parameters) != null ? parameterToString("TempPath", _parameters) : Common.TempPath;
        }

        /// <summary>
        /// Returns false without touching the form when base Shell returns false. Otherwise it
        /// refreshes Common, then either builds and shows the form once or, if the form already
        /// exists, calls RefreshWeb on it.
        /// </summary>
        public override bool Shell(Control container)
        {
            if (!base.Shell(container)) return false; ;
            getParameter();
            if (m_frmMain == null)
            {
                m_frmMain = new frmFenrizo();
                // Clearing m_frmMain on dispose lets a later Shell call create a fresh form rather
                // than reuse a disposed one.
                m_frmMain.Disposed += new EventHandler(m_frmMain_Disposed);
                ((frmFenrizo)m_frmMain).onDeviceChange += new EventDeviceChange(m_frmMain_onDeviceChange);
                ((frmFenrizo)m_frmMain).onGotoModule += new EventGotoModule(m_frmMain_onGotoModule);
                ((frmFenrizo)m_frmMain).onComponentEvent += new EventComponentEvent(shellFenrizoDevice_onComponentEvent);
                // WinForms will not add a top-level form to another control's Controls collection,
                // so TopLevel must be false first. Dock fill makes the form take the container's
                // whole client area.
                m_frmMain.TopLevel = false;
                m_frmMain.Dock = DockStyle.Fill;
                // The form keeps its default name unless the host supplies a non-empty name
                // parameter.
                if (parameterToString("name", _parameters) != "")
                    m_frmMain.Name = parameterToString("name", _parameters);
                if (container != null)
                {
                    container.Controls.Add(m_frmMain);
                    m_frmMain.BringToFront();
                    m_frmMain.Show();
                }
                else
                {
                    // Without a container the form is shown on its own, as a top-level dialog.
                    m_frmMain.TopLevel = true;
                    // ShowDialog blocks until the dialog closes, so Shell returns only after that.
                    m_frmMain.ShowDialog();
                }


            }
            else
                ((frmFenrizo)m_frmMain).RefreshWeb();

            return true;
        }

        void m_frmMain_Disposed(object sender, EventArgs e)
        {
            m_frmMain = null;
        }

        /// <summary>
        /// Calls the base handler and refreshes Common before acting. It returns false when no form
        /// exists, and true in every other case, including event names the switch ignores.
        /// </summary>
        public override bool ShellEvent(EventName eventName)
        {
            base.ShellEvent(eventName);


            getParameter();
            if (m_frmMain == null) return false;
            switch (eventName)
            {
                // On entry the form gets the current sn, ver and asn. On exit it gets empty
                // strings for all three.
                case EventName.InNavione:
                    ((frmFenrizo)m_frmMain).InNavione(eventName, Common.sn, Common.ver, Common.asn);
                    break;
                case EventName.OutNavione:
                    ((frmFenrizo)m_frmMain).InNavione(eventName, "", "", "");
                    break;
            }


            return true;
        }

        void m_frmMain_onGotoModule(string shellAppName, parameterEventArgs parameters)
        {
            if (onGotoModuleEvent != null)
                onGotoModuleEvent(shellAppName, parameters);
        }

        /// <summary>
        /// Passes the form's own component events on unchanged to this shell's subscribers.
        /// </summary>
        void shellFenrizoDevice_onComponentEvent(EventName EventName, Hashtable parameters, StatusInfo status)
        {
            if (onComponentEventEvent != null)
                onComponentEventEvent(EventName, parameters, status);
        }


        /// <summary>
        /// Wraps the count in a Hashtable under DeviceCount as a string (3 becomes "3") and raises
        /// it as DeviceCountChanged with a fixed StatusInfo. If there are no subscribers, the
        /// change is dropped.
        /// </summary>
        void m_frmMain_onDeviceChange(int deivceCount)
        {
            Hashtable p = new Hashtable();
            p.Add("DeviceCount", deivceCount.ToString());
            if (onComponentEventEvent != null)
                onComponentEventEvent(EventName.DeviceCountChanged, p, new StatusInfo(StatusInfo.emStatus.结束行为, "设备数量改变", false));

        }

    }
}
