/*
 * Reads and edits small XML settings files, one call per operation. Each method loads the named
 * file into a fresh XmlDocument, with XmlResolver set to null so loading fetches no external
 * resources, and then works on nodes chosen by a section name or XPath. WriteXML, DeleteNode and
 * UpdateXML save the whole document back and turn any exception into a false result. ReadXML,
 * FindNode, GetNodeValue and GetNodeList let load and lookup exceptions reach the caller, and
 * nothing is kept between calls.
 */
using System.Xml;
using System;
namespace Navi.Control.Autoupdate
{
    public class XmlFileUtil
    {
        /// <summary>
        /// 添加一个节点
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="SectionName"></param>
        /// <param name="KeyName"></param>
        /// <param name="KeyValue"></param>
        /// <returns>成则返回true,错则返回false</returns>
        public static bool WriteXML(string FileName, string SectionName, string KeyName, string KeyValue)
        {
            bool bSucceed = false;

            try
            {
                //如果有XML文档的读写权限的话
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(FileName);

                // The section element is appended even when one with the same name already exists,
                // so repeated calls add duplicate sections; with an empty KeyName or KeyValue the
                // section is written with no child.
                XmlNode node = doc.CreateNode(XmlNodeType.Element, SectionName, "");
                if (KeyName.Length > 0 && KeyValue.Length > 0)
                {
                    XmlElement xe1 = doc.CreateElement(KeyName);
                    XmlText xt = doc.CreateTextNode(KeyValue);
                    node.AppendChild(xe1);
                    // LastChild is the element just appended, so the text goes inside KeyName,
                    // giving for example <Section><Key>Value</Key></Section> under the root
                    // element.
                    node.LastChild.AppendChild(xt);
                }
                XmlElement rootElem = doc.DocumentElement;
                rootElem.AppendChild(node);

                doc.Save(FileName);

                bSucceed = true;
            }
            catch (Exception)
            {
                // A null KeyName or KeyValue, a missing file or a failed save all throw inside the
                // try and end here as false.
                bSucceed = false;
            }

            return bSucceed;
        }
        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="SectionName"></param>
        /// <param name="KeyName"></param>
        /// <returns>成则返回true,错则返回false</returns>
        public static bool DeleteNode(string FileName, string SectionName, string KeyName)
        {
            bool bSucceed = false;

            try
            {
                //如果有XML文档的读写权限的话
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(FileName);

                // SectionName is used as an XPath, so it may match several sections; in each one
                // only the first child named KeyName is removed.
                XmlNodeList nodeList = doc.SelectNodes(SectionName);

                if (nodeList != null)
                {
                    foreach (XmlNode xnf in nodeList)
                    {
                        for (int i = 0; i < xnf.ChildNodes.Count; i++)
                        {
                            if (xnf.ChildNodes[i].Name == KeyName)
                            {
                                xnf.RemoveChild(xnf.ChildNodes[i]);
                                // Stopping here also keeps the index loop from running over a
                                // ChildNodes list that shifted after the removal.
                                break;
                            }

                        }
                    }
                }

                // The file is saved and true is returned even when nothing matched.
                doc.Save(FileName);

                bSucceed = true;
            }
            catch (Exception)
            {
                bSucceed = false;
            }

            return bSucceed;
        }
        /// <summary>
        /// 更新节点
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="SectionName"></param>
        /// <param name="KeyName"></param>
        /// <param name="KeyValue"></param>
        /// <returns>成则返回true,错则返回false</returns>
        public static bool UpdateXML(string FileName, string SectionName, string KeyName, string KeyValue)
        {
            bool bSucceed = false;

            try
            {
                //如果有XML文档的读写权限的话
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(FileName);

                XmlNodeList nodeList = doc.SelectNodes(SectionName);

                if (nodeList != null)
                {
                    foreach (XmlNode xnf in nodeList)
                    {
                        for (int i = 0; i < xnf.ChildNodes.Count; i++)
                        {
                            if (xnf.ChildNodes[i].Name == KeyName)
                            {
                                // Setting InnerText replaces all of that child's content,
                                // including any nested elements, with a single text node.
                                xnf.ChildNodes[i].InnerText = KeyValue;
                                break;
                            }

                        }
                    }
                }

                doc.Save(FileName);

                bSucceed = true;
            }
            catch (Exception)
            {
                bSucceed = false;
            }

            return bSucceed;
        }

        /// <summary>
        /// 读取XML文档值
        /// </summary>
        /// <param name="FileName">文件绝对路径</param>
        /// <param name="SectionName">段落名称</param>
        /// <param name="KeyName">键名称</param>
        /// <returns>返回键值</returns>
        public static string ReadXML(string FileName, string SectionName, string KeyName)
        {
            string KeyValue = "";

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);
            // There is no try block here, so a missing file or a malformed XPath throws to the
            // caller instead of giving an empty value.
            XmlNodeList nodeList = doc.SelectNodes(SectionName);

            if (nodeList != null)
            {
                foreach (XmlNode nf in nodeList)
                {
                    for (int i = 0; i < nf.ChildNodes.Count; i++)
                    {
                        if (nf.ChildNodes[i].Name == KeyName)
                        {
                            // The break leaves only the inner loop, so when several sections
                            // match, the value from the last one holding KeyName is returned; with
                            // no match the result stays empty.
                            KeyValue = nf.ChildNodes[i].InnerText;
                            break;
                        }

                    }
                }
            }
            doc = null;

            return KeyValue;
        }

        /// <summary>
        /// 得到指定Node节点
        /// </summary>
        /// <param name="FileName">文件路径</param>
        /// <param name="xPath">xpath路径</param>
        /// <returns></returns>
        public static XmlNode FindNode(string FileName, string xPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);

            // Returns null when nothing matches; the node stays attached to the document loaded in
            // this call, so changes made to it are not written to the file.
            XmlNode xNode = doc.SelectSingleNode(xPath);

            return xNode;
        }

        /// <summary>
        /// 获取Node的值
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public static string GetNodeValue(string FileName, string xPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);

            XmlNode xNode = doc.SelectSingleNode(xPath);

            // When xPath matches nothing, xNode is null and this line throws; XmlUpdate catches
            // that to treat an absent flag as an empty value.
            return xNode.InnerText;
        }



        /// <summary>
        /// 得到指定Node节点
        /// </summary>
        /// <param name="FileName">文件路径</param>
        /// <param name="xPath">xpath路径</param>
        /// <returns></returns>
        public static XmlNodeList GetNodeList(string FileName, string xPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);

            // ChildNodes holds every child, including comments and text nodes, so callers must
            // filter; the call throws when xPath matches nothing.
            XmlNodeList xNodeList = doc.SelectSingleNode(xPath).ChildNodes;

            return xNodeList;
        }
    }
}
