using System;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// Raised after each file or folder is copied. RemainTime and ConsumptionTime are filled in
    /// by OnItemCopied before any handler sees the arguments.
    /// </summary>
    public class ItemCopiedEventArgs : EventArgs
    {
        private string _Source;
        private string _Destination;
        private long _Size;
        private int _Index;
        private int _TotalCount;
        private bool _IsFolder;
        private long _CopyFizeSize = 0;
        private long _CurrCopyFizeSize = 0;
        private long _CurrentCopyFileSize = 0;
        private long _TotlalFileSize = 0;
        private TimeSpan _RemainTime = new TimeSpan();
        private TimeSpan _ConsumptionTime = new TimeSpan();

        public ItemCopiedEventArgs(string Source, string Destination, long Size, int Index, int TotalCount, bool IsFolder,
            long CurrCopyFizeSize, long CopyFizeSize, long TotlalFileSize, long CurrentCopyFileSize)
        {
            _Source = Source;
            _Destination = Destination;
            _Index = Index;
            _Size = Size;
            _TotalCount = TotalCount;
            _IsFolder = IsFolder;
            _CopyFizeSize = CopyFizeSize;
            _TotlalFileSize = TotlalFileSize;
            _CurrCopyFizeSize = CurrCopyFizeSize;
            _CurrentCopyFileSize = CurrentCopyFileSize;
        }
        /// <summary>
        /// 当前单个文件的长度
        /// </summary>
        public Int64 CurrentCopyFileSize
        {
            get { return _CurrentCopyFileSize; }
        }
        /// <summary>
        /// 来源文件
        /// </summary>
        public string Source
        {
            get { return _Source; }
        }

        public string Destination
        {
            get { return _Destination; }
        }
        /// <summary>
        /// 大小
        /// </summary>
        public long Size
        {
            get { return _Size; }
        }
        /// <summary>
        /// 当前第几个
        /// </summary>
        public int Index
        {
            get { return _Index; }
        }
        /// <summary>
        /// 总数
        /// </summary>
        public int TotalCount
        {
            get { return _TotalCount; }
        }
        /// <summary>
        /// 标识
        /// </summary>
        public bool IsFolder
        {
            get { return _IsFolder; }
        }
        /// <summary>
        /// 拷贝文件大小
        /// </summary>
        public long CopyFizeSize
        {
            get { return _CopyFizeSize; }
        }
        /// <summary>
        /// 当前拷贝文件大小
        /// </summary>
        public long CurrCopyFizeSize
        {
            get { return _CurrCopyFizeSize; }
        }
        /// <summary>
        /// 总串联文件大小
        /// </summary>
        public long TotlalFileSize
        {
            get { return _TotlalFileSize; }
        }
        /// <summary>
        /// 剩余时间
        /// </summary>
        public TimeSpan RemainTime
        {
            get { return _RemainTime; }
            set { _RemainTime = value; }
        }
        /// <summary>
        /// 已经消耗的时间
        /// </summary>
        public TimeSpan ConsumptionTime
        {
            get { return _ConsumptionTime; }
            set { _ConsumptionTime = value; }
        }
    }
}
