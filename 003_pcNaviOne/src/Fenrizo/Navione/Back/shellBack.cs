/*
 * Hosts the backup page as a child form inside the given container and relays its component events
 * to the shell's own subscribers.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;

namespace Fenrizo.Navione.Back
{
    /// <summary>
    /// 主程序中的功能组件 (页面由 frmMain 的模块切换使用)：备份页面 frmBack
    /// </summary>
    public class shellBack : ShellInterface
    {
        public override event EventComponentEvent onComponentEvent;

        public override bool Shell(Control container)
        {
            // If the base check fails, nothing is created or shown.
            if (!base.Shell(container)) return false;
            // 每个组件一个页面，页面释放后再次调用时重新建立
            if (m_frmMain == null)
            {
                m_frmMain = new frmBack();
                m_frmMain.Disposed += new EventHandler(m_frmMain_Disposed);
                ((frmBack)m_frmMain).onComponentEvent += new EventComponentEvent(frmBack_onComponentEvent);
                // A Form must be non-top-level before it can be added to another control's
                // Controls collection.
                m_frmMain.TopLevel = false;
                m_frmMain.Dock = DockStyle.Fill;
                // The optional "name" parameter overrides the form's name, and when it is absent
                // the designer name stays.
                if (parameterToString("name", _parameters) != null)
                    m_frmMain.Name = parameterToString("name", _parameters);
                container.Controls.Add(m_frmMain);
                m_frmMain.BringToFront();
                m_frmMain.Show();
            }
            return true;
        }

        void m_frmMain_Disposed(object sender, EventArgs e)
        {
            m_frmMain = null;
        }

        /// <summary>
        /// Subscribed to the page in Shell, so PortStop lock and unlock requests from frmBack reach
        /// whoever listens to this shell.
        /// </summary>
        void frmBack_onComponentEvent(EventName eventName, Hashtable parameters, StatusInfo status)
        {
            if (onComponentEvent != null)
                onComponentEvent(eventName, parameters, status);
        }
    }
}
