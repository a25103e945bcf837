/*
 * Checks the main window itself: the start, the device label and module buttons as a card is
 * linked, removed and linked again, module switching while busy, handlers that open site links,
 * the update check, and the exit and about dialogs. xUnit builds a new instance for each test, so
 * the startup files field is created per test and removed in Dispose. ini holds the settings file
 * path that the handlers read and write. Private handlers are called by name through HomeKit.Call
 * with the window as sender, and their effects are read from controls and settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;
using Navi.Base.Control;
using Xunit;

namespace pcNaviOne.Tests
{
    /// <summary>
    /// The main window: start, a linked card and its removal, module switching, a second start.
    /// </summary>
    public class MainTests : IDisposable
    {
        readonly HomeKit.StartupFiles files = new HomeKit.StartupFiles();
        readonly string ini = HomeKit.Ini;

        public void Dispose()
        {
            files.Dispose();
        }

        [Fact]
        public void Start_runs_Inits_and_LoadData()
        {
            using (frmMain main = HomeKit.ShowMain())
            {
                // Right after start, the login panel is the index page and the version label shows
                // the program version. A nonblank filedown entry in Config shows that the start
                // wrote its settings.
                Assert.Equal("frmIndex", HomeKit.Find<frmLoginMain>(main).Name);
                Assert.Equal("1.0.1.14", HomeKit.Field<Label>(main, "lblVer").Text);
                Assert.NotEqual("", IniFile.IniReadValue(ini, "Config", "filedown"));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Linked_card_shows_the_device_and_sets_the_modules_until_it_goes_and_comes_again(bool login)
        {
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain(login))
            {
                card.Link(main);

                Assert.NotNull(Common.LinkDevice);
                Assert.EndsWith("已连接", HomeKit.Field<Label>(main, "lblDevice").Text);
                Assert.NotNull(HomeKit.Field<PictureBox>(main, "picDevice").Image);
                // While a card is linked, all four module pictures follow the login state: all
                // enabled when logged in, all disabled when not.
                Assert.Equal(new[] { login, login, login, login }, Modules(main));

                Common.OutNavione(Common.LinkDevice);

                Assert.Null(Common.LinkDevice);
                Assert.Equal("设备未连接", HomeKit.Field<Label>(main, "lblDevice").Text);
                Assert.Null(HomeKit.Field<PictureBox>(main, "picDevice").Image);
                // After removal, only the first module (picMyDevice) keeps the login state. The
                // three that need a device are disabled either way.
                Assert.Equal(new[] { login, false, false, false }, Modules(main));

                // linked again, the card keeps its one device entry
                card.Link(main);
                // The card's default serial is ASN0000501. Single fails on zero matches as well as
                // on two.
                Assert.Single(Common.Devices, d => d.ASN == "ASN0000501");
            }
        }

        [Fact]
        public void Unknown_cards_without_id_or_serial_keep_entries_of_their_own()
        {
            // Two fresh serials, so neither card matches a device the server or the list already
            // holds.
            string[] asns = { "ASN" + Guid.NewGuid().ToString("N").Substring(0, 8), "ASN" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            using (frmMain main = HomeKit.ShowMain())
            {
                foreach (string asn in asns)
                    using (HomeKit.Card card = new HomeKit.Card())
                    {
                        string verinfo = Path.Combine(card.Root, "NaviOne", "verinfo.txt");
                        File.WriteAllText(verinfo, File.ReadAllText(verinfo).Replace("ASN0000501", asn));
                        card.Link(main);
                        // The card is removed before the next one is linked, so each link starts
                        // with no device connected.
                        Common.OutNavione(Common.LinkDevice);
                    }

                // The whole list must equal the two serials in link order, so each unknown card is
                // added once and none replaces the other.
                Assert.Equal(asns, Common.Devices.Select(d => d.ASN));
            }
        }

        [Fact]
        public void FillPath_gives_blank_paths_the_local_defaults()
        {
            using (frmMain main = HomeKit.ShowMain())
            {
                Navi.Base.NetWork.DeviceInfo item = new Navi.Base.NetWork.DeviceInfo { version = "C0100-C6101" };
                item.Path.Programpath = @"K:\NaviOne";

                // FillPath is given the program path and the item, and fills the item's blank file
                // paths.
                HomeKit.Call(main, "FillPath", item.Path.Programpath, item);

                // The default is the program path plus NaviParamsFile and the file name, for
                // example K:\NaviOne with AddrParams.cld gives
                // K:\NaviOne\NaviParamsFile\AddrParams.cld.
                Assert.Equal(@"K:\NaviOne\NaviParamsFile\AddrParams.cld", item.Path.AddressBookFilePath);
                Assert.Equal(@"K:\NaviOne\NaviParamsFile\RPParams.cld", item.Path.RPParamsFilePath);
            }
        }

        static bool[] Modules(frmMain main)
        {
            // The order of names here fixes the order of the arrays in the assertions, with index
            // 0 being picMyDevice.
            return new[] { "picMyDevice", "picUpgrade", "picBack", "picUpload" }
                .Select(n => HomeKit.Field<PictureBox>(main, n).Enabled).ToArray();
        }

        [Theory]
        [InlineData(10, false, "该设备正在进行升级")]
        [InlineData(0, true, "该设备正在进行【备份】")]
        public void Module_switching_is_refused_while_busy(int state, bool locked, string message)
        {
            using (frmMain main = HomeKit.ShowMain())
            {
                // Case 10: frmUpdate.state set to 10 with an unlocked status must give the upgrade
                // message. Case 0: a locked status named 备份 must give the message that names that
                // status in brackets.
                frmUpdate.state = state;
                main.status = new StatusInfo(StatusInfo.emStatus.None, "备份", locked);

                List<string> shown = HomeKit.Boxes(() => HomeKit.Call(main, "picMyDevice_Click", main, EventArgs.Empty));

                Assert.Contains(shown, t => t.Contains(message));
                // selectImage still naming the index page shows that the switch was refused.
                Assert.Equal("frmIndex", HomeKit.Field<string>(main, "selectImage"));
            }
        }

        [Fact]
        public void Second_start_brings_the_window_back()
        {
            using (frmMain main = HomeKit.ShowMain())
            {
                main.Visible = false;
                // AppOpenFlag set to 1 stands for a second start asking the running window to come
                // back.
                IniFile.IniWriteValue(ini, "SoftWare", "AppOpenFlag", "1");

                // One timer tick must show the window and set the flag back to 0, so the request
                // is handled only once.
                HomeKit.Call(main, "timer1_Tick", main, EventArgs.Empty);

                Assert.True(main.Visible);
                Assert.Equal("0", IniFile.IniReadValue(ini, "SoftWare", "AppOpenFlag"));
            }
        }

        [Theory]
        [InlineData("picTitle_Click", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fhome.php%3fmod%3dspace%26uid%3d1001")]
        [InlineData("kmoney_LinkClicked", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fhome.php%3fmod%3dspacecp%26ac%3dk")]
        [InlineData("PicBoxKb_Click", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fhome.php%3fmod%3dspacecp%26ac%3dk")]
        [InlineData("labHomeMsgNum_LinkClicked", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fhome.php%3fmod%3dspace%26do%3dnotice")]
        [InlineData("picHomeMessage_Click", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fhome.php%3fmod%3dspace%26do%3dnotice")]
        [InlineData("labPersonMsgNum_LinkClicked", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fhome.php%3fmod%3dspace%26do%3dpm")]
        [InlineData("picPersonMessage_Click", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fhome.php%3fmod%3dspace%26do%3dpm")]
        [InlineData("help_Click", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fforum.php%3fmod%3dviewthread%26tid%3d70506%26page%3d1%26extra%3d%23pid477698")]
        [InlineData("feedBack_Click", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fforum.php%3fmod%3dviewthread%26tid%3d82220%26extra%3dpage%253D1")]
        [InlineData("个人资料ToolStripMenuItem_Click", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fhome.php%3fmod%3dspacecp%26ac%3dprofile")]
        [InlineData("tsmiSet_Click", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fhome.php%3fmod%3dspacecp%26ac%3dprofile")]
        [InlineData("tsmiLiveUpdate_Click", "www.navi-portal.example", "http%3a%2f%2fwww.navi-portal.example%2fhome.php%3fmod%3dspacecp%26ac%3dprofile%26op%3dpassword")]
        [InlineData("tsmiDevice_Click", "www.galnotec.example", "http%3a%2f%2fwww.galnotec.example%2fhome.php%3fmod%3dspacecp%26ac%3davatar")]
        public void Menu_items_and_links_open_the_site_through_its_sso_jump(string handler, string host, string page)
        {
            using (frmMain main = HomeKit.ShowMain(true))
            {
                // Each handler must open exactly one URL: the host's sso.php jump carrying the
                // logged-in key, with the target page appended already URL-encoded. The handler is
                // called with null event args, so it must not depend on them.
                Assert.Equal(new[] { "http://" + host + "/sso.php?ac=jump&key=k-demo-1001&url=" + page },
                    HomeKit.Opened(() => HomeKit.Call(main, handler, main, null)));
            }
        }

        [Theory]
        [InlineData("1.0.1.13", "存在新版本")]    // the stand-in lists 1.0.1.14
        [InlineData("1.0.1.14", "当前为最新版本")]
        public void Check_for_updates_reports_a_newer_or_the_current_version(string local, string message)
        {
            string list = Path.Combine(Application.StartupPath, "UpdateList.xml");
            string text = File.ReadAllText(list);
            try
            {
                // Rewrites the version in UpdateList.xml to the local value under test. finally
                // puts the file back, even when the window or an assert fails.
                File.WriteAllText(list, text.Replace("1.0.1.14", local));
                using (frmMain main = HomeKit.ShowMain())
                {
                    List<string> shown = HomeKit.Boxes(() => HomeKit.Call(main, "tsmiUpdate_Click", main, EventArgs.Empty));

                    // Exactly one message box must appear, and it must contain the expected text.
                    Assert.Contains(message, Assert.Single(shown));
                }
            }
            finally
            {
                File.WriteAllText(list, text);
            }
        }

        [Fact]
        public void Exit_dialog_remembers_its_choice_and_hides_to_the_tray()
        {
            using (frmMain main = HomeKit.ShowMain())
            {
                // picMax is clicked twice, but the exit dialog must appear only once. The first
                // answer ticks "no tip", so the second click acts on the saved choice without
                // asking.
                int asked = HomeKit.Dialogs("frmExit", () =>
                {
                    HomeKit.Call(main, "picMax_Click", main, EventArgs.Empty);
                    HomeKit.Call(main, "picMax_Click", main, EventArgs.Empty);
                }, exit =>
                {
                    HomeKit.Field<RadioButton>(exit, "rbTray").Checked = true;
                    HomeKit.Field<CheckBox>(exit, "chkNoTip").Checked = true;
                    HomeKit.Field<Button>(exit, "btnOK").PerformClick();
                });
                // isMin is static and outlives this window, so it is set back here.
                frmMain.isMin = false;

                Assert.Equal(1, asked);
                // The choice is saved in Config as istip true and isclose false, which is how tray
                // mode with no further prompt is recorded.
                Assert.Equal(new[] { "true", "false" }, new[] { "istip", "isclose" }.Select(k => IniFile.IniReadValue(ini, "Config", k)));
                Assert.False(main.Visible);
                Assert.True(HomeKit.Field<NotifyIcon>(main, "notifyMain").Visible);
            }
        }

        [Fact]
        public void About_opens_from_the_system_menu_with_the_programs_version()
        {
            // the version Program.Main stamps into system.ini before the main window opens
            IniFile.IniWriteValue(ini, "SoftWare", "SoftVer", "1.0.1.14");
            using (frmMain main = HomeKit.ShowMain())
            {
                string version = null;
                bool whole = false;
                Assert.Equal(1, HomeKit.Dialogs("frmAbout", () => HomeKit.Call(main, "tsmiAbout_Click", main, EventArgs.Empty), f =>
                {
                    Label label = HomeKit.Field<Label>(f, "lblVersion");
                    version = label.Text;
                    // A preferred width no larger than the label's width means the version text is
                    // not cut off.
                    whole = label.PreferredWidth <= label.Width;
                    f.Close();
                }));
                Assert.Equal("版本 1.0.1.14", version);
                Assert.True(whole);
            }
        }
    }
}
