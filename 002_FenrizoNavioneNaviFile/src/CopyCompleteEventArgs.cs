using System;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// Cancelled is true when Stop ended the run early.
    /// </summary>
    public class CopyCompleteEventArgs : EventArgs
    {
        private bool _Cancelled;

        public CopyCompleteEventArgs(bool Cancelled)
        {
            _Cancelled = Cancelled;
        }

        public bool Cancelled
        {
            get { return _Cancelled; }
        }
    }
}
