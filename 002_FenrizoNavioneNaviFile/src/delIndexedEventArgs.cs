/*
 * Describes one item found while indexing a delete run. For a folder, Size is 0 and CurrentCount
 * is the folder list length including the root. For a file, Size is its length and CurrentCount is
 * the number of files indexed so far.
 */
using System;

namespace Fenrizo.Navione.NaviFile
{
    public class delIndexedEventArgs : EventArgs
    {
        private string _Source;
        private long _Size;
        private int _CurrentCount;
        private bool _IsFolder;

        public delIndexedEventArgs(string Source, long Size, int CurrentCount, bool IsFolder)
        {
            _Source = Source;
            _Size = Size;
            _CurrentCount = CurrentCount;
            _IsFolder = IsFolder;
        }
        //回传
        public string Source
        {
            get { return _Source; }
        }

        public long Size
        {
            get { return _Size; }
        }

        public int CurrentCount
        {
            get { return _CurrentCount; }
        }

        public bool IsFolder
        {
            get { return _IsFolder; }
        }
    }
}
