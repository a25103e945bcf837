/*
 * Deletes a folder tree in three phases, either on a worker thread or on the caller's thread,
 * depending on isThread. Delete normalizes the path into _Source and calls DeleteFolder, which
 * resets the counters and runs DoWork. DoWork indexes every subfolder breadth-first and every
 * matching file, deletes the files, then removes the folders deepest first. Progress, errors and
 * completion are reported through five events, each raised by an On method that moves the call to
 * a handler's thread when needed. Suspend, Resume and Stop steer a running DoWork through a shared
 * mutex gate, the _CancelDelete flag and a thread abort, while Status tracks the current phase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Fenrizo.Navione.NaviFile.Properties;

namespace Fenrizo.Navione.NaviFile
{
    public class FileDelete
    {
        /// <summary>
        /// 取消操作
        /// </summary>
        protected bool _CancelDelete = false;
        /// <summary>
        /// 拷贝状态
        /// </summary>
        protected CopyFileStatus _CopierStatus = CopyFileStatus.Stopped;
        /// <summary>
        /// 用于记录当前程序开始运行时间
        /// </summary>
        protected TimeSpan tsStart;

        /// <summary>
        /// The worker thread of the current run; it is null before the first threaded run and after
        /// Stop. Delete checks IsAlive on it to decide whether it may reset Status to Stopped.
        /// </summary>
        private Thread m_th;


        #region Events

        /// <summary>
        /// Every event is raised from the thread running DoWork. A handler whose target is a
        /// control is run on that control's thread, and the worker waits until that handler
        /// returns.
        /// </summary>
        public event DelIndexedEventHandler ItemIndexed;
        public event DelIndexCompleteEventHandler IndexComplete;
        public event DeleteCompleteEventHandler DeleteComplete;
        public event DeleteErrorEventHandler DeleteError;
        public event ItemDeledEventHandler ItemDeled;

        #endregion Events
        #region Properties

        #region Public

        /// <summary>
        /// 删除状态
        /// </summary>
        public CopyFileStatus Status
        {
            // DoWork moves this through Started, Indexing, CopyingFiles and CopyingFolders, and
            // its finally sets it back to Stopped; Stop also sets Stopped at once.
            get { return _CopierStatus; }
        }

        #endregion Public

        #region Protected

        /// <summary>
        /// Holds the source folder and every folder found under it, in breadth-first order. It
        /// serves as the work queue while indexing and is walked backwards when folders are
        /// removed.
        /// </summary>
        protected List<DirectoryInfo> _FolderSourceList = new List<DirectoryInfo>();
        /// <summary>
        /// Every file a filter matched, in indexing order; the file phase deletes them in this same
        /// order.
        /// </summary>
        protected List<FileInfo> _FileSourceList = new List<FileInfo>();
        /// <summary>
        /// _AllFileSize sums the lengths of indexed files, and _copyAllFileSize sums the lengths of
        /// files deleted so far. Both are passed to ItemDeled for progress and the remaining-time
        /// estimate.
        /// </summary>
        protected long _AllFileSize = 0;
        protected long _copyAllFileSize = 0;
        /// <summary>
        /// True between Suspend and Resume, or until Stop. It only keeps the mutex from being taken
        /// or released twice; the mutex itself is what pauses the worker.
        /// </summary>
        protected bool _Suspend = false;
        /// <summary>
        /// 单例
        /// </summary>
        protected System.Threading.Mutex mUnique = new System.Threading.Mutex();

        /// <summary>
        /// Returns or sets the source Drive
        /// </summary>
        protected string SourceDirectory
        {
            // Gives an empty string rather than null when no source is set.
            get { if (_Source != null) return _Source.FullName; else return ""; }
            set
            {

                try
                {
                    // One trailing backslash is trimmed, so "C:\Data\" becomes "C:\Data"; a root such
                    // as "E:\" keeps it, since "E:" is that drive's current folder. Null or
                    // empty clears the source. If DirectoryInfo throws on an invalid path, the
                    // error is swallowed and _Source keeps its old value.
                    if (value != null && value != "")
                    {
                        if (value.Substring(value.Length - 1, 1) == "\\" && value.Length > Path.GetPathRoot(value).Length)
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
        /// 删除来源
        /// </summary>
        protected DirectoryInfo _Source = null;
        /// <summary>
        /// 过滤 *.* 得到的不一定是所有东西
        /// </summary>
        protected string _FolderFilter = null;
        /// <summary>
        /// 文件(文件夹)合法性过滤代码
        /// </summary>
        protected List<string> _FileFilters = new List<string>();

        /// <summary>
        /// True makes DeleteFolder start DoWork on a new thread and return at once. False runs
        /// DoWork on the caller's thread, so Delete returns only after DeleteComplete has been
        /// raised.
        /// </summary>
        protected bool _isThread = true;

        #endregion Protected

        #region Public

        /// <summary>
        /// 过滤 *.* 得到的不一定是所有东西
        /// </summary>
        public virtual string FolderFilter
        {
            get { return _FolderFilter; }
            set
            {
                // The filter can be set only while Stopped, but DeleteFolder overwrites it with
                // "*" at the start of every folder run.
                if (_CopierStatus != CopyFileStatus.Stopped)
                    throw new Exception("当前正在拷贝，无法设置过滤条件");

                _FolderFilter = value;
            }
        }

        /// <summary>
        /// 文件(文件夹)合法性过滤代码
        /// </summary>
        public List<string> FileFilters
        {
            get
            {
                return _FileFilters;
            }
            set
            {
                // The Stopped check applies only to replacing the list; items can still be added
                // through the getter at any time. A null list is replaced, and an empty list gets
                // "*" added to this same list, when DeleteFolder starts.
                if (_CopierStatus != CopyFileStatus.Stopped)
                    throw new Exception("当前正在拷贝，无法设置过滤条件");
                _FileFilters = value;
            }
        }

        public bool isThread
        {
            get { return _isThread; }
            set { _isThread = value; }
        }

        #endregion Public

        #endregion Properties

        #region Constructors

        /// <summary>
        /// tsStart is set only here, so ConsumptionTime and RemainTime in ItemDeled are measured
        /// from when this instance was created, not from the start of each run.
        /// </summary>
        public FileDelete()
        {
            //当前时间的TimeSpan
            tsStart = new TimeSpan(Convert.ToDateTime(DateTime.Now).Ticks);
        }

        #endregion Constructors

        #region protected OnMethod
        /// <summary>
        /// 通知正在索引文件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnItemIndexed(delIndexedEventArgs e)
        {
            // Each handler is called on its own, so one that throws is passed to saveLog and the
            // rest still run. A handler whose target is an ISynchronizeInvoke that needs invoking,
            // such as a Windows Forms control owned by another thread, is run synchronously on
            // that target's thread.
            if (ItemIndexed != null)
                foreach (DelIndexedEventHandler del in ItemIndexed.GetInvocationList())
                {
                    ISynchronizeInvoke invokeTarget = del.Target as ISynchronizeInvoke;
                    try
                    {
                        if (invokeTarget != null && invokeTarget.InvokeRequired)
                            invokeTarget.Invoke(del, new object[] { this, e });
                        else
                            del(this, e);
                    }
                    catch (Exception exe)
                    {
                        saveLog(exe);
                    }
                }
        }
        /// <summary>
        /// 通知索引文件完成
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnIndexComplete(delIndexCompleteEventArgs e)
        {
            // Same per-handler dispatch as OnItemIndexed.
            if (IndexComplete != null)
                foreach (DelIndexCompleteEventHandler del in IndexComplete.GetInvocationList())
                {
                    ISynchronizeInvoke invokeTarget = del.Target as ISynchronizeInvoke;
                    try
                    {
                        if (invokeTarget != null && invokeTarget.InvokeRequired)
                            invokeTarget.Invoke(del, new object[] { this, e });
                        else
                            del(this, e);
                    }
                    catch (Exception exe)
                    {
                        saveLog(exe);
                    }
                }
        }
        /// <summary>
        /// 通知删除完成
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnDeleteComplete(DeleteCompleteEventArgs e)
        {
            // Same per-handler dispatch as OnItemIndexed; this is the last event DoWork raises in
            // a run.
            if (DeleteComplete != null)
                foreach (DeleteCompleteEventHandler del in DeleteComplete.GetInvocationList())
                {
                    ISynchronizeInvoke invokeTarget = del.Target as ISynchronizeInvoke;
                    try
                    {
                        if (invokeTarget != null && invokeTarget.InvokeRequired)
                            invokeTarget.Invoke(del, new object[] { this, e });
                        else
                            del(this, e);
                    }
                    catch (Exception exe)
                    {
                        saveLog(exe);
                    }
                }
        }
        /// <summary>
        /// 通知删除出错
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnDeleteError(DeleteErrorEventArgs e)
        {
            // Same per-handler dispatch as OnItemIndexed.
            if (DeleteError != null)
                foreach (DeleteErrorEventHandler del in DeleteError.GetInvocationList())
                {
                    ISynchronizeInvoke invokeTarget = del.Target as ISynchronizeInvoke;
                    try
                    {
                        if (invokeTarget != null && invokeTarget.InvokeRequired)
                            invokeTarget.Invoke(del, new object[] { this, e });
                        else
                            del(this, e);
                    }
                    catch (Exception exe)
                    {
                        saveLog(exe);
                    }
                }
        }
        /// <summary>
        /// 通知删除每个项目
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnItemDeled(ItemDeledEventArgs e)
        {
            if (ItemDeled != null)
            {
                // Elapsed time is now minus tsStart. The average speed is bytes deleted divided by
                // elapsed seconds, and the remaining seconds are the bytes left divided by that
                // speed. For example, with 1000 bytes in total and 250 deleted after 5 s, the
                // speed is 50 bytes/s and the remaining time is 750 / 50 = 15 s.
                TimeSpan ts = new TimeSpan(Convert.ToDateTime(DateTime.Now).Ticks);
                TimeSpan ts2 = ts.Subtract(tsStart);
                //平均速度
                double time = (e.TotlalFileSize - e.CopyFizeSize) / ((double)e.CopyFizeSize / ts2.TotalSeconds);
                // With nothing done the speed is 0 and the division gives infinity, or NaN when the
                // total is 0 too; either is shown as 0. The int cast drops fractional seconds.
                if (double.IsInfinity(time) || double.IsNaN(time))
                    time = 0;
                TimeSpan ts3 = new TimeSpan(0, 0, ((int)time));

                // Both values are written into e before any handler runs, so every handler sees
                // the same figures. Once every indexed file has been deleted, no bytes are left
                // and RemainTime is 0.
                e.RemainTime = ts3;
                e.ConsumptionTime = ts2;

                foreach (ItemDeledEventHandler del in ItemDeled.GetInvocationList())
                {
                    ISynchronizeInvoke invokeTarget = del.Target as ISynchronizeInvoke;
                    try
                    {
                        if (invokeTarget != null && invokeTarget.InvokeRequired)
                            invokeTarget.Invoke(del, new object[] { this, e });
                        else
                            del(this, e);
                    }
                    catch (Exception exe)
                    {
                        saveLog(exe);
                    }
                }
            }

        }

        #endregion protected OnMethod

        #region Public
        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="sourceDirectory">来源文件夹全名</param>
        public bool Delete(string sourceDirectory)
        {
            // An empty or missing path counts as nothing to delete and gives true. Null also
            // reaches the Exists check, which gives false for it, so null returns true as well.
            try
            {
                if (sourceDirectory == "")
                    return true;
                if (!Directory.Exists(sourceDirectory))
                    return true;

                // The setter normalizes the path into _Source, which DeleteFolder and DoWork read.
                SourceDirectory = sourceDirectory;
                #region 获取来源以及设置
                // FileInfo is used only for its Attributes; the Directory flag chooses between a
                // folder run and a single-file delete.
                FileInfo fileExists = new FileInfo(sourceDirectory);
                // Status is forced to Stopped so that DeleteFolder's running check passes, unless
                // this instance's worker thread is still running.
                if (m_th == null || !m_th.IsAlive)
                    _CopierStatus = CopyFileStatus.Stopped;

                if ((fileExists.Attributes & FileAttributes.Directory) != 0)
                {
                    if (!DeleteFolder())
                        return false;
                }
                else
                {
                    _CancelDelete = false;
                    DeleteFile(sourceDirectory);
                }
                #endregion


                // With isThread true, this only means the run was started, and the outcome arrives
                // through DeleteComplete. A run that DeleteFolder cannot start, because one is
                // still running, gives false.
                return true;

            }
            catch (Exception e)
            {
                // Exceptions here are logged and turned into false. Errors inside a run are
                // handled by DoWork and reported through DeleteError instead.
                saveLog(e);
                return false;
            }
        }

        /// <summary>
        /// Suspend the delete operation.
        /// </summary>
        public virtual void Suspend()
        {
            // The caller takes the unowned mutex and keeps it, so the worker blocks at its next
            // gate, which may be partway through indexing or between two deletes. Resume must be
            // called on this same thread, because only the thread that owns a Mutex can release
            // it.
            if ((!(_Suspend)) && (_CopierStatus != CopyFileStatus.Stopped))
            {
                _Suspend = true;
                mUnique.WaitOne();
            }
        }

        /// <summary>
        /// Resume the delete operation
        /// </summary>
        public virtual void Resume()
        {
            // Releasing the mutex lets the worker's pending WaitOne succeed. After Stop, _Suspend
            // is false, so this does nothing.
            if ((_Suspend) && (_CopierStatus != CopyFileStatus.Stopped))
            {
                _Suspend = false;
                mUnique.ReleaseMutex();
            }
        }

        /// <summary>
        /// Stop the delete operation
        /// </summary>
        public virtual void Stop()
        {
            // The cancel flag is set before the abort so that the worker's finally block reports
            // Cancelled as true. With no worker thread, m_th is null and the resulting exception
            // is swallowed. A pause gate that Suspend took on this thread is released after the
            // abort, so the next run's worker does not block at its first wait.
            bool suspended = _Suspend;
            _Suspend = false;
            _CancelDelete = true;
            _CopierStatus = CopyFileStatus.Stopped;

            try
            {
                m_th.Abort();
            }
            catch (ThreadStateException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                // Clearing m_th lets the next Delete see that no worker is running.
                m_th = null;
                if (suspended)
                    mUnique.ReleaseMutex();
            }
        }

        #endregion Public

        #region Private Methods
        /// <summary>
        /// Attributes are reset to Normal first because File.Delete refuses read-only files. Any
        /// failure, including a missing path that makes SetAttributes throw, gives false.
        /// </summary>
        private bool DeleteFile(string file)
        {
            try
            {
                System.IO.File.SetAttributes(file, FileAttributes.Normal);
                System.IO.File.Delete(file);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 删除文件夹(会删除其所有文件，请不要是文件夹就随便用)
        /// </summary>
        private bool DeleteFolder()
        {
            // A run is refused while Status is not Stopped, when no source is set, or when the
            // source folder no longer exists. Each of these throws and is turned into false.
            try
            {
                if (_CopierStatus != CopyFileStatus.Stopped)
                    throw new Exception("当前进程正在拷贝!");
                if (_Source == null)
                    throw new ArgumentException("拷贝来源为空");
                if (!_Source.Exists)
                    throw new IOException("拷贝来源不存在");

                // For a run the folder filter is always "*", so every subfolder is indexed. The
                // file filters decide only which files are deleted, and any file they skip keeps
                // its folder from being removed.
                _FolderFilter = "*";
                if (object.ReferenceEquals(_FileFilters, null))
                    _FileFilters = new List<string>();
                if (_FileFilters.Count == 0)
                    _FileFilters.Add("*");

                // Counters and the cancel flag are reset before the worker starts, so a Stop from
                // the previous run does not end this one; DoWork clears the flag again when it
                // begins.
                _copyAllFileSize = 0;
                _AllFileSize = 0;
                _CancelDelete = false;

                if (_isThread)
                {
                    // The thread is created without setting IsBackground, so a running delete
                    // keeps the process alive until it ends.
                    m_th = new Thread(DoWork);
                    m_th.Start();
                }
                else
                {
                    DoWork();
                }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 发生异常返回信息
        /// </summary>
        /// <param name="ex"></param>
        protected void saveLog(Exception ex)
        {
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void DoWork()
        {


            // Runs one whole pass. Its finally always sets Stopped and raises DeleteComplete,
            // whether the pass finishes, returns on cancel, fails, or is aborted by Stop.
            _CopierStatus = CopyFileStatus.Started;
            _CancelDelete = false;


            int iPos = 0;
            _FolderSourceList = new List<DirectoryInfo>();
            _FileSourceList = new List<FileInfo>();

            try
            {
                try
                {
                    _CopierStatus = CopyFileStatus.Indexing;
                    _FolderSourceList.Add(_Source);
                    // iPos walks _FolderSourceList while the subfolders found at each position are
                    // appended, so the loop ends when a pass finds no new folders. For example, a
                    // source S with children A and B, where A has a child C, gives the list S, A,
                    // B, C.
                    while (iPos < _FolderSourceList.Count)
                    {
                        // Pause gate: WaitOne blocks only while Suspend's caller holds the mutex,
                        // and the immediate release lets Suspend take it again later. The same
                        // gate and a cancel check come before each folder, each file and each
                        // delete.
                        mUnique.WaitOne();
                        mUnique.ReleaseMutex();
                        // Returning here still runs the outer finally, which reports
                        // DeleteComplete with Cancelled set to true.
                        if (_CancelDelete)
                            return;

                        //insert folders in the list
                        foreach (DirectoryInfo diSourceSubDir in _FolderSourceList[iPos].GetDirectories(_FolderFilter))
                        {
                            mUnique.WaitOne();
                            mUnique.ReleaseMutex();
                            if (_CancelDelete)
                                return;

                            _FolderSourceList.Add(diSourceSubDir);
                            OnItemIndexed(new delIndexedEventArgs(diSourceSubDir.FullName, 0, _FolderSourceList.Count, true));
                        }
                        #region 过滤文件
                        // Each filter is applied to the folder separately. A file matched by more
                        // than one filter is added once per match, and its length is counted each
                        // time.
                        using (System.Collections.Generic.List<string>.Enumerator en = _FileFilters.GetEnumerator())
                        {
                            while (en.MoveNext())
                            {
                                string FileFilter = en.Current;
                                foreach (FileInfo fileSourceFile in _FolderSourceList[iPos].GetFiles(FileFilter))
                                {
                                    mUnique.WaitOne();
                                    mUnique.ReleaseMutex();
                                    if (_CancelDelete)
                                        return;
                                    _FileSourceList.Add(fileSourceFile);
                                    OnItemIndexed(new delIndexedEventArgs(fileSourceFile.FullName, fileSourceFile.Length, _FileSourceList.Count, false));
                                    _AllFileSize += fileSourceFile.Length;
                                }
                            }
                        } 
                        #endregion
                        iPos += 1;
                    }
                    // The folder count includes the source folder itself.
                    OnIndexComplete(new delIndexCompleteEventArgs(_FolderSourceList.Count, _FileSourceList.Count));

                    //now delete the files
                    _CopierStatus = CopyFileStatus.CopyingFiles;
                    // A failure on one file is reported through DeleteError, and the loop goes on
                    // to the next file.
                    for (iPos = 0; iPos < _FileSourceList.Count; iPos++)
                    {
                        mUnique.WaitOne();
                        mUnique.ReleaseMutex();
                        if (_CancelDelete)
                            return;

                        if (_FileSourceList[iPos].Exists)
                        {
                            string destFilePath = _FileSourceList[iPos].FullName;

                            try
                            {
                                File.SetAttributes(destFilePath, FileAttributes.Normal);
                                try
                                {
                                    File.Delete(destFilePath);

                                    // Bytes are added only after a successful delete, so progress
                                    // counts deleted files only. Index is the zero-based position
                                    // in _FileSourceList.
                                    _copyAllFileSize += _FileSourceList[iPos].Length;
                                    OnItemDeled(new ItemDeledEventArgs(_FileSourceList[iPos].FullName, _FileSourceList[iPos].FullName,
                                        _FileSourceList[iPos].Length, iPos, _FileSourceList.Count, false, 0, _copyAllFileSize, _AllFileSize, 0));
                                }
                                catch (Exception ex)
                                {
                                    // A file that cannot be deleted is reported, unless Stop's
                                    // abort ended the delete.
                                    if (!_CancelDelete)
                                        OnDeleteError(new DeleteErrorEventArgs(_FileSourceList[iPos].FullName, destFilePath, ex, "删除文件出错！"));
                                }
                            }
                            catch (Exception ex)
                            {
                                // This outer catch handles a failed SetAttributes, for example on
                                // a locked path or a denied access, and reports it without
                                // checking the cancel flag.
                                OnDeleteError(new DeleteErrorEventArgs(_FileSourceList[iPos].FullName, destFilePath, ex, "删除文件出错！"));
                            }
                        }
                    }

                    #region 删除文件夹
                    _CopierStatus = CopyFileStatus.CopyingFolders;

                    {
                        // Walking the breadth-first list in reverse puts children before parents,
                        // so each folder is already empty when the non-recursive Directory.Delete
                        // reaches it. If a folder still holds anything, the delete throws, the
                        // outer catch reports it and ends the run, and the remaining folders stay.
                        for (iPos = _FolderSourceList.Count - 1; iPos >= 0; iPos--)
                        {
                            mUnique.WaitOne();
                            mUnique.ReleaseMutex();

                            if (_CancelDelete)
                                return;
                            if (_FolderSourceList[iPos].Exists)
                            {

                                Directory.Delete(_FolderSourceList[iPos].FullName);
                                // Folder events carry a size of 0 and the final file byte totals.
                                // Their Index counts down, because folders are removed from the
                                // end of the list.
                                OnItemDeled(new ItemDeledEventArgs(_FolderSourceList[iPos].FullName, _FolderSourceList[iPos].FullName,
                                                                        0, iPos, _FolderSourceList.Count, true, 0, _copyAllFileSize, _AllFileSize, 0));
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception e)
                {
                    saveLog(e);
                    // An error that is not Stop's abort is reported, and the run counts as ended
                    // early.
                    if (!_CancelDelete)
                    {
                        _CancelDelete = true;
                        // The error names the source folder, not the item that failed; the
                        // exception holds the details.
                        OnDeleteError(new DeleteErrorEventArgs(_Source.FullName, _Source.FullName, e, "删除文件夹出错！"));
                    }
                }
            }
            finally
            {
                // Status is set to Stopped before DeleteComplete is raised, so DeleteFolder's
                // running check already passes inside a DeleteComplete handler.
                _CopierStatus = CopyFileStatus.Stopped;


                OnDeleteComplete(new DeleteCompleteEventArgs(_CancelDelete));
            }
        }
        #endregion
    }
}
