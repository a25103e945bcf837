using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;
using Fenrizo.Navione.MyNavi;
using Navi.Base.NetWork;
using Xunit;

namespace pcNaviOne.Tests.MyNavi
{
    using Common = Fenrizo.Navione.Baseinfo.Common;

    /// <summary>
    /// The "my device" page in the MyDeviceHost example, its commands raised through the page's Navigating event.
    /// </summary>
    public class MyNaviHostTests
    {
        private const string Demo = "k-demo-1001";
        private const string Other = "k-other-1002";

        [Fact]
        public void ShellMyDeviceDocksItsPageAndTakesTheHostParametersInAnyCase()
        {
            using (MyNaviHost h = new MyNaviHost(new shellMyDevice(), "name", "frmRestore"))
            {
                Assert.IsType<Fenrizo.Navione.MyNavi.frmMain>(h.Page);
                Assert.Equal("frmRestore", h.Page.Name);
                Assert.Equal(MyNaviHost.UrlHead, Common.UrlHead);
                ShellInterface shell = h.Host.Shell;
                shell.AddParameter("LINKDEVICEID", 502);
                shell.AddParameter("Key", "k-2");
                Assert.True(shell.ShellEvent(EventName.InNavione));
                Assert.Equal(502, Common.linkDeviceId);
                Assert.Equal("k-2", Common.Key);
                shell.ShellEvent(EventName.OutNavione);
                Assert.Equal(0, Common.linkDeviceId);
            }
        }

        [Fact]
        public void ShellsWithoutAContainerShowTheirPageAsADialog()
        {
            string work = Path.Combine(Path.GetTempPath(), "mynavi-" + Guid.NewGuid().ToString("N"));
            foreach (ShellInterface shell in new ShellInterface[] { new shellMyDevice(), new shellFenrizoDevice() })
            {
                foreach (DictionaryEntry p in MyDeviceHost.frmHost.DemoParameters(work, new Hashtable()))
                    shell.AddParameter((string)p.Key, p.Value);
                // A device event before any page is shown: shellFenrizoDevice reports it unhandled.
                Assert.Equal(shell is shellMyDevice, shell.ShellEvent(EventName.InNavione));
                Form shown = null;
                using (Timer timer = new Timer { Interval = 50 })
                {
                    timer.Tick += delegate
                    {
                        shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                        if (shown != null) shown.Close();
                    };
                    timer.Start();
                    Assert.True(shell.Shell(null));
                }
                Assert.IsAssignableFrom<frmFenrizo>(shown);
                shown.Dispose();
            }
            Directory.Delete(work, true);
        }

        [Fact]
        public void BindAndUnbindAsTheBoundUserChangeTheServerAndRaiseTheEvents()
        {
            using (MyNaviHost h = new MyNaviHost(new shellFenrizoDevice()))
            {
                h.Answer = c => c == "绑定" ? " 绑 定" : c == "解绑" ? " 解 绑" : null;
                Assert.True(h.Navigate(MyNaviHost.Link("绑定", Demo)));
                Assert.Equal("1001", Common.binduid);
                Assert.Equal("demo", Common.bindusername);
                Assert.Contains("onUserBand 1001", h.Events);
                Assert.NotNull(MyNaviHost.Link("解绑", Demo));

                h.Navigate(MyNaviHost.Link("解绑", Demo));
                Assert.Equal("", Common.binduid);
                Assert.Contains("onUserDebind", h.Events);
                Assert.NotNull(MyNaviHost.Link("绑定", Demo));
                Assert.Equal(new[] { "绑定", "绑定成功", "解绑", "解绑成功" }, h.Dialogs);
            }
        }

        [Fact]
        public void BindWhenNotLoggedInAsksToLogIn()
        {
            using (MyNaviHost h = new MyNaviHost(new shellFenrizoDevice(), "key", "", "userid", ""))
            {
                h.Navigate(MyNaviHost.Link("绑定", ""));
                Assert.Equal(new[] { "登录" }, h.Dialogs);
                Assert.Equal(new[] { "goto shellIndex" }, h.Events);
                Assert.NotNull(MyNaviHost.Link("绑定", Demo));
            }
        }

        [Fact]
        public void UnbindWhenNotLoggedInAsksToLogInAsTheBoundUser()
        {
            Assert.True(FenrizoDevice.Bind_navigator(MyNaviHost.UrlHead, Demo, "501", true));
            using (MyNaviHost h = new MyNaviHost(new shellFenrizoDevice(), "key", "", "userid", "", "binduid", "1001", "bindusername", "demo"))
            {
                string user = null;
                h.OnGoto = (name, e) => user = (string)e.parameters["username"];
                h.Navigate(MyNaviHost.Link("解绑", ""));
                Assert.Equal(new[] { "goto Login" }, h.Events);
                Assert.Equal("demo", user);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UnbindAsAnotherUserGoesOnOnlyAfterASuccessfulLogin(bool loginSucceeds)
        {
            Assert.True(FenrizoDevice.Bind_navigator(MyNaviHost.UrlHead, Demo, "501", true));
            using (MyNaviHost h = new MyNaviHost(new shellFenrizoDevice(), "key", Other, "userid", 1002, "username", "other", "binduid", "1001", "bindusername", "demo"))
            {
                ShellInterface shell = h.Host.Shell;
                h.Answer = c => c == "解绑" ? (h.Dialogs.Count == 1 ? " 登 录" : " 解 绑") : null;
                h.OnGoto = (name, e) =>
                {
                    Assert.Equal("1", e.parameters["ischeckuser"]);
                    // The host's Login: when the bound account's password is right it hands the shell the current
                    // login again and sets Cancel.
                    if (!loginSucceeds) return;
                    shell.AddParameter("key", Other);
                    shell.AddParameter("userid", 1002);
                    shell.ShellEvent(EventName.onShow);
                    e.Cancel = true;
                };
                h.Navigate(MyNaviHost.Link("解绑", Other));
                Assert.Equal(loginSucceeds ? new[] { "解绑", "解绑", "解绑成功" } : new[] { "解绑" }, h.Dialogs);
                Assert.Equal(loginSucceeds, h.Events.Contains("onUserDebind"));
                Assert.Equal(loginSucceeds, MyNaviHost.Link("绑定", Demo) != null);
            }
        }

        [Theory]
        [InlineData("cmd=login@@value=demo", "Login", "demo")]
        [InlineData("cmd=Update@@value=@@", "shellUpdate", null)]
        public void LoginAndUpdateCommandsGotoTheirModules(string command, string module, string user)
        {
            using (MyNaviHost h = new MyNaviHost(new shellFenrizoDevice()))
            {
                string given = null;
                h.OnGoto = (name, e) => given = (string)e.parameters["username"];
                Assert.True(h.Navigate(MyNaviHost.UrlHead + "?CLD://" + command));
                Assert.Equal(new[] { "goto " + module }, h.Events);
                Assert.Equal(user, given);
            }
        }

        [Fact]
        public void RestoreDownloadsAndUnpacksThePackagesAndSavesTheAsn()
        {
            using (MyNaviHost h = new MyNaviHost(new shellFenrizoDevice()))
            {
                h.Navigate(MyNaviHost.Link("一键恢复", Demo));
                Assert.True(h.Visible("picTip") && h.Visible("picRestore"));

                h.Click("picRestore");
                Assert.True(h.Host.IsLocked);
                Assert.True(HomeKit.Wait(() => h.Visible("picReturn"), 30));
                string data = Path.Combine(h.Work, "card", "NaviOne", "Data");
                Assert.Equal("restored data", File.ReadAllText(Path.Combine(data, "NaviData", "poi.dat")));
                Assert.Equal("restored map", File.ReadAllText(Path.Combine(data, "NaviMap", "map.dat")));
                Assert.Equal("restored app", File.ReadAllText(Path.Combine(MyNaviHost.AppFolder, "NaviOne.txt")));
                Assert.Equal("ASN-501-R2", File.ReadAllText(Path.Combine(h.Work, "card", "NaviOne", "naviasn.cld")));
                Assert.Equal(new[] { "PortStop Ready True", "PortStop Success False" }, h.Events);
                Assert.False(h.Host.IsLocked);
                Assert.Empty(h.Dialogs);
            }
        }

        [Fact]
        public void RestoreWithAPackageMissingFailsUnlocksAndDeletesTheDownloads()
        {
            using (MyNaviHost h = new MyNaviHost(new shellFenrizoDevice()))
            {
                string temp = Path.Combine(h.Work, "temp");
                File.WriteAllText(Path.Combine(temp, "data.zip.kcld"), "partly downloaded");
                File.WriteAllText(Path.Combine(temp, "data.zip.torrent"), "");
                h.Navigate(MyNaviHost.Link("一键恢复", Demo).Replace("/app/pkg.zip", "/app/missing.zip"));
                h.Click("picRestore");

                Assert.True(HomeKit.Wait(() => h.Dialogs.Count > 0 && !h.Host.IsLocked, 30));
                Assert.Equal(new[] { "导航恢复失败" }, h.Dialogs);
                Assert.Equal("PortStop Success False", h.Events[h.Events.Count - 1]);
                Assert.False(h.Visible("picTip") || h.Visible("picRestore"));
                Assert.Empty(Directory.GetFiles(temp));
            }
        }
    }
}
