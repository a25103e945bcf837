/*
 * Keeps the process-wide list of DownloadItem jobs and serializes list changes and the XML
 * snapshot under a lock on the list itself. Add only creates and registers an item; it is started
 * separately. Each item's download thread calls DownloadEnded when it finishes or fails, which
 * passes the item to the OnDownloadEnded subscribers through Common.Raise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Navi.Base.Down.BlueLeez;
using Navi.Base.Method;

namespace Navi.Base.Down
{
    /// <summary>
    /// 一个任务下载完成 (item.Completed) 或出错 (item.Error) 时激活
    /// </summary>
    public delegate void EventDownloadEnded(DownloadItem item);

    /// <summary>
    /// 下载任务管理
    /// </summary>
    public static class DownManage
    {
        /// <summary>
        /// Also serves as the lock object for Add, Remove and SaveP2pXml; code enumerating
        /// Downloads from another thread can take the same lock.
        /// </summary>
        private static List<DownloadItem> m_Downloads = new List<DownloadItem>();

        /// <summary>
        /// 所有下载任务
        /// </summary>
        public static List<DownloadItem> Downloads
        {
            get { return m_Downloads; }
        }

        public static event EventDownloadEnded OnDownloadEnded;

        /// <summary>
        /// 加入一个下载任务 (用 Start 开始)
        /// </summary>
        public static DownloadItem Add(string url, string localPath, string btPath, string deviceId, string verCode, string info)
        {
            DownloadItem item = new DownloadItem(url, localPath, btPath, deviceId, verCode, info);
            lock (m_Downloads)
                m_Downloads.Add(item);
            return item;
        }

        /// <summary>
        /// 停止并删除该地址的下载任务
        /// </summary>
        public static void Remove(string url)
        {
            lock (m_Downloads)
            {
                // FindAll copies the matches first, so removing from m_Downloads inside the loop
                // does not disturb the enumeration. Every item with that URL is removed, and Pause
                // only asks its thread to stop after the current block.
                foreach (DownloadItem item in m_Downloads.FindAll(d => d.Url == url))
                {
                    item.Pause();
                    m_Downloads.Remove(item);
                }
            }
        }

        /// <summary>
        /// 保存下载任务列表到程序目录的 p2pdown.xml
        /// </summary>
        public static void SaveP2pXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Downloads");
            doc.AppendChild(root);
            lock (m_Downloads)
            {
                foreach (DownloadItem item in m_Downloads)
                {
                    XmlElement e = doc.CreateElement("Item");
                    e.SetAttribute("Url", item.Url);
                    e.SetAttribute("LocalPath", item.LocalPath);
                    e.SetAttribute("BtPath", item.BtPath);
                    e.SetAttribute("DeviceId", item.DeviceId);
                    e.SetAttribute("VerCode", item.VerCode);
                    e.SetAttribute("Info", item.Info);
                    root.AppendChild(e);
                }
            }
            // The file is written outside the lock from the document already built, and it is
            // replaced on each call.
            doc.Save(Path.Combine(Application.StartupPath, "p2pdown.xml"));
        }

        /// <summary>
        /// 激活 OnDownloadEnded：目标是控件或窗体时转到它的线程上，否则在下载线程上调用
        /// </summary>
        internal static void DownloadEnded(DownloadItem item)
        {
            // where is null, so exceptions thrown by subscribers are swallowed and one failing
            // handler does not stop the rest.
            Common.Raise(OnDownloadEnded, null, item);
        }
    }
}
