using System;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// Raised when the copy run has ended.
    /// </summary>
    public class CopyCompleteEventArgs : EventArgs
    {
    }
}
