using System;
using System.Collections;
using System.Windows.Forms;

namespace Fenrizo.Navione.Baseinfo
{
    /// <summary>
    /// Base of a plug-in ("shell"): it keeps the host's named parameters and hosts one page (m_frmMain)
    /// inside a host control. Parameter names are looked up in any case.
    /// </summary>
    public abstract class ShellInterface
    {
        /// <summary>
        /// Names of the parameters the shell expects.
        /// </summary>
        protected string[] parameterKey;
        protected Hashtable _parameters = new Hashtable(StringComparer.OrdinalIgnoreCase);
        protected Form m_frmMain = null;

        public virtual event EventComponentEvent onComponentEvent;
        public virtual event EventGotoModule onGotoModule;

        public ShellInterface()
        {
            Init();
        }

        protected virtual void Init()
        {
        }

        public void AddParameter(string key, object value)
        {
            _parameters[key] = value;
        }

        /// <summary>
        /// Copies the parameters into the shell's settings.
        /// </summary>
        public virtual void getParameter()
        {
        }

        public virtual bool Shell(Control container)
        {
            return true;
        }

        public virtual bool ShellEvent(EventName e)
        {
            return true;
        }

        /// <summary>
        /// The parameter as text, null when it is missing.
        /// </summary>
        protected string parameterToString(string key, Hashtable p)
        {
            if (p == null || p[key] == null)
                return null;
            return p[key].ToString();
        }

        /// <summary>
        /// The parameter as a number, 0 when it is missing or not a number.
        /// </summary>
        protected int parameterToInt(string key, Hashtable p)
        {
            int ret;
            if (int.TryParse(parameterToString(key, p), out ret))
                return ret;
            return 0;
        }
    }
}
