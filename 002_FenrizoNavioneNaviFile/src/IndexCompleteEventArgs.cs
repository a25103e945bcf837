using System;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// These are the totals after indexing.
    /// </summary>
    public class IndexCompleteEventArgs : EventArgs
    {
        private int _FolderCount;
        private int _FileCount;

        public IndexCompleteEventArgs(int FolderCount, int FileCount)
        {
            _FolderCount = FolderCount;
            _FileCount = FileCount;
        }

        public int FolderCount
        {
            get { return _FolderCount; }
        }

        public int FileCount
        {
            get { return _FileCount; }
        }
    }
}
