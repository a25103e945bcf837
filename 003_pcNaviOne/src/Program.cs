/*
 * Starts the desktop program and runs its start-up sequence. It first records the updater's path
 * in the registry, then reads a cpid and an install-report flag through Common. A second running
 * copy only sets AppOpenFlag in system.ini and exits. Otherwise it stops any NaviUpdate processes
 * and, when the machine is online, downloads live-update files and copies them into the startup
 * folder with CopyFile. After starting StatThread, sending the one-time install report and writing
 * the version, it shows frmMain when running as administrator, or else relaunches itself elevated.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Diagnostics;
using Microsoft.Win32;
using Navi.Base.Control;
using Navi.Control.Autoupdate;
using System.Collections;
using Navi.Base.Method;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Navi.Base.NetWork;


namespace pcNaviOne
{
    static class Program
    {
        /// <summary>
        /// Returns true when Windows reports a network connection. The connection flags written to
        /// the out value are never read; only the returned bool decides whether updates are
        /// fetched.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            // Runs before the single-instance check, so the registry value is written even when
            // this process turns out to be a second copy and exits.
            Inits();

            Thread t = null;
            string stat = "";
            // Any failure here is swallowed, and stat keeps the empty string, so the install
            // report further down is skipped.
            try
            {
                string cpid = Common.getCpid();
                Common.cpid = cpid;
                stat = Common.getSetupStatFlag();
                // A null flag is turned into "" so that the later comparison with "1" is a plain
                // string test.
                stat = stat == null ? "" : stat;
            }
            catch (Exception ex)
            {

            }
            System.Security.Principal.WindowsIdentity id = System.Security.Principal.WindowsIdentity.GetCurrent();
            Application.EnableVisualStyles();
            // The principal decides the final step: show the main form directly as administrator,
            // or start a new copy through the runas verb.
            WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(id);

            if (args.Length >= 0)
            {
                try
                {
                    // The list can include this process itself, so more than one match means
                    // another copy is already running.
                    Process[] processOneArr = Process.GetProcessesByName(Application.ProductName);
                    string iniPath = Application.StartupPath + "\\system.ini";
                    if (processOneArr.Length > 1)
                    {
                        // The second copy only records AppOpenFlag=1 in system.ini and returns
                        // without opening any window.
                        IniFile.IniWriteValue(iniPath, "SoftWare", "AppOpenFlag", "1");
                        return;
                    }

                    try
                    {
                        // Running NaviUpdate processes are killed before the update step. If
                        // killing fails, its message is shown and start-up still continues.
                        Process[] ps = Process.GetProcessesByName("NaviUpdate");
                        foreach (Process p in ps)
                        {
                            p.Kill();
                        }
                    }
                    catch (Exception exs)
                    {
                        MessageBox.Show(exs.Message);
                    }
                    int desc = 0;
                    // The update download is attempted only when a connection is reported. Errors
                    // inside it are shown by GetLiveUpdateFile and do not stop start-up.
                    bool success = InternetGetConnectedState(out desc, 0);
                    if (success)
                    {
                        GetLiveUpdateFile();
                    }
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    try
                    {
                        // A failure to start the statistics thread is ignored.
                        StatThread thread = new StatThread();
                        thread.start();
                    }
                    catch (Exception ex)
                    {

                    }

                    // The install report is sent only when the flag read above is "1". The flag is
                    // then cleared in system.ini, so later starts skip the report.
                    if (stat == "1")
                    {
                        Common.stat("", "", "安装量统计", "1");
                        IniFile.IniWriteValue(iniPath, "System", "setupstatflag", "");
                    }
                    IniFile.IniWriteValue(iniPath, "SoftWare", "SoftVer", "1.0.1.14");
                    if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                    {
                        Application.Run(new frmMain());
                    }
                    else
                    {
                        // Without administrator rights, the same executable is started again with
                        // the runas verb and the same arguments joined by spaces. This process
                        // then falls out of Main without showing a form.
                        ProcessStartInfo objProcStartInfo = new ProcessStartInfo();
                        objProcStartInfo.FileName = Application.StartupPath + "\\pcNaviOne.exe";
                        objProcStartInfo.Arguments = string.Join(" ", args);
                        objProcStartInfo.Verb = "runas";
                        Process.Start(objProcStartInfo);
                    }
                }
                catch (Exception ex)
                {
                    // Any start-up failure is shown to the user, both worker threads are told to
                    // stop through their static isStop flags, and the error is logged.
                    MessageBox.Show(ex.Message + "\r\n" + ex.Source);
                    StatThread.isStop = true;
                    AddDownLoadThread.isStop = true;
                    Common.SaveLog("Program.cs->Main", "rendavio", "主程序启动时出错", ex);
                }
            }
            else
            {
                //设置启动方式为NaviUpdate.exe
                if (File.Exists(Application.StartupPath + "\\NaviUpdate.exe"))
                {
                    //直接启动相反无权限
                    if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                    {
                        Process.Start(Application.StartupPath + "\\NaviUpdate.exe");
                    }
                    else
                    {
                        ProcessStartInfo objProcStartInfo = new ProcessStartInfo();
                        objProcStartInfo.FileName = Application.StartupPath + "\\NaviUpdate.exe";
                        objProcStartInfo.Arguments = string.Join(" ", args);
                        objProcStartInfo.Verb = "runas";
                        Process.Start(objProcStartInfo);
                    }
                }
                else
                {
                    CLDMessageBox.Show("凯立德提示", "不是正常的启动方式，请正常启动", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
        }

        /// <summary>
        /// 从服务器上下载即时升级文件
        /// </summary>
        /// <returns></returns>
        private static bool GetLiveUpdateFile()
        {
            try
            {
                string serverVer = "";
                string path = "";
                Hashtable UpdateFileHs;
                bool isZip = false;
                string tempPath = "";
                string alertMsg = "";
                string localPath = System.Windows.Forms.Application.StartupPath + "\\liveUpdate.xml";
                string pcLiveUpdateFileUrl = "http://update.example/pcliveupdate/liveUpdate.xml";
                AutoUpdate au = new AutoUpdate();
                au.ServerList = "http://update.example/pcliveupdate/";
                au.UpdateFileName = "liveUpdate.xml";
                // CheckUpdate compares the local liveUpdate.xml with the server's list. A positive
                // result means files are to be fetched, and the out values give the server
                // version, download path, file table and zip mode.
                int res = au.CheckUpdate(localPath, out serverVer, out path, out UpdateFileHs, out isZip, out tempPath, out alertMsg);
                // This overwrites whatever temp name CheckUpdate returned, so DownFiles always
                // receives "NaviUpdate.exe".
                tempPath = "NaviUpdate.exe";
                if (res > 0)
                {
                    // Only the directory part of the returned path is kept; downloaded files are
                    // read from that folder.
                    path = Path.GetDirectoryName(path);
                    au.DownFile += new DownFileEvent(au_DownFile);
                    au.DownFiles(serverVer, path, UpdateFileHs, isZip, tempPath, out alertMsg);
                    string filePath = path;
                    string appStartPath = Application.StartupPath;
                    // The downloaded list replaces the local liveUpdate.xml, so the next
                    // CheckUpdate compares against the new version.
                    File.Copy(filePath + "\\liveUpdate.xml", appStartPath + "\\liveUpdate.xml", true);
                    int maxfile = UpdateFileHs.Count;
                    int iFile = 1;
                    foreach (DictionaryEntry de in UpdateFileHs)
                    {
                        // Each table value is a string array whose first element is the file name
                        // relative to both the download folder and the startup folder.
                        string[] val = (string[])de.Value;
                        string serverfile = "";
                        string localsfile = "";
                        string localHost = "";
                        localHost = filePath + "\\" + val[0];
                        localsfile = appStartPath + "\\" + val[0];
                        // In zip mode, "name.ext" is read as "name.zip" from the download folder
                        // and extracted into the startup folder. Otherwise the file is copied only
                        // when its target path lies inside the program folder.
                        if (isZip)
                        {
                            string zipfilepath = filePath + "\\" + Path.GetFileNameWithoutExtension(val[0]) + ".zip";
                            Navi.Control.Autoupdate.Compression.unZipDirectory(zipfilepath, Application.StartupPath);
                        }
                        else if (XmlUpdate.IsInsideFolder(appStartPath, localsfile)) //列表中的文件名须在程序目录之内
                        {
                            CopyFile(localHost, localsfile, val[0]);
                        }
                        iFile++;
                    }
                }
                else
                {
                }
                // Returns true both when an update was applied and when none was needed; false
                // only after an exception has been shown.
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        private static void au_DownFile(int MaxFile, int currFile, string FileName, long filesize, int scale)
        {
        }


        /// <summary>
        /// Copies SourcePath to objPath in blocks of 2097152 bytes (2 MiB). FileName is not used.
        /// Errors are logged rather than thrown, so a failed copy leaves the caller unaware.
        /// </summary>
        public static void CopyFile(string SourcePath, string objPath, string FileName)
        {
            FileStream fsSource = null;
            FileStream fsObj = null;
            try
            {
                // The target is deleted first because it is opened in Append mode, which would
                // otherwise keep its old contents.
                if (File.Exists(objPath)) File.Delete(objPath);
                fsSource = new FileStream(SourcePath, FileMode.Open);
                fsObj = new FileStream(objPath, FileMode.Append);
                int startPos = 0;
                byte[] buff = new byte[2097152];
                while (startPos < fsSource.Length)
                {
                    // The last block is shrunk to the bytes that remain. For a 5 MiB file,
                    // startPos goes 0 → 2 MiB → 4 MiB; at 4 MiB, 4 + 2 ≥ 5, so the buffer becomes
                    // 1 MiB and the loop ends at 5 MiB.
                    if ((startPos + buff.Length) >= fsSource.Length)
                    {
                        buff = new byte[fsSource.Length - startPos];
                    }
                    fsSource.Seek(startPos, SeekOrigin.Begin);
                    fsSource.Read(buff, 0, buff.Length);
                    fsObj.Seek(startPos, SeekOrigin.Begin);
                    fsObj.Write(buff, 0, buff.Length);
                    startPos += buff.Length;
                }
                fsSource.Close();
                fsObj.Close();
            }
            catch (Exception ex)
            {
                Navi.Base.Method.Common.SaveLog("Program.cs->CopyFile", "rendavio", "复制文件时出错", ex);
            }
            finally
            {
                // Closes the streams on the error path as well; closing a FileStream that is
                // already closed has no further effect.
                if (fsSource != null) fsSource.Close();
                if (fsObj != null) fsObj.Close();
            }
        }

        //使用sysini生成的启动项不兼容,自己写一个
        public static void Inits()
        {
            try
            {
                // Opens the program's key under HKLM\SOFTWARE for writing, creates it when
                // missing, and stores the full path of NaviUpdate.exe as appPath. Writing under
                // HKLM normally needs administrator rights, and any failure is silently ignored.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Fenrizo\\pcNavione", true);

                if (regKey == null)
                {
                    regKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Fenrizo\\pcNavione");
                }

                regKey.SetValue("appPath", Application.StartupPath + "\\NaviUpdate.exe");
            }
            catch (Exception ex)
            {


            }
        }

    }

}
