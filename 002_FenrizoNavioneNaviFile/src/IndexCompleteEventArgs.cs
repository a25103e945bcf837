using System;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// Raised when indexing is complete.
    /// </summary>
    public class IndexCompleteEventArgs : EventArgs
    {
    }
}
