using System;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// Raised once per folder or file found while indexing. Size is 0 for folders.
    /// </summary>
    public class ItemIndexedEventArgs : EventArgs
    {
        private string _Source;
        private long _Size;
        private int _CurrentCount;
        private bool _IsFolder;

        public ItemIndexedEventArgs(string Source, long Size, int CurrentCount, bool IsFolder)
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
