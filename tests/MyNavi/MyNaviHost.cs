using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            Hashtable given = new Hashtable(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i + 1 < parameters.Length; i += 2)
                given[(string)parameters[i]] = parameters[i + 1];
            Hashtable p = frmHost.DemoParameters(Work, given);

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
            get { return HomeKit.Find<Form>(Host); }
        }

        /// <summary>
        /// The page's browser navigates to url: its Navigating event is raised (no browser engine here).
        /// </summary>
        public bool Navigate(string url)
        {
            return HomeKit.Navigating(HomeKit.Find<WebBrowser>(Host), url);
        }

        /// <summary>
        /// The command URL of the link named text on the server's "my device" page for this device and key.
        /// </summary>
        public static string Link(string text, string key)
        {
            return HomeKit.PageLink(UrlHead + "?mod=cldpnd&ctrl=navigator&deviceId=501&key=" + key, "<a href=\"([^\"]+)\">" + text + "</a>");
        }

        public void Click(string name)
        {
            HomeKit.Call(HomeKit.Find<System.Windows.Forms.Control>(Page, x => x.Name == name), "OnClick", EventArgs.Empty);
        }

        public bool Visible(string name)
        {
            return HomeKit.Find<System.Windows.Forms.Control>(Page, x => x.Name == name).Visible;
        }

        private void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible).ToList())
            {
                Dialogs.Add(f.Text);
                string text = Answer(f.Text);
                Button b = text == null ? f.AcceptButton as Button : HomeKit.Find<Button>(f, x => x.Text == text);
                if (b != null)
                    b.PerformClick();
                else
                    f.Close();
            }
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
