/*
 * Downloads one URL on a background thread into a partial file (FileName plus .dcld) and renames
 * it when done. Start, Pause and the read loop share m_Stop and m_th under lock(this). Start
 * creates a thread only when none is running and the job is not complete, and Pause makes the loop
 * quit after the block in hand. Finishing or failing clears m_th and calls
 * DownManage.DownloadEnded, while a pause exits without that call.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Navi.Base.Down.BlueLeez
{
    /// <summary>
    /// 一个下载任务：HTTP 下载到 "文件名.dcld"，从它已有的长度续传 (Range)，下载完成后改为最终文件名
    /// </summary>
    public class DownloadItem
    {
        /// <summary>
        /// Bytes read from the response per loop pass; each pass is also a pause checkpoint.
        /// </summary>
        private const int buff_size = 50240;
        private Thread m_th = null;
        /// <summary>
        /// Checked after every written block; once set, the thread ends and the partial file is
        /// kept.
        /// </summary>
        private bool m_Stop = false;

        public DownloadItem(string url, string localPath, string btPath, string deviceId, string verCode, string info)
        {
            Url = url;
            LocalPath = localPath;
            BtPath = btPath;
            DeviceId = deviceId;
            VerCode = verCode;
            Info = info;
        }

        #region 属性
        public string Url { get; private set; }
        /// <summary>
        /// 加入时给出的本地路径 (最终文件名，或加上 ".dcld" 的临时文件名)
        /// </summary>
        public string LocalPath { get; private set; }
        public string BtPath { get; private set; }
        public string DeviceId { get; private set; }
        public string VerCode { get; private set; }
        /// <summary>
        /// "名称|VerCode|Pixel"
        /// </summary>
        public string Info { get; private set; }
        /// <summary>
        /// 下载完成后的文件名
        /// </summary>
        public string FileName
        {
            // Strips the five-character extension: "map.zip.dcld" gives "map.zip", and "map.zip"
            // is returned unchanged.
            get { return LocalPath.EndsWith(".dcld", StringComparison.OrdinalIgnoreCase) ? LocalPath.Substring(0, LocalPath.Length - 5) : LocalPath; }
        }
        /// <summary>
        /// 文件总长度 (开始下载后才知道)
        /// </summary>
        public long TotalSize { get; private set; }
        /// <summary>
        /// 已下载的长度 (含续传前已有的部分)
        /// </summary>
        public long DownSize { get; private set; }
        public bool IsDownloading
        {
            // True from Start until the thread finishes, fails or stops on a pause.
            get { return m_th != null; }
        }
        public bool Completed { get; private set; }
        /// <summary>
        /// 下载出错时的异常，否则为 null
        /// </summary>
        public Exception Error { get; private set; }
        #endregion 属性

        /// <summary>
        /// 开始或继续下载
        /// </summary>
        public void Start()
        {
            lock (this)
            {
                // The flag is cleared before the checks, so calling Start while a paused thread is
                // still finishing its block cancels that pause.
                m_Stop = false;
                if (Completed || m_th != null)
                    return;
                // A fresh run forgets the previous failure; Completed stays true once set, so a
                // finished item never restarts.
                Error = null;
                m_th = new Thread(Down);
                m_th.IsBackground = true;
                m_th.Start();
            }
        }

        /// <summary>
        /// 暂停：写完当前一块后停止，已下载的部分留在 .dcld 文件里
        /// </summary>
        public void Pause()
        {
            lock (this)
                m_Stop = true;
        }

        private void Down()
        {
            try
            {
                // An existing final file counts as done: no request is made and both sizes come
                // from that file.
                if (!File.Exists(FileName))
                {
                    string part = FileName + ".dcld";
                    long start = File.Exists(part) ? new FileInfo(part).Length : 0;
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Url);
                    // Resumes from the partial file's length; 1,000 bytes on disk sends a range
                    // starting at byte 1000.
                    if (start > 0)
                        req.AddRange(start);
                    using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                    using (Stream srm = res.GetResponseStream())
                    {
                        // 服务器不续传时从头下载
                        if (res.StatusCode != HttpStatusCode.PartialContent)
                            start = 0;
                        // After a 206 reply with 2,000 bytes remaining and 1,000 on disk,
                        // TotalSize is 3,000. For any other status, start was reset to 0 and
                        // FileMode.Create below rewrites the partial file from the beginning.
                        TotalSize = start + res.ContentLength;
                        DownSize = start;
                        using (FileStream fs = new FileStream(part, start > 0 ? FileMode.Append : FileMode.Create, FileAccess.Write))
                        {
                            byte[] buff = new byte[buff_size];
                            int n;
                            while ((n = srm.Read(buff, 0, buff.Length)) > 0)
                            {
                                fs.Write(buff, 0, n);
                                DownSize += n;
                                // The stop flag is read under the same lock Start and Pause use.
                                // Returning here skips the rename and DownloadEnded, leaving the
                                // .dcld file for the next Start.
                                lock (this)
                                {
                                    if (m_Stop)
                                    {
                                        m_th = null;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    // The rename happens only after the whole response has been read; File.Move
                    // throws if FileName exists by then, and that ends in Error.
                    File.Move(part, FileName);
                }
                TotalSize = DownSize = new FileInfo(FileName).Length;
                Completed = true;
            }
            catch (Exception ex)
            {
                // Failures of the request, read, write or rename land here; Completed stays false
                // and the partial file remains for a later retry.
                Error = ex;
            }
            lock (this)
                m_th = null;
            // Raised on the download thread after m_th is cleared, so a handler may call Start
            // again.
            DownManage.DownloadEnded(this);
        }
    }
}
