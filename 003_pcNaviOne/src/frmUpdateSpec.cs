/*
 * On load, downloads the file at Common.SubDownUrl to a temporary file with WebClient and mirrors
 * its progress in the bar. When the download completes, the file is copied into the device's
 * program directory under the URL's file name, and the temporary file is then deleted. Closing
 * cancels a running download first.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Navi.Base.Method;

namespace pcNaviOne
{
    /// <summary>
    /// 专题更新: writes the theme file at Common.SubDownUrl (set by frmMacInfo) into the linked device.
    /// </summary>
    public partial class frmUpdateSpec : Form
    {
        /// <summary>
        /// Stays null when the load guard returns early, which btnClose checks before cancelling.
        /// </summary>
        private WebClient client;
        private string tmpFile = "";

        public frmUpdateSpec()
        {
            InitializeComponent();
        }

        private void frmUpdateSpec_Load(object sender, EventArgs e)
        {
            // With no linked device, no device path or no URL, only a message is shown and no
            // download starts.
            if (Common.LinkDevice == null || Common.LinkDevice.Path == null || string.IsNullOrEmpty(Common.SubDownUrl))
            {
                labInfo.Text = "无可更新专题";
                return;
            }
            try
            {
                // GetTempFileName creates an empty file, so the delete in the completion handler
                // has a file to remove.
                tmpFile = Path.GetTempFileName();
                client = new WebClient();
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
                client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
                client.DownloadFileAsync(new Uri(Common.SubDownUrl), tmpFile);
                labInfo.Text = "正在下载专题...";
            }
            catch (Exception ex)
            {
                labInfo.Text = "专题更新失败";
                Common.SaveLog("frmUpdateSpec->Load", "专题更新", ex.Message, ex);
            }
        }

        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
        }

        void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // A cancelled download returns here, and the finally block still deletes the
                // temporary file.
                if (e.Cancelled)
                    return;
                if (e.Error != null)
                    throw e.Error;
                //专题文件写入设备
                CLDMethod.CopyFileTo(tmpFile, CLDMethod.getDirPath(Common.LinkDevice.Path.Programpath) + Path.GetFileName(new Uri(Common.SubDownUrl).LocalPath));
                progressBar1.Value = 100;
                labInfo.Text = "专题更新完成";
            }
            catch (Exception ex)
            {
                labInfo.Text = "专题更新失败";
                Common.SaveLog("frmUpdateSpec->Down", "专题更新", ex.Message, ex);
            }
            finally
            {
                File.Delete(tmpFile);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (client != null)
                client.CancelAsync();
            Close();
        }
    }
}
