/*
 * Copies the linked device's address book and history route directories into a per-device backup
 * folder and shows progress while it runs. The click handler gathers the distinct directories,
 * sums their sizes and raises PortStop with a Ready status. It then starts a worker thread that
 * hands each directory to the shared copier. ItemCopied events move the progress bar against the
 * summed total, and CopyError sets isErr. BackEnd is marshalled back to the UI thread to re-enable
 * the button, raise PortStop with a Success status and report the result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;
using Navi.Base.Control;
using Navi.Base.CopyFile;
using Navi.Base.Method;
using Navi.Base.NetWork;

namespace Fenrizo.Navione.Back
{
    /// <summary>
    /// 备份：把连接设备的地址簿与历史轨迹复制到 [Config] filedown 下的 UpdateBak\设备id\AddrHisTrak\
    /// (frmCancelUpdate 由此还原)。复制期间以 PortStop 锁住主窗口的模块切换。
    /// </summary>
    public partial class frmBack : Form
    {
        public event EventComponentEvent onComponentEvent;

        #region 变量
        /// <summary>
        /// Built in the click handler and read by the worker thread, so it must be set before the
        /// thread starts.
        /// </summary>
        string BakPath = "";
        /// <summary>
        /// Denominator for the percentage, recomputed on each click.
        /// </summary>
        long TotalFileSize = 0;
        long CopiedSize = 0;
        /// <summary>
        /// Set only by CopyError, reset on each click, read by the worker loop and by BackEnd.
        /// </summary>
        bool isErr = false;
        CLDCopyFile backCopyFile = new CLDCopyFile();
        #endregion

        public frmBack()
        {
            InitializeComponent();
            backCopyFile.ItemCopied += new ItemCopiedEventHandler(backCopyFile_ItemCopied);//已经复制了一块数据
            backCopyFile.CopyError += new CopyErrorEventHandler(backCopyFile_CopyError);//复制过程出错
        }

        #region 备份
        private void btnBack_Click(object sender, EventArgs e)
        {
            DeviceInfo device = pcNaviOne.Common.LinkDevice;
            if (device == null) return;
            //地址簿与历史轨迹目录 (通常是同一个目录)
            List<string> dirs = new List<string>();
            TotalFileSize = 0;
            // Both paths are often the same folder, and the list check stops it being copied or
            // counted twice. For example, two paths in one directory give one entry and one size.
            foreach (string dir in new string[] { device.Path.AddressBookPath, device.Path.HistoryRoutePath })
            {
                if (dir == null || dir == "" || dirs.Contains(CLDMethod.getDirPath(dir))) continue;
                dirs.Add(CLDMethod.getDirPath(dir));
                TotalFileSize += CLDMethod.GetDirectoryLength(dir);
            }
            // Returning here also keeps the later percentage from dividing by zero.
            if (TotalFileSize == 0)
            {
                CLDMessageBox.Show("设备中没有地址簿和历史轨迹文件，无需备份。", "备份", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            BakPath = pcNaviOne.Common.BakPath + device.id + "\\AddrHisTrak\\";

            if (this.onComponentEvent != null)
                this.onComponentEvent(EventName.PortStop, null, new StatusInfo(StatusInfo.emStatus.Ready, "备份", true));
            btnBack.Enabled = false;
            CopiedSize = 0;
            isErr = false;
            progressBarSetup.Value = 0;
            lblPcnt.Text = "已完成：0%";
            // The copy runs off the UI thread, and the directory list is passed as the thread's
            // start parameter.
            Thread backTh = new Thread(BackUp);
            backTh.Start(dirs);
        }

        //概述：备份工作 (工作线程)
        void BackUp(object dirs)
        {
            try
            {
                foreach (string dir in (List<string>)dirs)
                {
                    backCopyFile.Overwrite = true;//覆盖写入
                    backCopyFile.CopyFiles(dir, BakPath);
                    // An error stops the run only after the current directory's CopyFiles call
                    // returns.
                    if (isErr) break;
                }
                // BackEnd changes controls, so it must run on the form's thread through Invoke.
                this.Invoke(new MethodInvoker(BackEnd));
            }
            catch (ThreadAbortException) { }
            catch (Exception ex) { }
        }

        //概述：完成备份，解除锁定
        void BackEnd()
        {
            btnBack.Enabled = true;
            if (this.onComponentEvent != null)
                this.onComponentEvent(EventName.PortStop, null, new StatusInfo(StatusInfo.emStatus.Success, "", false));
            if (isErr)
                CLDMessageBox.Show("备份失败，请稍后再试！", "备份失败", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
                CLDMessageBox.Show("设备中的地址簿和历史轨迹已备份到电脑。", "备份成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        void backCopyFile_ItemCopied(object sender, ItemCopiedEventArgs e)
        {
            CopiedSize += e.CurrentCopyFileSize;
            // Worked example: 3,145,728 of 12,582,912 bytes copied gives 25, shown as
            // "已完成：25.00%".
            double pcnt = (double)CopiedSize / (double)TotalFileSize * 100;
            // The bar keeps its default maximum of 100, and ProgressBar throws on a larger Value.
            if (pcnt > 100) pcnt = 100;
            progressBarSetup.Value = (int)pcnt;
            lblPcnt.Text = "已完成：" + pcnt.ToString("0.00") + "%";
        }

        void backCopyFile_CopyError(object sender, CopyErrorEventArgs e)
        {
            isErr = true;
            NavioneError.SaveLog(new ErrorArgs("Fenrizo.Navione.Back->CopyFiles", "备份", "备份复制文件失败：" + e.Source + "（源文件）" + e.Destination + "（目标文件）", e.Exception, true, ErrorLevel.Error));
        }
        #endregion
    }
}
