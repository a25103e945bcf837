/*
 * Copies one file, or a whole folder tree, in two phases on the caller's thread. First CopyFiles
 * builds a list of source/destination pairs, a list of destination folders (IndexFolder recurses)
 * and a total byte count, raising ItemIndexed per file and then IndexComplete. Next it creates the
 * folders and streams each file through one shared buffer, raising ItemCopied per block,
 * ItemFileCopied per file and CopyComplete at the end. Any failure ends the whole job with a
 * single CopyError. While the job runs, _isCopying is true and the Overwrite setter throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Navi.Base.Method;

namespace Navi.Base.CopyFile
{
    /// <summary>
    /// These are the handler signatures for the events below; Common.Raise invokes each one with
    /// (this, args).
    /// </summary>
    public delegate void ItemIndexedEventHandler(Object sender, ItemIndexedEventArgs e);
    public delegate void IndexCompleteEventHandler(Object sender, IndexCompleteEventArgs e);
    public delegate void ItemCopiedEventHandler(Object sender, ItemCopiedEventArgs e);
    public delegate void CopyCompleteEventHandler(Object sender, CopyCompleteEventArgs e);
    public delegate void CopyErrorEventHandler(Object sender, CopyErrorEventArgs e);

    /// <summary>
    /// 拷贝文件：把一个文件或整个文件夹拷贝到目标位置。CopyFiles 在调用它的线程上运行
    /// (调用者都在自己的工作线程上调用，并在返回后检查进度)，事件按处理者的
    /// ISynchronizeInvoke 转到其线程上执行。
    /// </summary>
    public class CLDCopyFile
    {
        /// <summary>
        /// 1024 * 800 = 819,200 bytes，每拷贝一块激活一次 ItemCopied
        /// </summary>
        protected int blocks = 1024 * 800;
        /// <summary>
        /// Set at the start of CopyFiles and cleared in its finally block, so it stays true while
        /// events are raised from inside the copy.
        /// </summary>
        protected bool _isCopying = false;

        #region 属性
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
                // Changes are refused mid-copy because the copy loop reads _Overwrite again for
                // each file.
                if (_isCopying)
                    throw new Exception("当前正在拷贝，无法设置属性");
                _Overwrite = value;
            }
        }
        #endregion 属性

        #region 事件
        /// <summary>
        /// 当一个项完成准备时激活的事件
        /// </summary>
        public event ItemIndexedEventHandler ItemIndexed;
        /// <summary>
        /// 指示文件夹的索引已经完成事件
        /// </summary>
        public event IndexCompleteEventHandler IndexComplete;
        /// <summary>
        /// 拷贝了一块数据的事件，CurrentCopyFileSize 为这一块的字节数
        /// </summary>
        public event ItemCopiedEventHandler ItemCopied;
        /// <summary>
        /// 一个文件被拷贝的事件，CurrentCopyFileSize 为该文件的长度
        /// </summary>
        public event ItemCopiedEventHandler ItemFileCopied;
        /// <summary>
        /// 任务被完成被拷贝事件
        /// </summary>
        public event CopyCompleteEventHandler CopyComplete;
        /// <summary>
        /// 拷贝出错事件
        /// </summary>
        public event CopyErrorEventHandler CopyError;
        #endregion 事件

        #region 开始拷贝方法
        /// <summary>
        /// 把源文件拷贝为目标文件，或把源文件夹里的所有文件以及文件夹拷贝到目标文件夹
        /// （不存在则自动建立）。出错时激活 CopyError 并停止。
        /// </summary>
        public void CopyFiles(string srcDir, string destDir)
        {
            List<string[]> files = new List<string[]>();
            List<string> folders = new List<string>();
            long total = 0;
            // These start as the top-level paths so that a failure during indexing reports them;
            // the copy loop replaces them with the current pair before it touches each file.
            string src = srcDir, dest = destDir;
            _isCopying = true;
            try
            {
                // 索引
                if (File.Exists(srcDir))
                {
                    // An existing source file is copied to destDir as a file name, not into it.
                    // Anything else is treated as a folder, and a missing folder throws inside
                    // IndexFolder and ends in CopyError.
                    files.Add(new string[] { srcDir, destDir });
                    total = new FileInfo(srcDir).Length;
                }
                else
                    total = IndexFolder(new DirectoryInfo(srcDir), destDir, files, folders);
                // ItemIndexed carries no data, so subscribers can only count the calls. The count
                // equals files.Count, and all calls come after indexing has finished.
                foreach (string[] f in files)
                    Common.Raise(ItemIndexed, null, this, new ItemIndexedEventArgs());
                Common.Raise(IndexComplete, null, this, new IndexCompleteEventArgs());

                // 拷贝
                foreach (string folder in folders)
                    Directory.CreateDirectory(folder);
                // One buffer of blocks bytes is reused for every file. With the default size, a
                // 2,000,000-byte file normally reads as 819,200 + 819,200 + 361,600 bytes, giving
                // three ItemCopied events.
                byte[] buff = new byte[blocks];
                foreach (string[] f in files)
                {
                    src = f[0];
                    dest = f[1];
                    // With Overwrite off, an existing destination is skipped and no ItemFileCopied
                    // is raised for it, yet its bytes remain in total.
                    if (!_Overwrite && File.Exists(dest))
                        continue;
                    // This creates the parent folder of a single-file destination; for folder
                    // copies that folder was already made above.
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dest)));
                    long fileSize = 0;
                    // FileShare.ReadWrite lets the source be read while others hold it open for
                    // writing; FileMode.Create truncates any existing destination.
                    using (FileStream fsSource = new FileStream(src, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (FileStream fsObj = new FileStream(dest, FileMode.Create, FileAccess.Write))
                    {
                        int n;
                        while ((n = fsSource.Read(buff, 0, buff.Length)) > 0)
                        {
                            fsObj.Write(buff, 0, n);
                            fileSize += n;
                            // n is this block's size, not a running count; fileSize accumulates
                            // the per-file figure reported after the loop.
                            Common.Raise(ItemCopied, null, this, new ItemCopiedEventArgs(src, dest, n, total));
                        }
                    }
                    Common.Raise(ItemFileCopied, null, this, new ItemCopiedEventArgs(src, dest, fileSize, total));
                }
                Common.Raise(CopyComplete, null, this, new CopyCompleteEventArgs());
            }
            catch (Exception ex) when (!(ex is ThreadAbortException || ex is ThreadInterruptedException))
            {
                // The filter lets thread abort and interrupt propagate to the caller. Everything
                // else becomes CopyError with the pair in progress, and files already written stay
                // in place.
                Common.Raise(CopyError, null, this, new CopyErrorEventArgs(src, dest, ex, ex.Message));
            }
            finally
            {
                // Runs on every exit, including a propagated abort, so Overwrite becomes settable
                // again.
                _isCopying = false;
            }
        }

        /// <summary>
        /// 列出文件夹下所有的文件夹与文件，以及它们在目标文件夹下的路径；返回这些文件的总字节数
        /// </summary>
        private long IndexFolder(DirectoryInfo src, string dest, List<string[]> files, List<string> folders)
        {
            long size = 0;
            // The folder is listed before its files, so empty source folders are recreated too.
            folders.Add(dest);
            foreach (FileInfo fi in src.GetFiles())
            {
                files.Add(new string[] { fi.FullName, Path.Combine(dest, fi.Name) });
                size += fi.Length;
            }
            // Recursion adds each subtree's total: 100 bytes here plus a subfolder holding 50
            // returns 150.
            foreach (DirectoryInfo di in src.GetDirectories())
                size += IndexFolder(di, Path.Combine(dest, di.Name), files, folders);
            return size;
        }
        #endregion 开始拷贝方法
    }
}
