using System;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// Cancelled is true when Stop, or an error reported through DeleteError, ended the run early.
    /// </summary>
    public class DeleteCompleteEventArgs : EventArgs
    {
        private bool _Cancelled;
       
        public DeleteCompleteEventArgs(bool Cancelled)
        {
            _Cancelled = Cancelled;
        }

        public bool Cancelled
        {
            get { return _Cancelled; }
        }
    }
}
