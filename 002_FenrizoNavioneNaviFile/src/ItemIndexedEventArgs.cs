using System;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// Raised once per folder or file found while indexing.
    /// </summary>
    public class ItemIndexedEventArgs : EventArgs
    {
    }
}
