/*
 * Tests the backup and restore modules, opened through the main window's buttons after logging in
 * from its home page with a copy of the card linked. Backup and restore lock the main window while
 * they run; WhileLocked checks the lock, clicks another module meanwhile and waits for the lock to
 * lift. The restore page works through links in its browser, raised here as Navigating events,
 * which bind or unbind the device on the server. Dispose closes the window, resets the device's
 * binding and removes the files written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;
using Fenrizo.Navione.MyNavi;
using Navi.Base.NetWork;
using pcNaviOne.Tests.MyNavi;
using Xunit;

namespace pcNaviOne.Tests
{
    /// <summary>
    /// The backup (frmBack, shellBack) and restore (frmRestore, 001's page) modules, opened through the main window's
    /// module buttons while logged in with a copy of the card stand-in linked.
    /// </summary>
    public class BackRestoreTests : IDisposable
    {
        /// <summary>
        /// The logged-in account's key, used for the restore page's links and for the binding
        /// reset.
        /// </summary>
        const string Key = "k-demo-1001";
        readonly HomeKit.StartupFiles files = new HomeKit.StartupFiles();
        readonly HomeKit.Card card = new HomeKit.Card();
        readonly frmMain main;

        public BackRestoreTests()
        {
            // If showing or linking fails, no instance exists for xUnit to dispose, so cleanup
            // runs here before rethrowing.
            try
            {
                main = HomeKit.ShowMain(true);
                card.Link(main);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            // main is null when ShowMain failed.
            main?.Dispose();
            // Device 501 is bound and unbound by the restore page test; this call resets its
            // binding on the server for the next test.
            FenrizoDevice.Bind_navigator(Common.urlhead, Key, "501", false);
            if (Directory.Exists(MyNaviHost.AppFolder))
                Directory.Delete(MyNaviHost.AppFolder, true);
            card.Dispose();
            // Disposed last, after the window is gone, because StartupFiles waits for the
            // program's threads and restores system.ini.
            files.Dispose();
        }

        Form Open(string button, string module)
        {
            HomeKit.Call(main, button, main, EventArgs.Empty);
            Application.DoEvents();
            // Modules are forms placed in panel1; the string indexer finds the one whose Name is
            // module.
            return (Form)HomeKit.Field<Panel>(main, "panel1").Controls[module];
        }

        /// <summary>
        /// Runs act, then tries to open the my-devices module and waits for the main window to unlock;
        /// returns the message boxes shown.
        /// </summary>
        List<string> WhileLocked(Action act)
        {
            return HomeKit.Boxes(() =>
            {
                act();
                // act must return while its work still runs, leaving the window locked.
                Assert.True(main.status.isLock);
                // A module click made during the lock; the tests expect it to show a busy message
                // rather than switch module.
                HomeKit.Call(main, "picMyDevice_Click", main, EventArgs.Empty);
                HomeKit.Wait(() => !main.status.isLock, 30);
                Application.DoEvents();
            });
        }

        [Fact]
        public void Backup_copies_the_address_book_and_history_routes_with_the_modules_locked()
        {
            Form page = Open("picBack_Click", "frmBack");

            List<string> shown = WhileLocked(() => HomeKit.Call(page, "btnBack_Click", page, EventArgs.Empty));

            Assert.Contains(shown, t => t.Contains("该设备正在进行【备份】"));
            Assert.Contains(shown, t => t.Contains("备份成功"));
            Assert.False(main.status.isLock);
            // The click made during the lock did not switch away from the backup module.
            Assert.Equal("frmBack", HomeKit.Field<string>(main, "selectImage"));
            Assert.Equal(100, HomeKit.Field<ProgressBar>(page, "progressBarSetup").Value);
            // The backup is filed under the linked device's id, 501.
            string bak = Path.Combine(Application.StartupPath, "FileDown", "UpdateBak", "501", "AddrHisTrak");
            foreach (string name in new[] { "AddrParams.cld", "HisTrackParams.cld" })
                Assert.Equal(File.ReadAllText(Path.Combine(card.Root, "NaviOne", "NaviParamsFile", name)), File.ReadAllText(Path.Combine(bak, name)));
        }

        [Fact]
        public void Backup_without_such_files_says_so()
        {
            // Empties the card's parameter folder so that there is nothing to back up.
            foreach (string f in Directory.GetFiles(Path.Combine(card.Root, "NaviOne", "NaviParamsFile")))
                File.Delete(f);
            Form page = Open("picBack_Click", "frmBack");

            List<string> shown = HomeKit.Boxes(() => HomeKit.Call(page, "btnBack_Click", page, EventArgs.Empty));

            Assert.Contains(shown, t => t.Contains("没有地址簿和历史轨迹"));
            Assert.False(main.status.isLock);
        }

        [Fact]
        public void Restore_page_binds_and_unbinds_the_linked_device_and_follows_it()
        {
            Form page = Open("picUpload_Click", "frmRestore");
            Assert.IsType<frmFenrizo>(page);
            WebBrowser web = HomeKit.Find<WebBrowser>(page);

            // Answering Yes binds the device to user 1001, and the page then offers an unbind link
            // instead.
            HomeKit.Boxes(() => HomeKit.Navigating(web, MyNaviHost.Link("绑定", Key)), DialogResult.Yes);
            Assert.Equal(new[] { "1001", "demo" }, new[] { Common.LinkDevice.binduid, Common.LinkDevice.bindusername });
            Assert.NotNull(MyNaviHost.Link("解绑", Key));

            HomeKit.Boxes(() => HomeKit.Navigating(web, MyNaviHost.Link("解绑", Key)), DialogResult.Yes);
            Assert.Equal(new[] { "", "" }, new[] { Common.LinkDevice.binduid, Common.LinkDevice.bindusername });
            Assert.NotNull(MyNaviHost.Link("绑定", Key));

            // Dropping the link sets the device id to 0; linking again brings back 501.
            Common.OutNavione(Common.LinkDevice);
            Assert.Equal(0, Fenrizo.Navione.Baseinfo.Common.linkDeviceId);
            card.Link(main);
            Assert.Equal(501, Fenrizo.Navione.Baseinfo.Common.linkDeviceId);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Shell_login_opens_the_login_dialog_and_gives_the_restore_page_the_new_key(bool login)
        {
            Open("picUpload_Click", "frmRestore");
            // Source names the shell page that asks for a login.
            parameterEventArgs args = new parameterEventArgs(false, new Hashtable { { "Source", "shellFenrizoDevice" } });
            HomeKit.Dialogs("frmLogin", () => HomeKit.Boxes(() => HomeKit.Call(main, "_shell_onGotoModule", "Login", args)), f =>
            {
                if (login) HomeKit.LogIn(f, "other", "other123", false);
                else f.DialogResult = DialogResult.Cancel;
            });

            // The request is cancelled only when the login went through, and in that case the key
            // and user id are the other account's.
            Assert.Equal(login, args.Cancel);
            Assert.Equal(login ? new[] { "k-other-1002", "1002" } : new[] { Key, "1001" },
                new[] { Fenrizo.Navione.Baseinfo.Common.Key, Fenrizo.Navione.Baseinfo.Common.UserId });
        }

        [Fact]
        public void Restore_runs_with_the_main_window_locked_until_it_ends()
        {
            Form page = Open("picUpload_Click", "frmRestore");
            // The page's one-click restore link is followed before the restore picture is clicked.
            HomeKit.Navigating(HomeKit.Find<WebBrowser>(page), MyNaviHost.Link("一键恢复", Key));

            List<string> shown = WhileLocked(() => HomeKit.Call(page, "picRestore_Click", page, EventArgs.Empty));

            // Only the busy message from the click during the lock appears; no other box is shown.
            Assert.Contains("该设备正在进行【恢复】", Assert.Single(shown));
            Assert.False(main.status.isLock);
            // The restore writes the card's data, the program's app folder and the card's
            // naviasn.cld.
            Assert.Equal("restored data", File.ReadAllText(Path.Combine(card.Root, "NaviOne", "NaviData", "poi.dat")));
            Assert.Equal("restored app", File.ReadAllText(Path.Combine(MyNaviHost.AppFolder, "NaviOne.txt")));
            Assert.Equal("ASN-501-R2", File.ReadAllText(Path.Combine(card.Root, "NaviOne", "naviasn.cld")));
        }
    }
}
