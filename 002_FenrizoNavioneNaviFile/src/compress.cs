/*
 * Runs a 7-Zip archive extraction on its own worker thread and passes the extractor's progress,
 * per-file and error callbacks on to subscribers as this class's events. Extract stores the
 * archive path and target folder in fields and starts dowork. dowork checks that 7z.dll, the
 * archive and the folder exist before it extracts. Each extractor callback copies the stop flag
 * into its args' Cancel, then passes a mutex gate that Suspend holds and Resume releases, so a
 * paused run blocks at its next callback.
 */
using System;

namespace Fenrizo.Navione.NaviFile
{
    public class compress
    {
        /// <summary>
        /// Extractor for the current run. dowork creates it, and dowork's finally block disposes it
        /// and sets it to null, so it is null between runs.
        /// </summary>
        private SevenZip.SevenZipExtractor sZipExtr;
        /// <summary>
        /// Worker thread of the latest Extract call. Stop aborts it and sets this field to null.
        /// </summary>
        private System.Threading.Thread m_th;
        /// <summary>
        /// Pause gate. Suspend takes ownership of this mutex, and each extractor callback waits on
        /// it and then releases it, so callbacks pass unless Suspend holds it. A Mutex can only be
        /// released by the thread that owns it, so Resume has to run on the thread that called
        /// Suspend.
        /// </summary>
        protected System.Threading.Mutex mUnique = new System.Threading.Mutex();
        /// <summary>
        /// Keeps Suspend and Resume from acquiring or releasing the gate twice in a row.
        /// </summary>
        protected bool _Suspend = false;
        /// <summary>
        /// Callbacks copy this flag into each event's Cancel. Extract clears it and Stop sets it.
        /// </summary>
        protected bool _Stop = false;

        /// <summary>
        /// Inputs for dowork, written by Extract before the worker thread starts.
        /// </summary>
        protected string _srcFileName;
        protected string _targetFolder;

        #region events
        public event EventHandler<SevenZip.ProgressEventArgs> Extracting;
        /// <summary>
        /// Each subscriber is called on its own. If its target implements ISynchronizeInvoke and
        /// reports InvokeRequired, as a Windows Forms control does, the call goes through a
        /// blocking Invoke, so the worker waits for it. Other targets run on the worker thread. An
        /// exception from one handler goes to saveLog, and the remaining handlers still run.
        /// </summary>
        protected virtual void OnExtracting(SevenZip.ProgressEventArgs e)
        {
            // The delegate is copied first, so an unsubscribe on another thread between the null
            // check and the loop cannot leave it null.
            EventHandler<SevenZip.ProgressEventArgs> handler = Extracting;
            if (handler != null)
            {
                Delegate[] invL = handler.GetInvocationList();

                foreach (EventHandler<SevenZip.ProgressEventArgs> h in invL)
                {
                    System.ComponentModel.ISynchronizeInvoke sync = h.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                        {
                            sync.Invoke(h, new object[] { this, e });
                        }
                        else
                        {
                            h(this, e);
                        }
                    }
                    catch (Exception ee) { saveLog(ee); }
                }
            }
        }

        public event EventHandler<SevenZip.ExtractErrorEventArgs> ExtractError;
        /// <summary>
        /// Same per-subscriber dispatch and exception handling as OnExtracting.
        /// </summary>
        protected virtual void OnExtractError(SevenZip.ExtractErrorEventArgs e)
        {
            EventHandler<SevenZip.ExtractErrorEventArgs> handler = ExtractError;
            if (handler != null)
            {
                Delegate[] invL = handler.GetInvocationList();

                foreach (EventHandler<SevenZip.ExtractErrorEventArgs> h in invL)
                {
                    System.ComponentModel.ISynchronizeInvoke sync = h.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                        {
                            sync.Invoke(h, new object[] { this, e });
                        }
                        else
                        {
                            h(this, e);
                        }
                    }
                    catch (Exception ee) { saveLog(ee); }
                }
            }
        }

        public event EventHandler<EventArgs> ExtractionFinished;
        /// <summary>
        /// Same per-subscriber dispatch as OnExtracting. It is raised after the pause gate, so a
        /// paused run reports its end only after Resume.
        /// </summary>
        protected virtual void OnExtractionFinished(EventArgs e)
        {
            EventHandler<EventArgs> handler = ExtractionFinished;
            if (handler != null)
            {
                Delegate[] invL = handler.GetInvocationList();

                foreach (EventHandler<EventArgs> h in invL)
                {
                    System.ComponentModel.ISynchronizeInvoke sync = h.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                        {
                            sync.Invoke(h, new object[] { this, e });
                        }
                        else
                        {
                            h(this, e);
                        }
                    }
                    catch (Exception ee) { saveLog(ee); }
                }
            }
        }

        public event EventHandler<SevenZip.FileOverwriteEventArgs> FileExists;
        /// <summary>
        /// Same per-subscriber dispatch as OnExtracting. The args object comes from the extractor
        /// unchanged, so a subscriber sees the Cancel value set from the stop flag.
        /// </summary>
        protected virtual void OnFileExists(SevenZip.FileOverwriteEventArgs e)
        {
            EventHandler<SevenZip.FileOverwriteEventArgs> handler = FileExists;
            if (handler != null)
            {
                Delegate[] invL = handler.GetInvocationList();

                foreach (EventHandler<SevenZip.FileOverwriteEventArgs> h in invL)
                {
                    System.ComponentModel.ISynchronizeInvoke sync = h.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                        {
                            sync.Invoke(h, new object[] { this, e });
                        }
                        else
                        {
                            h(this, e);
                        }
                    }
                    catch (Exception ee) { saveLog(ee); }
                }
            }
        }

        public event EventHandler<SevenZip.FileInfoEventArgs> FileExtractionFinished;
        /// <summary>
        /// Same per-subscriber dispatch as OnExtracting.
        /// </summary>
        protected virtual void OnFileExtractionFinished(SevenZip.FileInfoEventArgs e)
        {
            EventHandler<SevenZip.FileInfoEventArgs> handler = FileExtractionFinished;
            if (handler != null)
            {
                Delegate[] invL = handler.GetInvocationList();

                foreach (EventHandler<SevenZip.FileInfoEventArgs> h in invL)
                {
                    System.ComponentModel.ISynchronizeInvoke sync = h.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                        {
                            sync.Invoke(h, new object[] { this, e });
                        }
                        else
                        {
                            h(this, e);
                        }
                    }
                    catch (Exception ee) { saveLog(ee); }
                }
            }
        }

        public event EventHandler<SevenZip.FileInfoEventArgs> FileExtractionStarted;
        /// <summary>
        /// Same per-subscriber dispatch as OnExtracting.
        /// </summary>
        protected virtual void OnFileExtractionStarted(SevenZip.FileInfoEventArgs e)
        {
            EventHandler<SevenZip.FileInfoEventArgs> handler = FileExtractionStarted;
            if (handler != null)
            {
                Delegate[] invL = handler.GetInvocationList();

                foreach (EventHandler<SevenZip.FileInfoEventArgs> h in invL)
                {
                    System.ComponentModel.ISynchronizeInvoke sync = h.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                        {
                            sync.Invoke(h, new object[] { this, e });
                        }
                        else
                        {
                            h(this, e);
                        }
                    }
                    catch (Exception ee) { saveLog(ee); }
                }
            }
        }
        #endregion

        /// <summary>
        /// Each call starts a new foreground worker thread, and m_th refers only to the newest one.
        /// Only errors from starting the thread reach the message box. Failures inside the run
        /// arrive through ExtractError.
        /// </summary>
        public void Extract(string srcFileName, string targetFolder)
        {
            try
            {
                _srcFileName = srcFileName;
                _targetFolder = targetFolder;
                // Clears a stop flag left by an earlier Stop, so the new run's callbacks do not
                // ask to cancel straight away.
                _Stop = false;
                m_th = new System.Threading.Thread(dowork);
                m_th.Start();

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Blocks the caller until it owns the gate. The worker then halts at its next callback,
        /// after that callback has set Cancel but before the event is raised.
        /// </summary>
        public void Suspend()
        {
            if (!_Suspend)
            {
                _Suspend = true;
                mUnique.WaitOne();
            }
        }

        /// <summary>
        /// The flag is cleared before the release. An exception from the release, as when a thread
        /// that does not own the mutex calls it, is swallowed.
        /// </summary>
        public void Resume()
        {
            if (_Suspend)
            {
                _Suspend = false;
                try { mUnique.ReleaseMutex(); }
                catch { }
            }
        }

        public void Stop()
        {
            try
            {
                // The flag is set before the abort, so any callback that still runs sets Cancel.
                // If Extract was never called, m_th is null; the exception that follows is
                // swallowed and the Resume below still runs.
                _Stop = true;
                m_th.Abort(); m_th = null;
                GC.Collect();
            }
            catch { }
            // A Stop while suspended gives back the pause gate after the abort and clears the
            // flag, so the next run neither blocks at its first callback nor finds Suspend set.
            Resume();
        }

        /// <summary>
        /// Stops the run, then detaches this object's handlers. dowork normally disposes the
        /// extractor and sets it to null itself, so the detach step runs only while an extractor is
        /// still present.
        /// </summary>
        public void Dispose()
        {
            Stop();
            try
            {
                if (sZipExtr != null)
                {
                    sZipExtr.Extracting -= this.sZipExtr_Extracting;
                    sZipExtr.ExtractionFinished -= this.sZipExtr_ExtractionFinished;
                    sZipExtr.FileExists -= this.sZipExtr_FileExists;
                    sZipExtr.FileExtractionFinished -= this.sZipExtr_FileExtractionFinished;
                    sZipExtr.FileExtractionStarted -= this.sZipExtr_FileExtractionStarted;
                }
            }
            catch { }
        }

        private void saveLog(Exception ex)
        {
        }

        private void dowork()
        {
            try
            {
                // 7z.dll is looked up only in the application's startup folder.
                string assemblyFullName = System.Windows.Forms.Application.StartupPath;

                string filePath = System.IO.Path.Combine(assemblyFullName, "7z.dll");
                // Without the native library beside the executable the worker reports it through
                // ExtractError and returns.
                if (System.IO.File.Exists(filePath))
                {
                    SevenZip.SevenZipBase.SetLibraryPath(filePath);
                }
                else
                {
                    OnExtractError(new SevenZip.ExtractErrorEventArgs("解压组件 7z.dll 不存在！"));
                    return;
                }

                // The source file is checked before the target folder. The first one missing ends
                // the run with its own ExtractError message, before any extractor is created.
                if (!System.IO.File.Exists(_srcFileName))
                {
                    OnExtractError(new SevenZip.ExtractErrorEventArgs("解压文件不存在！"));
                    return;
                }

                if (!System.IO.Directory.Exists(_targetFolder))
                {
                    OnExtractError(new SevenZip.ExtractErrorEventArgs("解压目录不存在！"));
                    return;
                }

                // Handlers are attached before ExtractArchive starts, so its first callbacks are
                // already passed on.
                sZipExtr = new SevenZip.SevenZipExtractor(_srcFileName);
                sZipExtr.Extracting += this.sZipExtr_Extracting;
                sZipExtr.ExtractionError += this.sZipExtr_ExtractionError;
                sZipExtr.ExtractionFinished += this.sZipExtr_ExtractionFinished;
                sZipExtr.FileExists += this.sZipExtr_FileExists;
                sZipExtr.FileExtractionFinished += this.sZipExtr_FileExtractionFinished;
                sZipExtr.FileExtractionStarted += this.sZipExtr_FileExtractionStarted;
                sZipExtr.ExtractArchive(_targetFolder);
            }
            catch (Exception ex)
            {
                // Any exception from the checks, from building the extractor or from the
                // extraction reaches subscribers only as an ExtractError message.
                OnExtractError(new SevenZip.ExtractErrorEventArgs(ex.Message));
            }
            finally
            {
                // The extractor holds the archive open until it is disposed, so it is released
                // after every run, finished, failed or aborted.
                if (sZipExtr != null)
                {
                    sZipExtr.Dispose();
                    sZipExtr = null;
                }
            }
        }

        void sZipExtr_ExtractionError(object sender, SevenZip.ExtractErrorEventArgs e)
        {
            // Hands the extractor's error message on in a new args object.
            OnExtractError(new SevenZip.ExtractErrorEventArgs(e.errMsg));
        }

        void sZipExtr_FileExtractionStarted(object sender, SevenZip.FileInfoEventArgs e)
        {
            // Cancel takes the stop flag as read on entry, before the callback may block at the
            // pause gate. The same args then go to subscribers, who can read Cancel and change it.
            e.Cancel = _Stop;
            // The callback waits for the gate and releases it at once, so the mutex acts as a gate
            // rather than a lock: it blocks only while Suspend owns it.
            mUnique.WaitOne();
            mUnique.ReleaseMutex();
            OnFileExtractionStarted(e);
        }

        void sZipExtr_FileExtractionFinished(object sender, SevenZip.FileInfoEventArgs e)
        {
            // Same pattern as the start callback: stop flag into Cancel, then the gate, then the
            // event.
            e.Cancel = _Stop;
            mUnique.WaitOne();
            mUnique.ReleaseMutex();
            OnFileExtractionFinished(e);
        }

        void sZipExtr_FileExists(object sender, SevenZip.FileOverwriteEventArgs e)
        {
            // An overwrite prompt is also cancelled while stopping and held while paused before
            // subscribers see it.
            e.Cancel = _Stop;
            mUnique.WaitOne();
            mUnique.ReleaseMutex();
            OnFileExists(e);
        }

        void sZipExtr_ExtractionFinished(object sender, EventArgs e)
        {
            // This callback sets no Cancel, but the end-of-run event still waits at the gate while
            // the run is paused.
            mUnique.WaitOne();
            mUnique.ReleaseMutex();
            OnExtractionFinished(e);
        }

        void sZipExtr_Extracting(object sender, SevenZip.ProgressEventArgs e)
        {
            // Progress reports carry the stop request too, so a Stop can cancel extraction between
            // files as well as at file boundaries.
            e.Cancel = _Stop;
            mUnique.WaitOne();
            mUnique.ReleaseMutex();
            OnExtracting(e);
        }
    }
}
