using System;
using System.Collections;
using System.Windows.Forms;

namespace Fenrizo.Navione.Baseinfo
{
    /// <summary>
    /// A command the page sends by navigating to a command URL:
    /// "...?CLD://cmd=OperType@@value=DataType@@k1=v1@k2=v2...".
    /// </summary>
    public class webDatainfo
    {
        public string OperType = "";
        public string DataType = "";
        public Hashtable Items = new Hashtable();

        /// <summary>
        /// The parsed command, or null for an ordinary page. OperType is given in lower case.
        /// </summary>
        public static webDatainfo AnalyticUrl(WebBrowserNavigatingEventArgs e)
        {
            string url = e.Url == null ? "" : e.Url.ToString();
            int ss = url.IndexOf("?CLD://");
            if (ss < 0)
                return null;

            string[] str = url.Substring(ss + 7).Split(new string[] { "@@" }, StringSplitOptions.None);
            webDatainfo data = new webDatainfo();
            data.OperType = getArrayValue(str[0].Split('=')).ToLower();
            if (str.Length >= 2)
                data.DataType = getArrayValue(str[1].Split('='));
            if (str.Length >= 3)
            {
                foreach (string item in str[2].Split('@'))
                {
                    string[] kv = item.Split('=');
                    if (kv[0] != "")
                        data.Items[kv[0]] = getArrayValue(kv);
                }
            }
            return data;
        }

        private static string getArrayValue(string[] str)
        {
            if (str != null && str.Length == 2)
                return (str[1] == null ? "" : str[1]).Trim();
            return "";
        }
    }
}
