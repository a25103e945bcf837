using System;
using System.Collections;

namespace Fenrizo.Navione.Baseinfo
{
    public enum enProject
    {
        Fenrizo
    }

    /// <summary>
    /// Where ucSetup stands: ready, downloading, unpacking done, failed or cancelled.
    /// </summary>
    public enum status
    {
        readyDown,
        beginDown,
        endDown,
        downLoadErr,
        copyErr,
        writeErr,
        WriteOk,
        cancelRestore
    }

    /// <summary>
    /// The tasks of one run of ucSetup: btTask (downloads) by package URL, ZipTask (unpacking) by
    /// archive file, copyTask (copies).
    /// </summary>
    public class SetupInfo
    {
        private Hashtable _btTask = new Hashtable();
        private Hashtable _copyTask = new Hashtable();
        private Hashtable _ZipTask = new Hashtable();

        public Hashtable btTask
        {
            get { return _btTask; }
            set { _btTask = value; }
        }

        public Hashtable copyTask
        {
            get { return _copyTask; }
            set { _copyTask = value; }
        }

        public Hashtable ZipTask
        {
            get { return _ZipTask; }
            set { _ZipTask = value; }
        }
    }

    /// <summary>
    /// A package download: btFileUrl to LocalFile (btLocalFile names the torrent file). fileSize in GB.
    /// </summary>
    public class setupTaskBT
    {
        public string key = "";
        public string Name = "";
        public string Caption = "";
        public string btFileUrl = "";
        public string btLocalFile = "";
        public string LocalFile = "";
        public double fileSize = 0;
    }

    /// <summary>
    /// Unpacking of zipFile into savePath.
    /// </summary>
    public class setupTaskZIP
    {
        public string key = "";
        public string Name = "";
        public string Caption = "";
        public string zipFile = "";
        public string savePath = "";
    }

    public class SetupEventArgs : EventArgs
    {
        public status SetupStatus;

        public SetupEventArgs(status setupStatus)
        {
            SetupStatus = setupStatus;
        }
    }

    public class SetupErrEventArgs : EventArgs
    {
        public status status;
        public string msg;

        public SetupErrEventArgs(status status, string msg)
        {
            this.status = status;
            this.msg = msg;
        }
    }
}
