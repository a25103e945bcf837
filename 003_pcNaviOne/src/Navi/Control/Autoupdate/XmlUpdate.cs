/*
 * Compares a server file list with a local one and downloads the files that are new or have a
 * higher version. CheckUpdate reads a base URL from a config file, and DownUpdateList downloads
 * the server list named by UpdateFileName into a temp folder. CheckForUpdateList then compares the
 * two lists, each parsed by getXmlContent into a Hashtable keyed by file name whose values are
 * string arrays of name, version, name and link. DownFiles takes such a base URL and table,
 * fetches each entry into a local folder and reports progress through the DownFile event.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Net;
using System.IO;
using System.Xml;
using System.Threading;

namespace Navi.Control.Autoupdate
{
    public class XmlUpdate
    {
        private string m_ServerList = "";
        /// <summary>
        /// Appended to the base URL from the config to form the server list address, and also used
        /// as the file name of the downloaded list on disk.
        /// </summary>
        private string m_UpdateFileName = "adList.xml";
        /// <summary>
        /// Buffer size for the streaming DownFiles overload; each Read fills at most this many
        /// bytes.
        /// </summary>
        private const int buff_size = 50240;
        public XmlUpdate()
        {
        }

        public string ServerList
        {
            get
            {
                return m_ServerList;
            }
            set
            {
                m_ServerList = value;
            }
        }
        public string UpdateFileName
        {
            get
            {
                return m_UpdateFileName;
            }
            set
            {
                m_UpdateFileName = value;
            }
        }

        /// <summary>
        /// 获取更新的信息
        /// </summary>
        /// <param name="configfile">记录最后一次升级的url的xml配置文件</param>
        /// <returns> 更新的个数，如果出错了，返回一个负数</returns>
        public int CheckUpdate(string configfile)
        {
            string msg = "";
            string serverLocalPath = "";
            string updateUrl = "";
            bool blnzip = false;

            Hashtable htUpdateFile;
            // Short form that discards the URL, local path, file table and zip flag and returns
            // only the count code.
            return CheckUpdate(configfile, out updateUrl, out serverLocalPath,out htUpdateFile, out blnzip, out msg);
        }
        /// <summary>
        /// 获取更新的信息
        /// </summary>
        /// <param name="configfile">记录最后一次升级的url的xml配置文件</param>
        /// <param name="updateUrl">返回更新文件所在的url地址</param>
        /// <param name="msg">返回错误信息</param>
        /// <returns> 更新的个数，如果出错了，返回一个负数</returns>
        public int CheckUpdate(string configfile, out string updateUrl, out string serverLocalPath, out Hashtable htUpdateFile, out bool blnzip, out string msg)
        {
            htUpdateFile = null;
            updateUrl = "";
            blnzip = false;

            string serverLocalFile = "";
            string serverXmlFile = ""; //服务器中存放的升级列表配置文件的全路径

            ///取得当前的url地址
            if (File.Exists(configfile))
            {
                try
                {
                    // GetNodeValue throws when there is no Url node; the catch leaves updateUrl
                    // and serverXmlFile empty, WebRequest.Create on an empty string then fails in
                    // DownUpdateList, and the call returns -1.
                    updateUrl = XmlFileUtil.GetNodeValue(configfile, "//Url");
                    serverXmlFile = updateUrl + this.m_UpdateFileName;
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Without a config file a fixed default list address is used and updateUrl stays
                // empty.
                serverXmlFile = "http://www.ads.example/template/default/pcinfo/image/adlist.xml";
            }

            serverLocalFile=DownUpdateList(serverXmlFile, out serverLocalPath, out msg);
            // DownUpdateList sets msg only when an exception occurs; if the server reports no
            // positive length it returns an empty path with an empty msg, and the comparison below
            // then finds no server file and yields 0.
            if (msg != "") //下载升级列表出错
                return -1;

            //检查是否有最新的升级,需要升级的文件列表
            int count = CheckForUpdateList(serverLocalFile, configfile, out msg, out htUpdateFile, out blnzip);
            // The result codes pass through unchanged: negative on error (-6 from a comparison
            // failure), 0 when nothing is newer, 999 when the server list sets the Update flag and
            // at least one file is pending, otherwise the number of pending files.
            if (count < 0)
            {
                return count;
            }
            if (count == 0)
            {
                return count;
            }
            if (count == 999)
            {
                return count;
            }
            return count;
        }

        /// <summary>
        /// Progress callback called with total files, 1-based file index, file name, a size and a
        /// percent; the add and remove accessors combine delegates into this field, and each raise
        /// checks it for null first.
        /// </summary>
        private DownFileEvent m_DownFile;
        public event DownFileEvent DownFile
        {
            add { m_DownFile = (DownFileEvent)System.Delegate.Combine(m_DownFile, value); }
            remove { m_DownFile = (DownFileEvent)System.Delegate.Remove(m_DownFile, value); }
        } 

        /// <summary>
        /// 开始下载
        /// </summary>
        /// <param name="updateUrl">服务器的url</param>
        /// <param name="tempUpdatePath">存放升级文件的本地临时目录</param>
        /// <param name="htUpdateFile">要下载的文件</param>
        /// <param name="msg">返回信息</param>
        /// <returns>要大于0则成功，要小于0则失败</returns>
        public int DownFiles(string updateUrl, string tempUpdatePath, Hashtable htUpdateFile, out string msg)
        {
            msg = "";
            // index starts at 1 and advances on every path through the loop, including skipped
            // entries and errors, so it matches the entry's position.
            int fileCount = htUpdateFile.Count;
            int index = 1;

            foreach (DictionaryEntry de in htUpdateFile)  
            {
                WebResponse webRes = null;
                Stream srm = null;
                FileStream fs = null;
                try
                {
                    long fileLength = 0;
                    string[] info = (string[])de.Value;
                    // Names whose full path would fall outside tempUpdatePath, such as ..\x, are
                    // skipped with no download and no error message.
                    if (!IsInsideFolder(tempUpdatePath, tempUpdatePath + "\\" + info[0]))
                    {
                        index++;
                        continue;
                    }
                    string fullurl = updateUrl + info[0];
                    WebRequest webReq = WebRequest.Create(fullurl);
                    webRes = webReq.GetResponse();
                    fileLength = webRes.ContentLength;
                    if (m_DownFile != null)  m_DownFile(fileCount, index, info[0], fileLength, 0);

                    // A length of zero, or -1 when the server sends none, is reported as 100
                    // percent and nothing is written for that file.
                    if (fileLength<=0)
                    {
                        if (m_DownFile != null)  m_DownFile(fileCount, index, info[0], fileLength, 100);
                        index++;
                        continue;
                    }
                    srm = webRes.GetResponseStream();
                    // Each Read may wait up to 600000 ms, ten minutes, before it times out.
                    srm.ReadTimeout = 1000 * 600;
                    // The whole file is held in memory in an array sized from ContentLength, and
                    // each Read asks for the bytes still missing.
                    byte[] bytes = new byte[fileLength];
                    int byteSize = bytes.Length;
                    int size = 0;
                    while (byteSize > 0)
                    {
                        int currentSize = srm.Read(bytes, size, byteSize);
                        if (currentSize <= 0)
                            break;
                        size = size + currentSize;
                        byteSize = byteSize - currentSize;

                        float exacSize = (float)size / 1024;
                        float allSize = (float)bytes.Length / 1024;
                        // Percent is cumulative bytes over total, for example 512 KB of 1024 KB
                        // gives 50; here the event receives the size of the last chunk, not the
                        // file length.
                        int percent = Convert.ToInt32((exacSize / allSize) * 100);
                        if (m_DownFile != null) m_DownFile(fileCount, index, info[0], currentSize, percent);
                        
                    }

                    //保存图片
                    if (!File.Exists(tempUpdatePath))
                    {
                        // CreateDirectory does nothing when the folder already exists, so
                        // repeating it leaves the folder as it is.
                        Directory.CreateDirectory(tempUpdatePath);
                    }
                    string serverTempFile = tempUpdatePath + "\\" + info[0];

                    fs = new FileStream(serverTempFile, FileMode.Create, FileAccess.Write);
                    fs.Write(bytes, 0, bytes.Length);
                    srm.Close();
                    fs.Close();
                }
                catch (Exception e)
                {
                    // An error does not stop the loop; msg keeps the latest error message and is
                    // never cleared, so one failed file makes the method return -1 even if later
                    // files succeed.
                    msg = e.Message;
                }
                finally
                {
                    if (fs != null) fs.Close();
                    if (srm != null) srm.Close();
                    if (webRes != null) webRes.Close();
                }
                index++;
            }
            return msg == "" ? 0 : -1;
        }
        /// <summary>
        /// 开始下载
        /// </summary>
        /// <param name="updateUrl">服务器的url</param>
        /// <param name="tempUpdatePath">存放升级文件的本地临时目录</param>
        /// <param name="htUpdateFile">要下载的文件</param>
        /// <param name="msg">返回信息</param>
        /// <returns>要大于0则成功，要小于0则失败</returns>
        public int DownFiles(string updateUrl, string tempUpdatePath, Hashtable htUpdateFile,  bool blnZip, out string msg)
        {
            msg = "";
            int fileCount = htUpdateFile.Count;
            int index = 1;

            foreach (DictionaryEntry de in htUpdateFile)
            {
                WebResponse webRes = null;
                Stream srm = null;
                FileStream fs = null;
                try
                {
                    long fileLength = 0;
                    string[] info = (string[])de.Value;
                    // In zip mode the package name in info[2] replaces the file name for the URL,
                    // the local path and the event; entries built by getXmlContent set info[2]
                    // equal to info[0], so for them both names are the same.
                    string localName = (blnZip && info[2] != "") ? info[2] : info[0];
                    if (!IsInsideFolder(tempUpdatePath, tempUpdatePath + "\\" + localName))
                    {
                        index++;
                        continue;
                    }
                    string fullurl = "";
                    if (blnZip && info[2] != "")
                        fullurl = updateUrl + info[2]; //保存的是zip压缩包
                    else
                        fullurl = updateUrl + info[0];//保存的文件名

                    WebRequest webReq = WebRequest.Create(fullurl);
                    webRes = webReq.GetResponse();
                    fileLength = webRes.ContentLength;
                    if (m_DownFile != null)
                    {
                        if (blnZip && info[2] != "")
                            m_DownFile(fileCount, index, info[2], fileLength, 0);
                        else
                            m_DownFile(fileCount, index, info[0], fileLength, 0);
                    }

                    if (fileLength <= 0)
                    {
                        if (m_DownFile != null) m_DownFile(fileCount, index, info[0], fileLength, 100);
                        index++;
                        continue;
                    }
                    srm = webRes.GetResponseStream();
                    srm.ReadTimeout = 1000 * 600;
                    //保存图片
                    if (!File.Exists(tempUpdatePath))
                    {
                        Directory.CreateDirectory(tempUpdatePath);
                    }
                    string serverTempFile="";
                    if (blnZip && info[2] != "")
                        serverTempFile = tempUpdatePath + "\\" + info[2];  //保存的是zip压缩包
                    else
                        serverTempFile = tempUpdatePath + "\\" + info[0];//保存的文件名
                    fs = new FileStream(serverTempFile, FileMode.Create, FileAccess.Write);

                    // Unlike the other overload, the body is streamed through a fixed buffer
                    // straight into the file, so memory use does not grow with file size.
                    byte[] bytes = new byte[buff_size];
                    // byteSize counts down the bytes still expected; the loop also ends early when
                    // Read returns 0 at the end of the stream.
                    int byteSize = (int)fileLength;

                    int size = 0;
                    while (byteSize > 0)
                    {
                        int currentSize = srm.Read(bytes, 0, bytes.Length);
                        if (currentSize <= 0)
                            break;
                        size = size + currentSize;
                        byteSize = byteSize - currentSize;

                        float exacSize = (float)size / 1024;
                        float allSize =  (float)fileLength / 1024;
                        int percent = Convert.ToInt32((exacSize / allSize) * 100);
                        if (m_DownFile != null)
                        {
                            if (blnZip && info[2] != "")
                                m_DownFile(fileCount, index, info[2], fileLength, percent);
                            else
                                m_DownFile(fileCount, index, info[0], fileLength, percent);
                        }

                        fs.Write(bytes, 0, currentSize);
                     }

                    srm.Close();
                    fs.Close();
                }
                catch (Exception msge)
                {
                    // Errors are shown to the user instead of returned, except the message of an
                    // aborted thread, so stopping the download thread opens no dialog; the loop
                    // then moves on and the method returns 0.
                    if(msge.Message != "Thread was being aborted.")
                    System.Windows.Forms.MessageBox.Show(msge.Message, "下载出错", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                finally
                {
                    if (fs != null) fs.Close();
                    if (srm != null) srm.Close();
                    if (webRes != null) webRes.Close();
                }
                index++;
            }
            return 0;
        }

        /// <summary>
        /// 判断文件路径是否位于指定目录之内
        /// </summary>
        internal static bool IsInsideFolder(string folder, string filePath)
        {
            // The trailing separator makes a path in C:\tmp2 fail the prefix test for C:\tmp, and
            // the length check rejects the folder itself, for example when the file name is empty.
            string root = Path.GetFullPath(folder + "\\");
            string full = Path.GetFullPath(filePath);
            return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 逐段比较版本号，数字段按数值比较 (1.0.1.10 比 1.0.1.9 高)
        /// </summary>
        private static int CompareVersion(string version1, string version2)
        {
            string[] parts1 = version1.Split('.');
            string[] parts2 = version2.Split('.');
            for (int k = 0; k < Math.Max(parts1.Length, parts2.Length); k++)
            {
                string part1 = k < parts1.Length ? parts1[k] : "0";
                string part2 = k < parts2.Length ? parts2[k] : "0";
                long num1, num2;
                // When either part is not a whole number, the two parts are compared as text
                // instead, so 2a against 10 follows string order.
                int c = long.TryParse(part1, out num1) && long.TryParse(part2, out num2) ? num1.CompareTo(num2) : part1.CompareTo(part2);
                if (c != 0)
                    return c;
            }
            return 0;
        }

        /// <summary>
        /// 下载升级的xml列表文件
        /// </summary>
        /// <param name="serverXmlFile">服务器的xml文件路径</param>
        /// <param name="msg">返回信息</param>
        /// <returns>返回xml文件的本地路径</returns>
        private string DownUpdateList(string serverXmlFile, out string serverLocalFile, out string msg)
        {
            msg = "";
            serverLocalFile = "";

            try
            {
                WebRequest webReq = WebRequest.Create(serverXmlFile);
                WebResponse webRes = webReq.GetResponse();
                // This first request only checks that the server reports a positive content
                // length; its response is closed and the list is then fetched again with
                // WebClient.
                if (webRes.ContentLength > 0)
                {
                    webRes.Close();
                    webReq.Abort();

                    //取得下载文件
                    try
                    {
                        // The temp folder is deleted and recreated on each call so an earlier list
                        // is removed first; if deleting the folder fails, that is ignored and the
                        // old file is deleted below before the download.
                        serverLocalFile = System.Environment.GetEnvironmentVariable("Temp") + "\\_Fenrizo_PC_x_y_";
                        try
                        {
                            if (Directory.Exists(serverLocalFile))
                                Directory.Delete(serverLocalFile, true);
                        }
                        catch
                        {
                        }
                        Directory.CreateDirectory(serverLocalFile);
                        serverLocalFile = serverLocalFile + "\\" + this.m_UpdateFileName;

                        if (File.Exists(serverLocalFile))
                            File.Delete(serverLocalFile);

                        WebClient webClient = new WebClient();
                        webClient.DownloadFile(serverXmlFile, serverLocalFile);
                        webClient.Dispose();
                        return serverLocalFile;
                    }
                    catch (Exception e)
                    {
                        msg = e.Message;
                        serverLocalFile = "";
                        return "";
                    }
                }
                else
                {
                    webRes.Close();
                    webReq.Abort();
                }
            }
            catch (Exception e)
            {
                msg = e.Message;
                return "";
            }
            // Reached when the content length is not positive: the caller gets an empty path and
            // an empty msg.
            return "";
        }

        /// <summary>
        /// 检查xml列表文件中是否有需要下载的文件
        /// </summary>
        /// <param name="serverXmlFile">服务器的xml列表文件</param>
        /// <param name="localXmlFile">本地存放的xml列表文件</param>
        /// <param name="outMsg">出错时返回信息</param>
        /// <param name="updateFileList">返回要更新的文件</param>
        /// <param name="blnzip">返回下载的是否为zip压缩包</param>
        /// <returns>返回要更新的文件的个数/出错时为负数</returns>
        private int CheckForUpdateList(string serverXmlFile, string localXmlFile, out string outMsg, out Hashtable updateFileList, out bool blnzip)
        {
            updateFileList = new Hashtable();
            Hashtable htServerUpdateFile = new Hashtable();// 服务器的文件
            Hashtable htLocalUpdateFile = new Hashtable();// 本地的文件

            outMsg = "";
            blnzip = false;
            try
            {
                //检查有没有要下載的是zip檔案
                string strzip = "";
                try
                {
                    // A missing zip or Update node makes GetNodeValue throw; the empty catch turns
                    // that into an empty string, so only the text 1 sets a flag.
                    strzip = XmlFileUtil.GetNodeValue(serverXmlFile, "AutoUpdater/Application/zip");
                }
                catch
                {
                }
                blnzip = (strzip == "1" ? true : false);

                //检查有没有更新标识
                string strUpdate = "";
                try
                {
                    strUpdate = XmlFileUtil.GetNodeValue(serverXmlFile, "AutoUpdater/Application/Update");
                }
                catch
                {
                }
                bool blnUpdate = (strUpdate == "1" ? true : false);

                int count = 0;
                ////取服务器上的版本列表
                if (File.Exists(serverXmlFile))
                {
                    htServerUpdateFile = getXmlContent(serverXmlFile);
                }
                ////取本地机上的版本列表
                if (File.Exists(localXmlFile))
                {
                    htLocalUpdateFile = getXmlContent(localXmlFile);
                }

                if (File.Exists(serverXmlFile)) //服务器有升级文件
                {
                    if (File.Exists(localXmlFile))
                    {
                        foreach (DictionaryEntry de in htServerUpdateFile)
                        {
                            string serverVersion = "";
                            string localVersion = "";

                            string[] serverInfo = (string[])de.Value;
                            serverVersion = serverInfo[1];
                            Console.WriteLine(serverInfo[0]);
                            object localInfo = null;
                            // Lookup is by file name; a server entry absent from the local list
                            // counts as new, and one that is present counts only when
                            // CompareVersion rates the server version higher.
                            localInfo = htLocalUpdateFile[serverInfo[0]];
                            if (localInfo != null)
                            {
                                string[] localInfoc = (string[])localInfo;
                                localVersion = localInfoc[1];
                                int i = CompareVersion(serverVersion, localVersion);
                                if (i > 0)  ///服务器上的版本比本地版本高
                                {
                                    // Add cannot meet a duplicate key, because the server table is
                                    // itself keyed by these same file names.
                                    updateFileList.Add(serverInfo[0], serverInfo);//记录需要更新的文件
                                    Console.WriteLine(serverInfo[0]);
                                    count++;
                                }
                            }
                            else
                            {
                                updateFileList.Add(serverInfo[0], serverInfo);//记录需要更新的文件
                                Console.WriteLine(serverInfo[0]);
                                count++;
                            }
                        }
                    }
                    else
                    {
                        // With no local list every server entry is pending, and the result is the
                        // same Hashtable object as the server table.
                        updateFileList = htServerUpdateFile;
                        count = updateFileList.Count;
                    }
                }
                else
                {
                    if (File.Exists(localXmlFile))
                    {
                        count = 0;
                    }
                    else
                    {
                        count = 0;
                    }
                }


                // The Update flag changes only a positive count: three pending files return 999
                // instead of 3, while 0 stays 0.
                if (blnUpdate)
                {
                    if (count > 0)
                        return 999;

                    return count;
                }
                return count;
            }
            catch (Exception msg)
            {
                outMsg = msg.Message;
                // -6 marks an unexpected exception during the comparison, with its message in
                // outMsg.
                return -6;
            }
        }

        /// <summary>
        /// 获取xml内容
        /// </summary>
        /// <param name="localXmlFile">xml路径</param>
        /// <returns></returns>
        public Hashtable getXmlContent(string localXmlFile)
        {
            Hashtable htLocalUpdateFile = new Hashtable();
            try
            {
                if (File.Exists(localXmlFile))
                {
                    // Each child of AutoUpdater/Files becomes one entry; GetNodeList throws when
                    // that node is missing, and the outer catch turns that into an empty table.
                    XmlNodeList nodeListLocal = XmlFileUtil.GetNodeList(localXmlFile, "AutoUpdater/Files");
                    //  对本地临时文件节点进行操作 
                    for (int i = 0; i < nodeListLocal.Count; i++)
                    {
                        string[] inf = new string[4];
                        XmlAttributeCollection attrs = nodeListLocal.Item(i).Attributes;
                        // Comment and text nodes have null Attributes, and elements lacking either
                        // pic or Ver are skipped as well.
                        if (attrs == null || attrs["pic"] == null || attrs["Ver"] == null) //注释或缺少属性的节点
                            continue;
                        string fileName = nodeListLocal.Item(i).Attributes["pic"].Value.Trim();
                        string verison = nodeListLocal.Item(i).Attributes["Ver"].Value.Trim();
                        string linkurl = "";
                        try
                        {
                            // linkurl is optional; when it is absent the Value access on a null
                            // attribute throws and the entry keeps an empty link.
                            linkurl = nodeListLocal.Item(i).Attributes["linkurl"].Value.Trim();
                        }
                        catch
                        {
                        }
                        inf[0] = fileName;
                        inf[1] = verison;
                        inf[2] = fileName;
                        inf[3] = linkurl;
                        // The indexer overwrites, so when two elements share a pic name the last
                        // one wins.
                        htLocalUpdateFile[fileName] = inf;
                    }
                }
            }
            catch (Exception)
            {
            }
            return htLocalUpdateFile;
        }

        /// <summary>
        /// 根据主程序名称，关闭该进程
        /// </summary>
        /// <param name="mainAppExe"></param>
        protected void KillMain(string mainAppExe)
        {
            //关闭当前进程
            System.Diagnostics.Process[] procs;
            procs = System.Diagnostics.Process.GetProcesses();

            foreach (System.Diagnostics.Process proc in procs)
            {
                // ProcessName has no extension, so .exe is added and both sides are lowercased;
                // NAVI.EXE matches a process named navi, and only the first match is killed.
                if (proc.ProcessName.ToLower() + ".exe" == mainAppExe.ToLower())
                {
                    for (int iProc = 0; iProc < proc.Threads.Count; iProc++)
                    {
                        // Disposing these ProcessThread objects only releases the wrappers; it
                        // does not stop the threads.
                        proc.Threads[iProc].Dispose();
                    }
                    proc.Kill();
                    break;
                }
            }
        }
    }
}
