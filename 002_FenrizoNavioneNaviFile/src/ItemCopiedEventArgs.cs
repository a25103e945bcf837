using System;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// Raised after each file or folder is copied. RemainTime and ConsumptionTime are filled in
    /// by OnItemCopied before any handler sees the arguments.
    /// </summary>
    public class ItemCopiedEventArgs : EventArgs
    {
        private long _CopyFizeSize = 0;
        private long _TotlalFileSize = 0;
        private TimeSpan _RemainTime = new TimeSpan();
        private TimeSpan _ConsumptionTime = new TimeSpan();

        public ItemCopiedEventArgs(long CopyFizeSize, long TotlalFileSize)
        {
            _CopyFizeSize = CopyFizeSize;
            _TotlalFileSize = TotlalFileSize;
        }
        /// <summary>
        /// 拷贝文件大小
        /// </summary>
        public long CopyFizeSize
        {
            get { return _CopyFizeSize; }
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
