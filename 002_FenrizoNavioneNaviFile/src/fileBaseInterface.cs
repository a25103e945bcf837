/*
 * An abstract base for a folder copier. It holds the source and destination folders, the file and
 * folder filters, an overwrite switch and a status that every instance shares, and it raises
 * progress events to subscribers. The filters and the overwrite switch can be changed only while
 * that shared status is Stopped. CopyFiles records the start time that OnItemCopied later uses to
 * work out elapsed and remaining time, so an override has to call base before copying. Each event
 * is delivered one handler at a time, marshalled to a handler's owning thread when its target
 * needs that, and getMD5Hash gives a file's hash as hex text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// The five handler delegates all take the sending copier and an event-args object, and the On
    /// methods below always pass this as the sender.
    /// </summary>
    public delegate void ItemIndexedEventHandler(Object sender, ItemIndexedEventArgs e);
    public delegate void IndexCompleteEventHandler(Object sender, IndexCompleteEventArgs e);
    public delegate void ItemCopiedEventHandler(Object sender, ItemCopiedEventArgs e);
    public delegate void CopyCompleteEventHandler(Object sender, CopyCompleteEventArgs e);
    public delegate void CopyErrorEventHandler(Object sender, CopyErrorEventArgs e);
    /// <summary>
    /// StatusName maps each of these values to display text. Because the field holding the status
    /// is static, one value describes every copier at once.
    /// </summary>
    public enum CopyFileStatus
    {
        /// <summary>
        /// 停止的
        /// </summary>
        Stopped,
        /// <summary>
        /// 开始的
        /// </summary>
        Started,
        /// <summary>
        /// 准备索引中
        /// </summary>
        Indexing, 
        /// <summary>
        /// 正在拷贝文件夹
        /// </summary>
        CopyingFolders ,
        /// <summary>
        /// 拷贝文件
        /// </summary>
        CopyingFiles
    }

    /// <summary>
    /// 拷贝文件的基类
    /// </summary>
    public abstract class fileBaseInterface
    {
        /// <summary>
        /// Holds the start of the current copy as ticks counted from DateTime's zero point, set by
        /// CopyFiles. Subtracting it from a later tick count gives the elapsed time.
        /// </summary>
        protected System.TimeSpan tsStart;
        /// <summary>
        /// These folder and file lists belong to each instance, unlike the static status and cancel
        /// flag.
        /// </summary>
        protected List<DirectoryInfo> _FolderSourceList = new List<DirectoryInfo>();
        /// <summary>
        /// 需要拷贝文件的列表
        /// </summary>
        protected List<FileInfo> _FileSourceList = new List<FileInfo>();
        protected long _AllFileSize=0;
        protected long _copyAllFileSize = 0;
        protected int blocks = 1024 * 800;
        protected bool _Suspend = false;
        /// <summary>
        /// The mutex is created unowned. Suspend acquires it on the calling thread and Resume
        /// releases it, so Resume has to run on the thread that called Suspend, because a Mutex can
        /// only be released by the thread that owns it.
        /// </summary>
        protected Mutex mUnique = new Mutex();

        #region 属性
        protected DirectoryInfo _Source = null;
        protected DirectoryInfo _Destination = null;
        /// <summary>
        /// 原始路径
        /// </summary>
        protected string SourceDirectory
        {
            // Returns an empty string rather than null when no source is set, so callers only need
            // to test for "".
            get { if (_Source != null) return _Source.FullName; return ""; }
            set
            {
                // If building the DirectoryInfo or reading the path root throws, for example on a
                // path with invalid characters, the exception is swallowed and _Source keeps its
                // previous value, because the assignment never happens.
                try
                {
                    if (value != null && value != "")
                    {

                        // A trailing backslash is removed, so "D:\data\" and "D:\data" give the
                        // same directory. A root such as "E:\" keeps it, since "E:" is that
                        // drive's current folder.
                        if (value.Substring(value.Length - 1, 1) == @"\" && value.Length > Path.GetPathRoot(value).Length)
                            _Source = new DirectoryInfo(value.Substring(0, value.Length - 1));
                        else
                            _Source = new DirectoryInfo(value);

                    }
                    else
                    {
                        _Source = null;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// 目标路径
        /// </summary>
        protected string AimDirectory
        {
            get { if (_Destination != null) return _Destination.FullName; return ""; }
            set
            {
                // If any DirectoryInfo constructor here throws, the catch below swallows it and
                // the previous destination is left unchanged.
                try
                {
                    // A null or empty value clears the destination. A trailing backslash is
                    // trimmed, the same as for the source, and a root keeps it.
                    if (value != null && value != "")
                    {
                        _Destination = new DirectoryInfo(value);
                        if (value.Substring(value.Length - 1, 1) == @"\" && value.Length > Path.GetPathRoot(value).Length)
                            _Destination = new DirectoryInfo(value.Substring(0, value.Length - 1));
                        else
                            _Destination = new DirectoryInfo(value);
                    }
                    else
                    {
                        _Destination = null;
                    }
                }
                catch { }
            }
        }
       
        protected List<string> _FileFilters = new List<string>();
        /// <summary>
        /// 过滤器
        /// </summary>
        public List<string> FileFilters
        {
            get { return _FileFilters; }
            set
            {
                // Because _CopierStatus is static, a copy running in any instance blocks this
                // setter on every instance.
                if (_CopierStatus != CopyFileStatus.Stopped)
                    throw new Exception("当前正在拷贝，无法设置过滤条件");
                _FileFilters = value;
            }
        }
        /// <summary>
        /// 文件夹过滤器 需要不包含的文件夹名，使用“;"分开
        /// </summary>
        protected string _FolderFilter = null;
        /// <summary>
        /// 文件夹过滤器 需要不包含的文件夹名，使用“;"分开
        /// </summary>
        public virtual string FolderFilter
        {
            get { return _FolderFilter; }
            set
            {
                // The same shared-status guard as FileFilters applies, so no instance can change
                // this while any copy is active.
                if (_CopierStatus != CopyFileStatus.Stopped)
                    throw new Exception("当前正在拷贝，无法设置过滤条件");
                _FolderFilter = value;
            }
        }
        /// <summary>
        /// 表示是否复写目标文件夹下的同名文件
        /// </summary>
        protected bool _Overwrite = true;
        /// <summary>
        /// 表示是否复写目标文件夹下的同名文件
        /// </summary>
        public bool Overwrite
        {
            get { return _Overwrite; }
            set
            {
                // The same guard applies: the setter throws unless the shared status is Stopped.
                if (_CopierStatus != CopyFileStatus.Stopped)
                    throw new Exception("当前正在拷贝，无法设置属性");
                _Overwrite = value;
            }
        }
        /// <summary>
        /// The flag is static, so a cancel request set through one copier is seen by every copier
        /// in the process.
        /// </summary>
        protected static bool _CancelCopy = false;
        /// <summary>
        /// Unlike the filters, this flag and isMD5 have no status guard, so they can be assigned
        /// while a copy is running.
        /// </summary>
        protected bool _isThread = true;
        /// <summary>
        /// 是否多线程
        /// </summary>
        public bool isThread
        {
            get { return _isThread; }
            set
            {
                _isThread = value;
            }
        }
        protected bool _isMD5 = true;
        public bool isMD5
        {
            get { return _isMD5; }
            set
            {
                _isMD5 = value;
            }
        }
        /// <summary>
        /// 表示当前拷贝工具的状态
        /// </summary>
        protected static CopyFileStatus _CopierStatus = CopyFileStatus.Stopped;
        /// <summary>
        /// 表示当前拷贝工具的状态
        /// </summary>
        public CopyFileStatus Status
        {
            get { return _CopierStatus; }
        }
        /// <summary>
        /// 表示当前的状态名称
        /// </summary>
        public string StatusName
        {
            get
            {
                // The default branch is reached only for a value outside the five defined members,
                // such as an integer cast to CopyFileStatus.
                switch (_CopierStatus)
                {
                    case CopyFileStatus.Stopped:
                        return "停止";
                    case CopyFileStatus.Started:
                        return "开始";
                    case CopyFileStatus.Indexing:
                        return "准备索引中";
                    case CopyFileStatus.CopyingFolders:
                        return "正在拷贝文件夹";
                    case CopyFileStatus.CopyingFiles:
                        return "拷贝文件";
                    default:
                        return "状态未知";
                }
            }
        }
     
        #endregion 属性
        #region 事件

        #region ItemIndexed
        /// <summary>
        /// 当一个项完成准备时激活的事件，例如当文件索引开始时激活
        /// </summary>
        public event ItemIndexedEventHandler ItemIndexed;
        /// <summary>
        /// 激活ItemIndexed事件时使用的方法。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnItemIndexed(ItemIndexedEventArgs e)
        {
            if (ItemIndexed != null)
            {
                // Each handler is called on its own, so an exception from one goes to saveLog and
                // the remaining handlers still run. When a handler's target reports
                // InvokeRequired, Invoke blocks the copying thread until the owning thread has run
                // the handler.
                foreach (Delegate d in ItemIndexed.GetInvocationList())
                {
                    ISynchronizeInvoke syncer = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(d, new object[] { this, e });
                        else
                            d.DynamicInvoke(this, e);
                    }
                    catch (Exception ex)
                    {
                        saveLog(ex);
                    }
                }
            }
        }
        #endregion ItemIndexed

        #region IndexComplete
        /// <summary>
        /// 指示文件夹的索引已经完成事件
        /// </summary>
        public event IndexCompleteEventHandler IndexComplete;
        /// <summary>
        /// 指示文件夹的索引已经完成方法
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnIndexComplete(IndexCompleteEventArgs e)
        {
            if (IndexComplete != null)
            {
                // Handlers are delivered the same way as in OnItemIndexed: one at a time,
                // marshalled where needed, with exceptions logged.
                foreach (Delegate d in IndexComplete.GetInvocationList())
                {
                    ISynchronizeInvoke syncer = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(d, new object[] { this, e });
                        else
                            d.DynamicInvoke(this, e);
                    }
                    catch (Exception ex)
                    {
                        saveLog(ex);
                    }
                }
            }
        }
        #endregion IndexComplete

        #region ItemCopied
        /// <summary>
        /// 一个项被拷贝的事件
        /// </summary>
        public event ItemCopiedEventHandler ItemCopied;
        /// <summary>
        /// 一个项被拷贝的方法
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnItemCopied(ItemCopiedEventArgs e)
        {

            if (ItemCopied != null)
            {
                // Builds now as ticks in the same form as tsStart, so the subtraction on the next
                // line gives the time since CopyFiles ran.
                TimeSpan tsToday = new TimeSpan(Convert.ToDateTime(DateTime.Now).Ticks);
                TimeSpan tsComsumption = tsToday.Subtract(tsStart);
                // Remaining seconds are the bytes left divided by the average rate so far. For
                // example, 250,000 of 1,000,000 bytes copied in 5 s gives 50,000 B/s, and 750,000
                // / 50,000 = 15 s.
                double rsTime = (e.TotlalFileSize - e.CopyFizeSize) / ((double)e.CopyFizeSize / tsComsumption.TotalSeconds);

                // When nothing has been copied yet, the rate is zero and the division gives
                // infinity, or NaN when the total is zero too, which is reported as zero
                // remaining time.
                if (double.IsInfinity(rsTime) || double.IsNaN(rsTime)) rsTime = 0;
                // The cast drops fractional seconds, so 15.8 becomes 15 s. Both times are written
                // into e before any handler sees it.
                TimeSpan ts = new TimeSpan(0, 0, (int)rsTime);
                e.RemainTime = ts;
                e.ConsumptionTime = tsComsumption;

                // Handlers are delivered the same way as in OnItemIndexed, after the time fields
                // are filled in.
                foreach (Delegate d in ItemCopied.GetInvocationList())
                {
                    ISynchronizeInvoke syncer = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(d, new object[] { this, e });
                        else
                            d.DynamicInvoke(this, e);
                    }
                    catch (Exception ex)
                    {
                        saveLog(ex);
                    }
                }
            }
        }
        
        #endregion ItemCopied

        #region ItemFileCopied
        /// <summary>
        /// 一个文件被拷贝的事件
        /// </summary>
        public event ItemCopiedEventHandler ItemFileCopied;
        /// <summary>
        /// 一个文件被拷贝的方法
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnItemFileCopied(ItemCopiedEventArgs e)
        {
            if (ItemFileCopied != null)
            {
                // This event is delivered like the others, but it adds no timing data to e.
                foreach (Delegate d in ItemFileCopied.GetInvocationList())
                {
                    ISynchronizeInvoke syncer = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(d, new object[] { this, e });
                        else
                            d.DynamicInvoke(this, e);
                    }
                    catch (Exception ex)
                    {
                        saveLog(ex);
                    }
                }
            }
        }
        #endregion ItemFileCopied

        #region CopyComplete
        /// <summary>
        /// 任务被完成被拷贝事件
        /// </summary>
        public event CopyCompleteEventHandler CopyComplete;
        /// <summary>
        /// 任务被完成被拷贝方法
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCopyComplete(CopyCompleteEventArgs e)
        {
            if (CopyComplete != null)
            {
                // Completion handlers are delivered one at a time, with exceptions logged so a
                // failing handler does not block the rest.
                foreach (Delegate d in CopyComplete.GetInvocationList())
                {
                    ISynchronizeInvoke syncer = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(d, new object[] { this, e });
                        else
                            d.DynamicInvoke(this, e);
                    }
                    catch (Exception ex)
                    {
                        saveLog(ex);
                    }
                }
            }
        }
        #endregion CopyComplete

        #region CopyError
        /// <summary>
        /// 拷贝出错事件
        /// </summary>
        public event CopyErrorEventHandler CopyError;
        /// <summary>
        /// 拷贝出错方法
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCopyError(CopyErrorEventArgs e)
        {
            if (CopyError != null)
            {
                // An exception thrown by an error handler is itself only passed to saveLog, so it
                // does not surface to the copier.
                foreach (Delegate d in CopyError.GetInvocationList())
                {
                    ISynchronizeInvoke syncer = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(d, new object[] { this, e });
                        else
                            d.DynamicInvoke(this, e);
                    }
                    catch (Exception ex)
                    {
                        saveLog(ex);
                    }
                }
            }
        }
        #endregion CopyError

        #endregion 事件

        #region 虚函数

        #region Stop 停止拷贝方法

        /// <summary>
        /// 停止拷贝方法
        /// </summary>
        public abstract void Stop();
        #endregion Stop

        #region  开始拷贝方法
        /// <summary>
        /// 开始拷贝方法
        /// </summary>
        public virtual void CopyFiles()
        {
            // Sets the reference point for OnItemCopied. If it is not set before the first
            // progress event, the elapsed time counts from DateTime's zero point.
            tsStart = new System.TimeSpan(Convert.ToDateTime(DateTime.Now).Ticks);
        }
        #endregion 开始拷贝方法

        #region 暂停
        /// <summary>
        /// 暂停拷贝方法
        /// </summary>
        public virtual void Suspend()
        {
            // The _Suspend flag keeps a second Suspend from acquiring the mutex again. Mutex is
            // re-entrant for its owner, so a second acquisition would need two releases. WaitOne
            // blocks the caller until the mutex is free, and nothing happens while the status is
            // Stopped.
            if (!_Suspend && _CopierStatus != CopyFileStatus.Stopped)
            {
                _Suspend = true;
                mUnique.WaitOne();
            }
        }
        /// <summary>
        /// 恢复拷贝方法
        /// </summary>
        public virtual void Resume()
        {
            // Releases only after a matching Suspend while a copy is active, which keeps the
            // single WaitOne balanced by a single ReleaseMutex.
            if (_Suspend && _CopierStatus != CopyFileStatus.Stopped)
            {
                _Suspend = false;
                mUnique.ReleaseMutex();
            }
        }
        #endregion 暂停

        #region Dispose 处理释放的方法
        /// <summary>
        /// 处理释放的方法
        /// </summary>
        protected virtual void Dispose()
        {
            // Only suppresses finalization. Subclasses can override this virtual method to release
            // their own resources.
            GC.SuppressFinalize(this);
        }
        #endregion Dispose

        #endregion 虚函数

        #region 公共函数

        #region saveLog 保存错误日志
        /// <summary>
        /// 保存错误日志
        /// </summary>
        /// <param name="ex"></param>
        protected void  saveLog(Exception ex)
        {

        }
        protected static void _saveLog(Exception ex)
        {

        }
        #endregion saveLog

        #region MD5检验码
        /// <summary>
        /// 返回MD5值
        /// </summary>
        /// <param name="pathName"></param>
        /// <returns></returns>
        protected string getMD5Hash(string pathName)
        {
            string strResult = "";
            string strHashData = "";

            byte[] arrbytHashValue;
            System.IO.FileStream oFileStream = null;

            // A new hasher is created on each call, so concurrent calls share no hashing state.
            System.Security.Cryptography.MD5CryptoServiceProvider oMD5Hasher = new System.Security.Cryptography.MD5CryptoServiceProvider();
            try
            {
                // FileShare.ReadWrite lets the file be opened for hashing while another process
                // still has it open for reading or writing.
                oFileStream = new System.IO.FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // ComputeHash reads the stream to its end and returns a 16-byte digest.
                arrbytHashValue = oMD5Hasher.ComputeHash(oFileStream);
                oFileStream.Close();

                // BitConverter writes each byte as two uppercase hex digits joined by dashes.
                // Removing the dashes leaves a 32-character string.
                strHashData = System.BitConverter.ToString(arrbytHashValue);
                strHashData = strHashData.Replace("-", "");
                strResult = strHashData;
            }
            catch (Exception ex)
            {
                // Closes the stream only if it was opened before the failure, for example when
                // reading fails after the open succeeded.
                if (oFileStream != null)
                    oFileStream.Close();
                saveLog(ex);
                Random ran = new Random();
                return ran.Next().ToString();

            }

            return strResult;
        }
        #endregion MD5检验码

        #endregion 公共函数
    }
}
