/*
 * Reports the end of indexing. FolderCount includes the starting folder, and FileCount counts each
 * filter match, so a file matched twice is counted twice.
 */
using System;

namespace Fenrizo.Navione.NaviFile
{
    public class delIndexCompleteEventArgs : EventArgs
    {
        private int _FolderCount;
        private int _FileCount;
      
        public delIndexCompleteEventArgs(int FolderCount, int FileCount)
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
