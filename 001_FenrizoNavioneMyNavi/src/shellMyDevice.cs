/*
 * Hosts a frmMain form the same way shellFenrizoDevice hosts frmFenrizo. Shell builds and embeds
 * the form once, later calls use RefreshWeb, and a dispose handler clears m_frmMain. getParameter
 * copies a smaller set of host parameters into Common and skips empty strings and zero ids, so
 * earlier values survive. ShellEvent passes the linked device id to the form on entry and resets
 * the id on exit. Only device-count and go-to-module events are relayed from the form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;

namespace Fenrizo.Navione.MyNavi
{
    public class shellMyDevice : ShellInterface
    {
        /// <summary>
        /// In this class it is raised only from m_frmMain_onDeviceChange.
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
        /// Three keys here, against eight in shellFenrizoDevice.
        /// </summary>
        protected override void Init()
        {
            parameterKey =
                new string[] 
                { 
                    "urlhead", 
                    "userid", 
                    "key"
                };
        }

        /// <summary>
        /// shellFenrizoDevice tests for null, but here each string parameter replaces its Common
        /// member only when the lookup is not the empty string. UserName, the bind fields and the
        /// paths are not read.
        /// </summary>
        public override void getParameter()
        {
            Common.UrlHead = parameterToString("urlHead", _parameters) != "" ? 
                             parameterToString("urlHead", _parameters) : Common.UrlHead;
            Common.UrlApiHead = parameterToString("UrlApiHead", _parameters) != "" ? 
                                parameterToString("UrlApiHead", _parameters) : Common.UrlApiHead;
            Common.Key = parameterToString("Key", _parameters) != "" ? 
                         parameterToString("Key", _parameters) : Common.Key;

            Common.UserId = parameterToString("userid", _parameters) != "" ? 
                            parameterToString("userid", _parameters) : Common.UserId;

            Common.Server = parameterToString("Server", _parameters) != "" ? 
                            parameterToString("Server", _parameters) : Common.Server;

            // linkDeviceId is replaced only by a non-zero int, so a host value of 0 leaves an
            // existing value such as 12 in place. OutNavione in ShellEvent is the only place here
            // that resets it.
            Common.linkDeviceId = parameterToInt("linkDeviceId", _parameters) != 0  ? 
                                  parameterToInt("linkDeviceId", _parameters) : Common.linkDeviceId; 

            Common.sn = parameterToString("sn", _parameters) != "" ? parameterToString("sn", _parameters) : Common.sn;
            Common.asn = parameterToString("asn", _parameters) != "" ? parameterToString("asn", _parameters) : Common.asn;
            Common.ver = parameterToString("ver", _parameters) != "" ? parameterToString("ver", _parameters) : Common.ver;

        }
        
        /// <summary>
        /// Follows the same flow as shellFenrizoDevice.Shell, except that the form's component
        /// events are not subscribed.
        /// </summary>
        public override bool Shell(Control container)
        {
            if (!base.Shell(container)) return false; ;
            getParameter();
            if (m_frmMain == null)
            {
                m_frmMain = new frmMain();
                m_frmMain.Disposed += new EventHandler(m_frmMain_Disposed);
                ((frmMain)m_frmMain).onDeviceChange += new EventDeviceChange(m_frmMain_onDeviceChange);
                ((frmMain)m_frmMain).onGotoModule += new EventGotoModule(m_frmMain_onGotoModule);

                // TopLevel must be false before the form can be added to the container's Controls
                // collection.
                m_frmMain.TopLevel = false;
                m_frmMain.Dock = DockStyle.Fill;
                if (parameterToString("name", _parameters)!="")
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
                    // ShowDialog blocks until the dialog closes.
                    m_frmMain.ShowDialog();
                }


            }
            else
                ((frmMain)m_frmMain).RefreshWeb();

            return true;
        }

        void m_frmMain_Disposed(object sender, EventArgs e)
        {
            m_frmMain = null;
        }

        /// <summary>
        /// Always returns true, even when no form exists, unlike the Fenrizo shell.
        /// </summary>
        public override bool ShellEvent(EventName eventName)
        {
            base.ShellEvent(eventName);

            getParameter();
            switch (eventName) 
            {
                case EventName.InNavione:
                    // On entry the form receives linkDeviceId as text, so 12 becomes "12".
                    if (m_frmMain != null)
                        ((frmMain)m_frmMain).InNavione(Common.linkDeviceId.ToString());
                    break;
                case EventName.OutNavione:
                    // The id is zeroed before the form check, so Common is reset even when no form
                    // is open. The form then gets an empty id string.
                    Common.linkDeviceId = 0;
                    if (m_frmMain != null)
                        ((frmMain)m_frmMain).InNavione("");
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
        /// Uses the same relay as shellFenrizoDevice: the count goes out as a string under
        /// DeviceCount in a DeviceCountChanged component event, and nothing is raised without
        /// subscribers.
        /// </summary>
        void m_frmMain_onDeviceChange(int deivceCount)
        {
            Hashtable p=new Hashtable();
            p.Add("DeviceCount",deivceCount.ToString());
            if(onComponentEventEvent!=null)
                onComponentEventEvent(EventName.DeviceCountChanged,p,new StatusInfo(StatusInfo.emStatus.结束行为,"设备数量改变",false));

        }

    }
}
