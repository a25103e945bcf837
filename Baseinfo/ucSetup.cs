using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace Fenrizo.Navione.Baseinfo
{
    /// <summary>
    /// Runs the tasks of SetupTasks on a worker thread with a progress bar: downloads every btTask's
    /// package (over HTTP) to its LocalFile, then unpacks every ZipTask's zipFile into its savePath.
    /// Events are raised on the subscriber's thread when its target implements ISynchronizeInvoke.
    /// </summary>
    public partial class ucSetup : UserControl
    {
        private enProject _SetupProject = enProject.Fenrizo;
        private SetupInfo _SetupTasks = new SetupInfo();
        private string _Title = "";
        private status _Status = status.readyDown;
        private readonly object _sync = new object();
        // Each run gets a number; Cancel and Init move it on, so an older worker stops at its next step.
        private int _run = 0;
        private int _percent = -1;

        public event SteupEventHandler SteupEvent;
        public event SteupErrorEventHandler SteupErrEvent;

        public ucSetup()
        {
            InitializeComponent();
        }

        #region 属性
        public enProject SetupProject
        {
            get { return _SetupProject; }
            set { _SetupProject = value; }
        }

        public SetupInfo SetupTasks
        {
            get { return _SetupTasks; }
            set { _SetupTasks = value; }
        }

        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                lblTitle.Text = value;
            }
        }

        public status Status
        {
            get { return _Status; }
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// Stops a running setup and clears the tasks for a new run.
        /// </summary>
        public void Init()
        {
            lock (_sync)
            {
                _run++;
                _Status = status.readyDown;
            }
            _SetupTasks.btTask.Clear();
            _SetupTasks.copyTask.Clear();
            _SetupTasks.ZipTask.Clear();
            _percent = -1;
            pbSetup.Value = 0;
            lblTitle.Text = _Title;
        }

        /// <summary>
        /// Starts the tasks; false when there is none or a setup is running.
        /// </summary>
        public bool Setup()
        {
            int run;
            lock (_sync)
            {
                if (_Status == status.beginDown || _Status == status.endDown)
                    return false;
                if (_SetupTasks.btTask.Count == 0 && _SetupTasks.ZipTask.Count == 0)
                    return false;
                run = ++_run;
                _Status = status.beginDown;
            }
            Thread th = new Thread(dowork);
            th.IsBackground = true;
            th.Start(run);
            return true;
        }

        /// <summary>
        /// Stops the running setup and raises cancelRestore.
        /// </summary>
        public void Cancel()
        {
            lock (_sync)
            {
                _run++;
                _Status = status.cancelRestore;
            }
            OnSteupEvent(new SetupEventArgs(status.cancelRestore));
        }
        #endregion

        #region 下载与解压
        private void dowork(object arg)
        {
            int run = (int)arg;
            status err = status.writeErr;
            try
            {
                if (!SetStatus(run, status.beginDown)) return;
                foreach (setupTaskBT task in new ArrayList(_SetupTasks.btTask.Values))
                {
                    if (!Download(run, task)) return;
                }

                if (!SetStatus(run, status.endDown)) return;
                err = status.copyErr;
                foreach (setupTaskZIP task in new ArrayList(_SetupTasks.ZipTask.Values))
                {
                    ShowProgress(run, task.Caption, 0);
                    Directory.CreateDirectory(task.savePath);
                    new FastZip().ExtractZip(task.zipFile, task.savePath, null);
                    ShowProgress(run, task.Caption, 100);
                    if (run != _run) return;
                }
                SetStatus(run, status.WriteOk);
            }
            catch (WebException ex)
            {
                SetError(run, status.downLoadErr, ex.Message);
            }
            catch (Exception ex)
            {
                SetError(run, err, ex.Message);
            }
        }

        /// <summary>
        /// Downloads one package to its LocalFile; false when the run was stopped.
        /// </summary>
        private bool Download(int run, setupTaskBT task)
        {
            ShowProgress(run, task.Caption, 0);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(task.btFileUrl);
            using (WebResponse response = request.GetResponse())
            using (Stream input = response.GetResponseStream())
            {
                Directory.CreateDirectory(Path.GetDirectoryName(task.LocalFile));
                using (FileStream output = new FileStream(task.LocalFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                {
                    long total = response.ContentLength;
                    long done = 0;
                    byte[] buffer = new byte[65536];
                    int n;
                    while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (run != _run) return false;
                        output.Write(buffer, 0, n);
                        done += n;
                        ShowProgress(run, task.Caption, total > 0 ? (int)(done * 100 / total) : 0);
                    }
                }
            }
            return run == _run;
        }

        private bool SetStatus(int run, status s)
        {
            lock (_sync)
            {
                if (run != _run) return false;
                _Status = s;
            }
            OnSteupEvent(new SetupEventArgs(s));
            return run == _run;
        }

        private void SetError(int run, status s, string msg)
        {
            lock (_sync)
            {
                if (run != _run) return;
                _Status = s;
            }
            OnSteupErrEvent(new SetupErrEventArgs(s, msg));
        }

        private void ShowProgress(int run, string caption, int percent)
        {
            if (run != _run || percent == _percent) return;
            _percent = percent;
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(delegate { ShowProgress(caption, percent); }));
            }
            else
                ShowProgress(caption, percent);
        }

        private void ShowProgress(string caption, int percent)
        {
            lblTitle.Text = _Title + " " + caption;
            pbSetup.Value = Math.Max(0, Math.Min(100, percent));
        }
        #endregion

        #region 事件
        protected virtual void OnSteupEvent(SetupEventArgs e)
        {
            Navi.Base.Method.Common.Raise(SteupEvent, "Fenrizo.Navione.Baseinfo->ucSetup", this, e);
        }

        protected virtual void OnSteupErrEvent(SetupErrEventArgs e)
        {
            Navi.Base.Method.Common.Raise(SteupErrEvent, "Fenrizo.Navione.Baseinfo->ucSetup", this, e);
        }
        #endregion
    }
}
