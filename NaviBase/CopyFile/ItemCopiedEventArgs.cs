/*
 * Immutable progress record shared by ItemCopied and ItemFileCopied; the size field means one
 * block's bytes in the first and a whole file's length in the second. TotlalFileSize is the job
 * total from indexing, so summing CurrentCopyFileSize over ItemCopied and dividing by it gives the
 * fraction copied. Files skipped because Overwrite is off keep that fraction below 1.
 */
using System;

namespace Navi.Base.CopyFile
{
    /// <summary>
    /// 拷贝了一块数据 (ItemCopied) 或一个文件 (ItemFileCopied)
    /// </summary>
    public class ItemCopiedEventArgs : EventArgs
    {
        private string _Source;
        private string _Destination;
        private long _CurrentCopyFileSize = 0;
        private long _TotlalFileSize = 0;

        public ItemCopiedEventArgs(string Source, string Destination, long CurrentCopyFileSize, long TotlalFileSize)
        {
            _Source = Source;
            _Destination = Destination;
            _CurrentCopyFileSize = CurrentCopyFileSize;
            _TotlalFileSize = TotlalFileSize;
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
        /// 这次拷贝的字节数
        /// </summary>
        public Int64 CurrentCopyFileSize
        {
            get { return _CurrentCopyFileSize; }
        }
        /// <summary>
        /// 这次任务所有文件的总大小
        /// </summary>
        public long TotlalFileSize
        {
            get { return _TotlalFileSize; }
        }
    }
}
