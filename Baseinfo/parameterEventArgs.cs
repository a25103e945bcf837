using System;
using System.Collections;

namespace Fenrizo.Navione.Baseinfo
{
    /// <summary>
    /// Arguments of onGotoModule: the parameters for the module and a flag the host sets for the caller.
    /// </summary>
    public class parameterEventArgs : EventArgs
    {
        private bool _cancel;
        private Hashtable _parameters;

        public parameterEventArgs(bool cancel, Hashtable parameters)
        {
            _cancel = cancel;
            _parameters = parameters;
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        public Hashtable parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }
    }
}
