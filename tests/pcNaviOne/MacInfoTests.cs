/*
 * Drives the home page's device panel and the restore page through a running main window with a
 * test card linked, and checks labels, buttons, the device list and what the server side records.
 * Each test nests the startup files, the card and the main window in using blocks, so they are
 * disposed in reverse order. Two private helpers change the card before it is linked. NewAsn makes
 * a serial the server has never seen. Verinfo rewrites the card's verinfo.txt, so the rewrite has
 * to come before Link for the link to see it. The tests that bind a card on the server do so
 * before the window starts, because the binding has to exist when the card is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Navi.Base.NetWork;
using pcNaviOne.Tests.MyNavi;
using Xunit;

namespace pcNaviOne.Tests
{
    /// <summary>
    /// The home page's device panel (frmMacInfo) for a linked card, and what the linked device and the account carry to
    /// the restore page.
    /// </summary>
    public class MacInfoTests
    {
        [Fact]
        public void Linked_card_fills_the_device_panel_and_unlinking_clears_it()
        {
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain())
            {
                // The panel is taken once, before linking, so the same instance is checked after
                // both the link and the removal. Its controls must follow the link state without
                // the panel being reopened.
                frmMacInfo mac = HomeKit.Find<frmMacInfo>(HomeKit.HomeLogIn(main));
                card.Link(main);

                Assert.Equal(Common.LinkDevice.version, HomeKit.Field<Label>(mac, "labDevVersion").Text);
                // The name label joins the device name and the connected marker with a slash.
                Assert.Equal(Common.LinkDevice.name + "/已连接", HomeKit.Field<Label>(mac, "labMacName").Text);
                Assert.False(HomeKit.Field<PictureBox>(mac, "picNoConn").Visible);
                Control upgrade = HomeKit.Field<Control>(mac, "btnMain1");
                Assert.True(upgrade.Visible);
                Assert.Equal("开始升级", upgrade.Text);

                // OutNavione takes the linked device away, as happens when a card is removed. The
                // no-connection picture showing again is the one sign checked that the panel was
                // reset.
                Common.OutNavione(Common.LinkDevice);
                Assert.True(HomeKit.Field<PictureBox>(mac, "picNoConn").Visible);
            }
        }

        [Fact]
        public void A_card_linked_before_login_carries_its_binding_to_the_restore_page()
        {
            // Binds key k-demo-1001 (uid 1001, user demo) on the server before anything starts.
            // The assert stops the test early if the binding fails, since the final check relies
            // on it.
            Assert.True(FenrizoDevice.Bind_navigator(Common.urlhead, "k-demo-1001", "501", true));
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain())
            {
                try
                {
                    card.Link(main);
                    HomeKit.HomeLogIn(main);
                    // Calls the upload handler by name with the window as sender, in place of a
                    // click. DoEvents then lets the restore page's queued work run before the
                    // binding fields are read.
                    HomeKit.Call(main, "picUpload_Click", main, EventArgs.Empty);
                    Application.DoEvents();

                    // Both values are compared as one array, so a failure shows the uid and the
                    // user name together.
                    Assert.Equal(new[] { "1001", "demo" }, new[] { Fenrizo.Navione.Baseinfo.Common.binduid, Fenrizo.Navione.Baseinfo.Common.bindusername });
                }
                finally
                {
                    // Releases the binding in finally, so the server's state does not carry over
                    // when an assert fails.
                    FenrizoDevice.Bind_navigator(Common.urlhead, "k-demo-1001", "501", false);
                }
            }
        }

        [Fact]
        public void Unbinding_as_another_account_goes_on_after_the_bound_accounts_password()
        {
            Assert.True(FenrizoDevice.Bind_navigator(Common.urlhead, "k-demo-1001", "501", true));
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain())
            {
                // Logs in as a second account (other, uid 1002) while the card stays bound to
                // demo. This sets up an unbind by an account that does not own the binding.
                HomeKit.LogIn(HomeKit.Find<frmLoginin>(HomeKit.Find<frmLoginMain>(main)), "other", "other123", false);
                card.Link(main);
                HomeKit.Call(main, "picUpload_Click", main, EventArgs.Empty);
                Application.DoEvents();
                WebBrowser page = HomeKit.Find<WebBrowser>(HomeKit.Field<Panel>(main, "panel1").Controls["frmRestore"]);

                List<string> shown = null;
                // Dialogs waits for the login form and logs in there as the bound account, demo.
                // Inside it, Boxes collects every message box raised while the restore page
                // follows the unbind link for key k-other-1002, with Yes as the answer given to
                // them.
                HomeKit.Dialogs("frmLogin", () => shown = HomeKit.Boxes(() => HomeKit.Navigating(page, MyNaviHost.Link("解绑", "k-other-1002")),
                    DialogResult.Yes), f => HomeKit.LogIn(f, "demo", "demo123", false));

                Assert.Contains(shown, t => t.StartsWith("解绑成功"));
                // After the unbind, the page offers a bind link for the same key, which shows that
                // the card was released.
                Assert.NotNull(MyNaviHost.Link("绑定", "k-other-1002"));
            }
        }

        [Fact]
        public void A_card_the_server_does_not_know_is_registered_and_linked_under_its_new_id()
        {
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain())
            {
                // Swaps the card's serial for a fresh one before linking, so the server has no
                // record of the card and must register it.
                Verinfo(card, "ASN0000501", NewAsn());
                card.Link(main);
                HomeKit.LogIn(HomeKit.Find<frmLoginin>(HomeKit.Find<frmLoginMain>(main)), "other", "other123", false);

                Assert.Contains(Common.LinkDevice, Common.Devices);
                // The machine page for account 1002 must list the new device id with the connected
                // marker. This ties the registration to the account that logged in after the link.
                Assert.NotNull(HomeKit.PageLink(Common.MyMachineUrl + "UID=1002&key=k-other-1002&LinkDeviceId=" + Common.LinkDevice.id, "(已连接)"));
                Assert.NotEqual("网点信息", HomeKit.Field<Control>(HomeKit.Find<frmMacInfo>(main), "btnMain1").Text);
            }
        }

        [Fact]
        public void A_second_unknown_card_linked_after_login_is_registered_under_an_id_of_its_own()
        {
            // The first serial is kept so that its entry can be found again in the second run.
            string first = NewAsn();
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain())
            {
                Verinfo(card, "ASN0000501", first);
                card.Link(main);
                HomeKit.HomeLogIn(main);
            }
            // A second start logs in at startup (ShowMain(true)), so this card is linked after
            // login, unlike the first.
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain(true))
            {
                Verinfo(card, "ASN0000501", NewAsn());
                card.Link(main);

                Assert.Contains(Common.LinkDevice, Common.Devices);
                // The first card's entry must still exist with a different id. Otherwise the two
                // unknown cards would have shared one id.
                Assert.Contains(Common.Devices, d => d.ASN == first && d.id != Common.LinkDevice.id);
            }
        }

        [Fact]
        public void The_theme_update_writes_the_newer_theme_into_the_card()
        {
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain())
            {
                card.Link(main);
                HomeKit.HomeLogIn(main);
                Button spec = HomeKit.Field<Button>(HomeKit.Find<frmMacInfo>(main), "btnSpec");
                Assert.True(spec.Enabled);

                // The update dialog is closed only once its info label shows the theme update
                // result, so the update runs to its end before the file is compared.
                HomeKit.Dialogs("frmUpdateSpec", () => spec.PerformClick(), f =>
                {
                    if (HomeKit.Field<Label>(f, "labInfo").Text.StartsWith("专题更新")) f.Close();
                });
                // The card's Subject4.dat must match, byte for byte as text, the server's theme
                // file under theme\0100.
                Assert.Equal(File.ReadAllText(Path.Combine(HomeKit.Stubs, "server", "files", "www.navi-portal.example", "theme", "0100", "Subject4.dat")),
                    File.ReadAllText(Path.Combine(card.Root, "NaviOne", "Subject4.dat")));
            }
        }

        [Fact]
        public void A_card_at_the_newest_theme_is_offered_no_theme_update()
        {
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain())
            {
                // Raises the card's recorded theme version from 3 to 4, the newest, so no theme
                // update is offered and the button stays disabled.
                Verinfo(card, "SubjectFileVer=3", "SubjectFileVer=4");
                card.Link(main);
                HomeKit.HomeLogIn(main);
                frmMacInfo mac = HomeKit.Find<frmMacInfo>(main);

                Assert.Equal("无可更新专题", HomeKit.Field<Label>(mac, "labSpecUpInfo").Text);
                Assert.False(HomeKit.Field<Button>(mac, "btnSpec").Enabled);
            }
        }

        [Theory]
        [InlineData(true, "已连接设备有新版本可以升级", "专题主题，100个")]
        [InlineData(false, "无法进行升级，请到周边升级网点检查升级或\n拨打400-123-4567咨询。", "无可更新专题")]
        public void The_device_panel_shows_the_upgrade_and_theme_state_without_a_version_object_or_a_login(bool login, string upgrade, string theme)
        {
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain(login))
            using (frmMacInfo mac = new frmMacInfo())
            {
                card.Link(main);
                // With login, AutoVersion is cleared after linking and before Show, so the panel
                // must build its text without a version object. Without login, the text is the one
                // shown to a guest.
                if (login)
                    Common.AutoVersion = null;
                mac.Show();

                Assert.Equal(upgrade, HomeKit.Field<Label>(mac, "labDevInfo").Text);
                Assert.Equal(theme, HomeKit.Field<Label>(mac, "labSpecUpInfo").Text);
            }
        }

        [Fact]
        public void An_up_to_date_card_takes_the_contact_number()
        {
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain(true))
            {
                card.Link(main);
                frmMacInfo mac = HomeKit.Find<frmMacInfo>(main);
                // Calls the update-ended handler directly, as after a finished update, which
                // switches the panel to the contact form.
                HomeKit.Call(mac, "Common_OnUpdateEnded");
                TextBox mobile = HomeKit.Field<TextBox>(mac, "txtMobile");
                Button submit = HomeKit.Field<Button>(mac, "btnMain1");
                Assert.True(mobile.Visible && submit.Visible);

                mobile.Text = "13900000000";
                // No message box means the eleven-digit number was accepted without a validation
                // prompt.
                Assert.Empty(HomeKit.Boxes(() => submit.PerformClick()));
                Assert.Equal("提交成功", HomeKit.Field<Label>(mac, "labSaveVerOK").Text);
            }
        }

        static string NewAsn()
        {
            // Takes the first 8 hex digits of a new GUID in N format (32 digits, no hyphens),
            // giving a value such as "ASN3f2a9c1b" that differs on each call.
            return "ASN" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        static void Verinfo(HomeKit.Card card, string from, string to)
        {
            // The card keeps its identity, such as serial and theme version, in
            // NaviOne\verinfo.txt under its root.
            string verinfo = Path.Combine(card.Root, "NaviOne", "verinfo.txt");
            // Replaces every occurrence of from with to. If from does not occur, the file is
            // written back unchanged and the test goes on with the card's original data.
            File.WriteAllText(verinfo, File.ReadAllText(verinfo).Replace(from, to));
        }
    }
}
