using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;
using MyDeviceHost;
using Navi.Base.NetWork;

namespace pcNaviOne.Tests.MyNavi
{
    /// <summary>
    /// The MyDeviceHost example's host window docking a shell, shown on the test thread, with the shell's events
    /// recorded and its dialogs answered from a timer (Answer: caption -> button text, null = the first button).
    /// </summary>
    internal sealed class MyNaviHost : IDisposable
    {
        public const string UrlHead = "http://www.navi-portal.example/";
        public const string AppFolder = "/NaviRestoreApp_7f3c29";
        public readonly string Work = Path.Combine(Path.GetTempPath(), "mynavi-" + Guid.NewGuid().ToString("N"));
        public readonly frmHost Host;
        public readonly List<string> Events = new List<string>();
        public readonly List<string> Dialogs = new List<string>();
        public Func<string, string> Answer = caption => null;
        public Action<string, parameterEventArgs> OnGoto = delegate { };
        private readonly Timer _timer = new Timer { Interval = 50 };

        public MyNaviHost(ShellInterface shell, params object[] parameters)
        {
            Hashtable p = new Hashtable(StringComparer.OrdinalIgnoreCase);
            p["urlHead"] = UrlHead;
            p["userid"] = 1001;
            p["username"] = "demo";
            p["key"] = "k-demo-1001";
            p["binduid"] = "";
            p["bindusername"] = "";
            p["linkDeviceId"] = 501;
            p["sn"] = "SN0001";
            p["ver"] = "1.0.0";
            p["asn"] = "";
            p["appPath"] = Path.Combine(Work, "card", "NaviOne");
            p["DataPath"] = Path.Combine(Work, "card", "NaviOne", "Data");
            p["TempPath"] = Path.Combine(Work, "temp") + Path.DirectorySeparatorChar;
            for (int i = 0; i + 1 < parameters.Length; i += 2)
                p[(string)parameters[i]] = parameters[i + 1];
            Directory.CreateDirectory((string)p["DataPath"]);
            Directory.CreateDirectory((string)p["TempPath"]);

            _timer.Tick += delegate { AnswerDialogs(); };
            _timer.Start();
            Host = new frmHost(shell, p);
            shell.onComponentEvent += (e, h, s) => Events.Add(e + (h != null && h["binduid"] != null ? " " + h["binduid"] : "") + (e == EventName.PortStop ? " " + s.Status + " " + s.isLock : ""));
            shell.onGotoModule += (name, args) => { Events.Add("goto " + name); OnGoto(name, args); };
            Host.Show();
            Application.DoEvents();
        }

        public Form Page
        {
            get { return (Form)Find<Form>(Host, x => true); }
        }

        /// <summary>
        /// The page's browser navigates to url: its Navigating event is raised (no browser engine here).
        /// </summary>
        public bool Navigate(string url)
        {
            WebBrowser web = (WebBrowser)Find<WebBrowser>(Host, x => true);
            WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(new Uri(url), "");
            typeof(WebBrowser).GetMethod("OnNavigating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(web, new object[] { e });
            return e.Cancel;
        }

        /// <summary>
        /// The command URL of the link named text on the server's "my device" page for this device and key.
        /// </summary>
        public static string Link(string text, string key)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                string html = client.DownloadString(UrlHead + "?mod=cldpnd&ctrl=navigator&deviceId=501&key=" + key);
                Match m = Regex.Match(html, "<a href=\"([^\"]+)\">" + text + "</a>");
                return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
            }
        }

        public void Click(string name)
        {
            System.Windows.Forms.Control c = Find<System.Windows.Forms.Control>(Page, x => x.Name == name);
            typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        public bool Visible(string name)
        {
            return Find<System.Windows.Forms.Control>(Page, x => x.Name == name).Visible;
        }

        public bool WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }

        private void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible).ToList())
            {
                Dialogs.Add(f.Text);
                string text = Answer(f.Text);
                Button b = text == null ? f.AcceptButton as Button : Find<Button>(f, x => x.Text == text) as Button;
                if (b != null)
                    b.PerformClick();
                else
                    f.Close();
            }
        }

        private static System.Windows.Forms.Control Find<T>(System.Windows.Forms.Control parent, Func<System.Windows.Forms.Control, bool> match)
        {
            foreach (System.Windows.Forms.Control c in parent.Controls)
            {
                if (c is T && match(c))
                    return c;
                System.Windows.Forms.Control found = Find<T>(c, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
            Host.Dispose();
            // The device goes back to unbound on the server stand-in.
            FenrizoDevice.Bind_navigator(UrlHead, "k-demo-1001", "501", false);
            FenrizoDevice.Bind_navigator(UrlHead, "k-other-1002", "501", false);
            if (Directory.Exists(Work))
                Directory.Delete(Work, true);
            if (Directory.Exists(AppFolder))
                Directory.Delete(AppFolder, true);
        }
    }
}
