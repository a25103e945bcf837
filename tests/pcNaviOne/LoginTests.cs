using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace pcNaviOne.Tests
{
    /// <summary>
    /// Home page login (frmLoginMain with frmLoginin) and the login dialog (frmLogin) against the server stand-in.
    /// </summary>
    public class LoginTests : IDisposable
    {
        readonly HomeKit.StartupFiles files = new HomeKit.StartupFiles();

        public void Dispose()
        {
            files.Dispose();
        }

        [Fact]
        public void Home_login_shows_user_kmoney_and_device_page()
        {
            using (frmMain main = HomeKit.ShowMain())
            {
                frmLoginMain home = HomeKit.Find<frmLoginMain>(main);
                HomeKit.LogIn(HomeKit.Find<frmLoginin>(home), "demo", "demo123", false);

                Assert.Equal("demo", HomeKit.Field<Label>(main, "lblUserName").Text);
                Assert.Equal("K币:120", HomeKit.Field<Label>(main, "kmoney").Text);
                Assert.NotNull(HomeKit.Find<frmMacInfo>(home));
            }
        }

        [Theory]
        [InlineData(false, "帐号或密码错误，请重新输入.")]
        [InlineData(true, "密码错误，请重新输入.")]
        public void Wrong_password_says_so(bool dialog, string message)
        {
            using (Form form = dialog ? (Form)new frmLogin { username = "demo" } : new frmLoginin())
            {
                form.Show();
                List<string> shown = HomeKit.Boxes(() => HomeKit.LogIn(form, "demo", "wrong", false));

                Assert.Contains(shown, t => t.Contains(message));
                Assert.Null(Common.loginuser);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Next_start_logs_in_from_navi_cld(bool dialog)
        {
            using (Form form = dialog ? (Form)new frmLogin() : new frmLoginin())
            {
                form.Show();
                HomeKit.LogIn(form, "demo", "demo123", true);
            }
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "navi.cld")));
            Common.loginuser = null;
            Common.Devices = new List<Navi.Base.NetWork.DeviceInfo>();

            using (frmMain main = HomeKit.ShowMain())
            {
                Assert.Equal("demo", Common.loginuser.username);
                Assert.NotNull(HomeKit.Find<frmMacInfo>(HomeKit.Find<frmLoginMain>(main)));
                // the account's devices are fetched during the login, so 我的设备 opens
                Assert.True(HomeKit.Field<PictureBox>(main, "picMyDevice").Enabled);
            }
        }
        [Fact]
        public void Dialog_login_without_remember_password_saves_no_password()
        {
            using (frmLogin form = new frmLogin())
            {
                form.Show();
                HomeKit.LogIn(form, "demo", "demo123", false);
            }
            string plain = Path.Combine(Path.GetTempPath(), "naviInfo-" + Guid.NewGuid().ToString("N"));
            Navi.Base.NetWork.MyNaviInfo.DecryptFile(Path.Combine(Application.StartupPath, "navi.cld"), plain, "CFG_FILE_KEY_PLACEHOLDER");
            Navi.Base.NetWork.MyNaviInfo saved = new Navi.Base.NetWork.MyNaviInfo().ReadCFGInfo(plain);
            File.Delete(plain);

            Assert.Equal("demo", saved.username);
            Assert.Equal("", saved.password);
        }

        [Fact]
        public void Auto_login_that_fails_shows_the_login_form()
        {
            using (Form form = new frmLoginin())
            {
                form.Show();
                HomeKit.LogIn(form, "demo", "demo123", true);
            }
            Common.loginuser = null;

            // navi.cld held open by another program: the auto-login reads it but cannot save it again
            using (new FileStream(Path.Combine(Application.StartupPath, "navi.cld"), FileMode.Open, FileAccess.Read, FileShare.Read))
            using (frmLoginMain home = new frmLoginMain())
            {
                home.Show();
                Assert.NotNull(HomeKit.Find<frmLoginin>(home));
            }
        }

        [Fact]
        public void Home_page_shows_the_ads_of_the_stand_in_and_opens_their_links()
        {
            using (frmLoginMain home = new frmLoginMain())
            {
                home.Show();
                for (int i = 0; i < 200 && !HomeKit.Field<bool>(home, "picDownOk"); i++)
                    Thread.Sleep(50);
                HomeKit.Call(home, "timerImageViewer_Tick", home, EventArgs.Empty);

                Assert.NotNull(HomeKit.Field<PictureBox>(home, "pictureBox3").Image);
                List<string> opened = HomeKit.Opened(() => HomeKit.Call(home, "pictureBox3_Click", home, EventArgs.Empty));
                Assert.StartsWith("http://www.navi-portal.example/pcinfo.php?mod=ad&id=", Assert.Single(opened));
            }
        }

        [Theory]
        [InlineData(false, "llRemerber_LinkClicked", "http://www.navi-portal.example/?ac=login&viewlostpw")]
        [InlineData(false, "llReg_LinkClicked", "http://www.navi-portal.example/member.php?mod=register")]
        [InlineData(true, "linkLabel1_LinkClicked_1", "http://www.navi-forum.example/forum.php?mod=viewthread&tid=187153&extra=page%3D1")]
        public void Home_page_links_open_in_the_browser(bool device, string handler, string url)
        {
            using (frmLoginMain home = new frmLoginMain())
            {
                home.Show();
                if (device)
                    Common.ChangeForm("frmMacInfo");
                Form panel = HomeKit.Find<Form>(home);

                Assert.Equal(new[] { url }, HomeKit.Opened(() => HomeKit.Call(panel, handler, panel, null)));
            }
        }
    }

    /// <summary>
    /// What the pcNaviOne form tests share: private members, message boxes, the browser stand-in's log and the
    /// files the program writes beside itself.
    /// </summary>
    internal static class HomeKit
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        /// <summary>
        /// The first control of type T (and match, when given) below root, each control before its children.
        /// </summary>
        public static T Find<T>(Control root, Func<T, bool> match = null) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                T found = c as T;
                if (found == null || (match != null && !match(found)))
                    found = Find(c, match);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Pumps messages until done or seconds have passed; returns done().
        /// </summary>
        public static bool Wait(Func<bool> done, int seconds = 60)
        {
            for (int i = 0; i < seconds * 20 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return done();
        }

        /// <summary>
        /// Types the account into a login form (frmLogin or frmLoginin) and presses its login picture.
        /// </summary>
        public static void LogIn(Form form, string user, string password, bool autoLogin)
        {
            if (Field<TextBox>(form, "txtUserName").Enabled)
                Field<TextBox>(form, "txtUserName").Text = user;
            Field<TextBox>(form, "txtPassWord").Text = password;
            Field<CheckBox>(form, "cbAutoLogin").Checked = autoLogin;
            Call(form, "picLogin_Click", form, EventArgs.Empty);
            Application.DoEvents();
        }

        /// <summary>
        /// Runs act, answering every message box it shows with answer; returns the boxes' texts.
        /// </summary>
        public static List<string> Boxes(Action act, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            Dialogs("frmMessageBox", act, f =>
            {
                texts.Add(string.Join(" ", Texts(f)));
                f.DialogResult = answer;
            });
            return texts;
        }

        /// <summary>
        /// Runs act, answering each dialog of the form class name it opens with answer; returns how many opened.
        /// The dialogs are disposed afterwards: Mono's engine-less WebBrowser (frmLogin has one), finalized later on
        /// its own thread, would leave every browser that has not navigated yet unable to (its Navigate throws).
        /// </summary>
        public static int Dialogs(string name, Action act, Action<Form> answer)
        {
            int count = 0;
            List<Form> answered = new List<Form>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == name && f.Visible).ToList())
                    {
                        count++;
                        answered.Add(f);
                        answer(f);
                    }
                };
                timer.Start();
                act();
            }
            answered.ForEach(f => f.Dispose());
            return count;
        }

        static IEnumerable<string> Texts(Control c)
        {
            return new[] { c.Text }.Concat(c.Controls.Cast<Control>().SelectMany(Texts));
        }

        /// <summary>
        /// The addresses act opens through the browser stand-in ($NAVI_BROWSER_LOG), waiting for the first.
        /// </summary>
        public static List<string> Opened(Action act)
        {
            string log = Environment.GetEnvironmentVariable("NAVI_BROWSER_LOG");
            int before = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
            act();
            List<string> lines = new List<string>();
            for (int i = 0; i < 100 && lines.Count == 0; i++)
            {
                Thread.Sleep(50);
                if (File.Exists(log)) lines = File.ReadAllLines(log).Skip(before).ToList();
            }
            return lines;
        }

        /// <summary>
        /// Raises the browser's Navigating event with url, as a page's link would; returns whether the page cancelled it.
        /// </summary>
        public static bool Navigating(WebBrowser browser, string url)
        {
            WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(new Uri(url), "");
            Call(browser, "OnNavigating", e);
            return e.Cancel;
        }

        /// <summary>
        /// The first link on the page at url that pattern's group 1 takes (decoded), null when there is none.
        /// </summary>
        public static string PageLink(string url, string pattern)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                Match m = Regex.Match(client.DownloadString(url), pattern);
                return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
            }
        }

        /// <summary>
        /// The main window, shown (and logged in from its home page when login).
        /// </summary>
        public static frmMain ShowMain(bool login = false)
        {
            frmMain main = new frmMain();
            try
            {
                main.Show();
                Application.DoEvents();
                if (login)
                    HomeLogIn(main);
                return main;
            }
            catch
            {
                main.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Logs in from the main window's home page.
        /// </summary>
        public static frmLoginMain HomeLogIn(frmMain main)
        {
            frmLoginMain home = Find<frmLoginMain>(main);
            LogIn(Find<frmLoginin>(home), "demo", "demo123", false);
            return home;
        }

        /// <summary>
        /// The program's system.ini beside it.
        /// </summary>
        public static readonly string Ini = System.IO.Path.Combine(Application.StartupPath, "system.ini");

        /// <summary>
        /// The stand-ins' folder (stubs/) of the repository: the first one holding stubs/card from the test assembly's folder up.
        /// </summary>
        public static string Stubs
        {
            get
            {
                string dir = System.IO.Path.GetDirectoryName(typeof(HomeKit).Assembly.Location);
                while (!Directory.Exists(System.IO.Path.Combine(dir, "stubs", "card")))
                    dir = System.IO.Path.GetDirectoryName(dir);
                return System.IO.Path.Combine(dir, "stubs");
            }
        }

        /// <summary>
        /// A copy of the card stand-in (stubs/card), the root of a linked card's drive.
        /// </summary>
        public sealed class Card : IDisposable
        {
            public readonly string Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "card-" + Guid.NewGuid().ToString("N"));

            public Card()
            {
                string src = System.IO.Path.Combine(Stubs, "card");
                foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
                {
                    string to = Root + f.Substring(src.Length);
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(to));
                    File.Copy(f, to);
                }
            }

            /// <summary>
            /// Links the card as the main window does when it finds the drive.
            /// </summary>
            public void Link(frmMain main)
            {
                Call(main, "CheckNaviOne", Root);
                Application.DoEvents();
            }

            public void Dispose()
            {
                Directory.Delete(Root, true);
            }
        }

        /// <summary>
        /// Resets the login, device and upgrade state and Common's event handlers, and removes afterwards what the program wrote beside itself (and the
        /// ad list's temp folder).
        /// </summary>
        public sealed class StartupFiles : IDisposable
        {
            static readonly string[] names = { "navi.cld", "naviInfo.cld", "system.ini", "mis", "FileDown",
                System.IO.Path.Combine(System.IO.Path.GetTempPath(), "_Fenrizo_PC_x_y_") };
            readonly string[] existing;
            readonly string ini = Ini;
            readonly string iniText;

            public StartupFiles()
            {
                existing = names.Where(n => File.Exists(Path(n)) || Directory.Exists(Path(n))).ToArray();
                iniText = File.Exists(ini) ? File.ReadAllText(ini) : null;
                // Common's static events still hold the windows of earlier tests (the program has one main window
                // and home page): they would answer for the new ones.
                foreach (FieldInfo f in typeof(Common).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(null, null);
                frmUpdate.state = 0;
                Common.loginuser = null;
                Navi.Base.NetWork.UserInfo.lastLogin = null;
                Common.LinkDevice = null;
                Common.Devices = new List<Navi.Base.NetWork.DeviceInfo>();
            }

            static string Path(string name)
            {
                return System.IO.Path.Combine(Application.StartupPath, name);
            }

            public void Dispose()
            {
                // an upgrade's download and install threads still write system.ini and frmUpdate.state: let them end
                foreach (FieldInfo f in typeof(Common).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Thread)))
                    Wait(() => !(f.GetValue(null) is Thread t && t.IsAlive), 30);
                frmUpdate.state = 0;
                foreach (string n in names.Except(existing))
                {
                    // the program's own threads (the ad list's download) may still be writing here
                    for (int i = 0; Directory.Exists(Path(n)); i++)
                    {
                        try { Directory.Delete(Path(n), true); }
                        catch (IOException) { if (i == 50) throw; Thread.Sleep(100); }
                    }
                    if (File.Exists(Path(n))) File.Delete(Path(n));
                }
                if (iniText != null) File.WriteAllText(ini, iniText);
                Common.loginuser = null;
                Common.LinkDevice = null;
            }
        }
    }
}
