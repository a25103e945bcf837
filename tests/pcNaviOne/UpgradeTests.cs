/*
 * Runs the upgrade module end to end through the main window. The constructor links a temporary
 * card folder as the drive, seeds an old navigation file, and points the download folder at a
 * fresh temp directory. It also counts the server log lines already present, so Received sees only
 * this test's requests. Each test opens the upgrade through Common.SelfUpdate, then drives the
 * download, install, cancel, import or failure path while waiting on the static frmUpdate.state.
 * Dispose waits for that state to settle, closes leftover dialogs, then removes the link, card,
 * startup files and download folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Navi.Base.Control;
using Xunit;

namespace pcNaviOne.Tests
{
    /// <summary>
    /// The upgrade module through the main window: a copy of the card stand-in is the drive "/K" (a link at the root:
    /// the code takes the drive as Programpath.Substring(0, 2), as "E:" on Windows), linked, logged in.
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        /// <summary>
        /// The version the order is expected to carry; it also names the server folder
        /// ServedArchive reads from.
        /// </summary>
        const string Ver = "C0100-C6101-0912345";
        readonly HomeKit.StartupFiles files = new HomeKit.StartupFiles();
        readonly HomeKit.Card card = new HomeKit.Card();
        readonly string drive = "/K";
        /// <summary>
        /// Unique for each test instance, and it ends with a slash because FileDown joins paths
        /// onto it by plain concatenation.
        /// </summary>
        readonly string down = Path.Combine(Path.GetTempPath(), "filedown-" + Guid.NewGuid().ToString("N")) + "/";
        readonly string log = Environment.GetEnvironmentVariable("NAVI_SERVER_LOG");
        /// <summary>
        /// Number of log lines written before this test, which Received skips. It is 0 when the
        /// variable is unset or the file does not exist yet, since File.Exists returns false for
        /// both.
        /// </summary>
        readonly int logStart;
        readonly frmMain main;

        public UpgradeTests()
        {
            // ln -sfn replaces any earlier link at the drive path. Waiting for the process means
            // the link exists before the main window checks the card.
            Process.Start("ln", "-sfn " + card.Root + " " + drive).WaitForExit();
            File.WriteAllText(Navi("old.dat"), "old navigation file");
            // Set before the main window starts, so downloads and backups land in this test's
            // folder, where FileDown looks for them.
            IniFile.IniWriteValue(Ini, "Config", "filedown", down);
            logStart = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
            main = HomeKit.ShowMain(true);
            HomeKit.Call(main, "CheckNaviOne", drive);
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Waits until the upgrade is idle (0) or past 60, so no background step is still
            // touching the card when the link and folders are removed.
            HomeKit.Wait(() => frmUpdate.state == 0 || frmUpdate.state > 60, 10);
            // ToList copies the matching forms first, because disposing a form while enumerating
            // OpenForms would change the collection.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is frmShowMsg || f is frmCancelUpdate || f is frmNoWinRar).ToList())
                f.Dispose();
            main.Dispose();
            // Removes only the link; the card folder itself goes with card.Dispose.
            Process.Start("rm", drive).WaitForExit();
            card.Dispose();
            files.Dispose();
            if (Directory.Exists(down)) Directory.Delete(down, true);
        }

        string Navi(string name)
        {
            return Path.Combine(card.Root, "NaviOne", name);
        }

        static readonly string Ini = HomeKit.Ini;

        string FileDown(string path)
        {
            return down + path;
        }

        /// <summary>
        /// What the server stand-in received during the test, as its JSON lines of that kind.
        /// </summary>
        List<string> Received(string kind)
        {
            // Matches the literal "kind": "..." text, so the log's space after the colon must stay
            // exactly as written here.
            return File.ReadAllLines(log).Skip(logStart).Where(l => l.Contains("\"kind\": \"" + kind + "\"")).ToList();
        }

        frmChooseDownType OpenUpgrade()
        {
            // Starts the upgrade for the currently linked device. The assertion confirms the main
            // window switched to the upgrade page before its choose-download form is looked up.
            Common.SelfUpdate(Common.LinkDevice.id, false, true);
            Application.DoEvents();
            Assert.Equal("frmUpdate", HomeKit.Field<string>(main, "selectImage"));
            return HomeKit.Find<frmChooseDownType>(HomeKit.Find<frmUpdate>(main));
        }

        static void ClickDownload(frmChooseDownType choose)
        {
            HomeKit.Call(choose, "dl_linklbl_LinkClicked", choose, null);
        }

        bool Installed()
        {
            return frmUpdate.state == 0 && File.Exists(Navi(Common.pcNaviParamsFile));
        }

        [Fact]
        public void Download_resumes_backs_up_installs_and_reports()
        {
            frmChooseDownType choose = OpenUpgrade();
            Assert.Contains("\"OrderId\": \"9001\"", choose.UrlContent);
            Directory.CreateDirectory(FileDown("DownLoad"));
            // A 100-byte partial .dcld file makes the download resume. The server log is later
            // checked for a range request starting at byte 100.
            File.WriteAllBytes(FileDown("DownLoad/C0100-C6101.zip.dcld"), ServedArchive("APP.zip").Take(100).ToArray());

            ClickDownload(choose);
            // Continue reads true while the upgrade is under way and empty once it completes, as
            // the last assertion checks.
            Assert.Equal("true", IniFile.IniReadValue(Ini, "ContinueUpgrade", "Continue"));
            Assert.True(HomeKit.Wait(Installed));
            Assert.Equal(new[] { "501", Ver, "NaviOne" }, new[] { "DeviceId", "UpdateVersion", "NaviDir" }
                .Select(k => IniFile.IniReadValue(Ini, "ContinueUpgrade", k)));

            Assert.Contains(Received("download"), l => l.Contains("APP.zip") && l.Contains("bytes=100-"));
            // Before the card is overwritten, its old files are copied under
            // UpdateBak/<DeviceId>/Card.
            Assert.True(File.Exists(FileDown("UpdateBak/501/Card/NaviOne/old.dat")));
            Assert.False(File.Exists(Navi("old.dat")));
            Assert.True(File.Exists(Navi("NaviOne.exe")) && File.Exists(Navi("road.dat")) && File.Exists(Navi("Map/0912.map")));
            Assert.True(File.Exists(Navi("NaviParamsFile/AddrParams.cld")));
            Assert.Equal(Ver, IniFile.IniReadValue(Navi(Common.pcNaviParamsFile), "Setup", "VerCode"));
            Assert.Equal("ASN0000501", IniFile.IniReadValue(Navi("verinfo.txt"), "Version", "ASN"));
            Assert.Contains("\"OrderId\": \"9001\"", Assert.Single(Received("down")));
            Assert.Equal("", IniFile.IniReadValue(Ini, "ContinueUpgrade", "Continue"));
        }

        static byte[] ServedArchive(string name)
        {
            return File.ReadAllBytes(Path.Combine(HomeKit.Stubs, "server/files/www.navi-portal.example/upgrade", Ver, name));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Cancel_during_install_restores_the_card_or_goes_on(bool goOn)
        {
            ClickDownload(OpenUpgrade());
            // State 50 is when frmSetuping is open for cancelling. Installed also ends the wait,
            // in case the install finishes first.
            Assert.True(HomeKit.Wait(() => frmUpdate.state == 50 || Installed()));
            frmSetuping setuping = HomeKit.Find<frmSetuping>(main);
            HomeKit.Field<TextBox>(setuping, "txtReason").Text = "太慢了";
            HomeKit.Field<TextBox>(setuping, "txtQQ").Text = "12345";
            HomeKit.Field<TextBox>(setuping, "txtContact").Text = "13800000000";
            // Count taken before cancelling, so the go-on branch can require a fresh down report.
            int downs = Received("down").Count;
            // Seeds a backed-up track file so the restore path can be checked for copying it back
            // into NaviParamsFile.
            Directory.CreateDirectory(FileDown("UpdateBak/501/AddrHisTrak"));
            File.WriteAllText(FileDown("UpdateBak/501/AddrHisTrak/MyTrack.cld"), "backed-up track");

            HomeKit.Call(setuping, "btnCancelOk_Click", setuping, EventArgs.Empty);
            frmCancelUpdate restore = Application.OpenForms.OfType<frmCancelUpdate>().Single();
            bool trackAtClose = false;
            // Sampled as the restore form closes, so it records whether the track was already back
            // by then.
            restore.FormClosed += delegate { trackAtClose = File.Exists(Navi("NaviParamsFile/MyTrack.cld")); };
            if (goOn)
                HomeKit.Call(restore, "continueBtn_Click", restore, EventArgs.Empty);

            if (goOn)
            {
                Assert.True(HomeKit.Wait(() => Installed() && Received("down").Count > downs));
                Assert.True(File.Exists(Navi("NaviOne.exe")));
                Assert.False(File.Exists(Navi("old.dat")));
                Assert.Empty(Received("cancel"));
            }
            else
            {
                Assert.True(HomeKit.Wait(() => frmUpdate.state == 0 && Received("cancel").Count > 0));
                Assert.True(File.Exists(Navi("old.dat")));
                Assert.False(File.Exists(Navi("NaviOne.exe")));
                Assert.Contains(Application.OpenForms.OfType<frmShowMsg>(), f => HomeKit.Field<Label>(f, "lblMsg").Text == "还原成功");
                Assert.Contains("\"CancelReason\": \"太慢了\", \"qq\": \"12345\", \"contact\": \"13800000000\"", Received("cancel")[0]);
                Assert.True(trackAtClose);
            }
        }

        [Fact]
        public void Import_asked_for_while_the_backup_copies_is_refused()
        {
            OpenUpgrade();
            frmImportData import = HomeKit.Find<frmImportData>(HomeKit.Find<frmUpdate>(main));
            // Clears the private static setupPara by reflection and resets appImport, so the
            // import begins without leftovers from earlier tests.
            typeof(Common).GetField("setupPara", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            frmChooseDownType.appImport = false;
            Directory.CreateDirectory(down);
            File.WriteAllBytes(FileDown("APP.zip"), ServedArchive("APP.zip"));

            List<string> shown = HomeKit.Boxes(() =>
            {
                Common.ShowImportData(true);
                Common.CopyDataing(4, "", "");
                Common.CopyDataing(1, FileDown("APP.zip"), "C0100-C6101.zip");
                // Waits until both the backup thread and the setup thread, if it was started, have
                // ended.
                HomeKit.Wait(() => !import.bakth.IsAlive && (import.setupth == null || !import.setupth.IsAlive));
            });

            // The refusal message shows the import was rejected while the backup ran. The backup
            // itself still completes, but the archive is never placed under DownLoad.
            Assert.Contains(shown, t => t.Contains("正在导入数据,请稍后再试"));
            Assert.True(File.Exists(FileDown("UpdateBak/501/Card/NaviOne/old.dat")));
            Assert.False(File.Exists(FileDown("DownLoad/C0100-C6101.zip")));
            Assert.False(frmChooseDownType.appImport);
        }

        [Fact]
        public void Missing_archive_stops_with_a_message_and_leaves_the_module_usable()
        {
            frmChooseDownType choose = OpenUpgrade();
            // Renames the map archive to one the server lacks, then re-runs Init so the order is
            // parsed again with that name.
            choose.UrlContent = choose.UrlContent.Replace("map.zip", "nomap.zip");
            choose.Init();

            List<string> shown = HomeKit.Boxes(() =>
            {
                ClickDownload(choose);
                HomeKit.Wait(() => frmUpdate.state == 0);
            });

            Assert.Contains(shown, t => t.Contains("下载升级文件失败"));
            Assert.True(choose.Visible);
            Assert.True(File.Exists(Navi("old.dat")));
            // Switching pages afterwards shows the main window was not left stuck on the failed
            // upgrade.
            HomeKit.Call(main, "picMyDevice_Click", main, EventArgs.Empty);
            Assert.Equal("frmMyNaviEquipment", HomeKit.Field<string>(main, "selectImage"));
        }

        [Fact]
        public void Rar_archive_without_its_extractor_shows_frmNoWinRar_and_leaves_the_card()
        {
            // Moving 7z.dll away leaves the rar archive without an extractor. The finally block
            // restores it even if the wait fails, so later tests still have it.
            string dll = Path.Combine(Application.StartupPath, "7z.dll");
            File.Move(dll, dll + ".off");
            try
            {
                ClickDownload(OpenUpgrade());
                Assert.True(HomeKit.Wait(() => Application.OpenForms.OfType<frmNoWinRar>().Any() && frmUpdate.state == 0));
            }
            finally
            {
                File.Move(dll + ".off", dll);
            }
            Assert.True(File.Exists(Navi("old.dat")));
            Assert.True(HomeKit.Find<frmChooseDownType>(main).Visible);
        }

        [Fact]
        public void Order_names_the_local_archives()
        {
            frmChooseDownType choose = OpenUpgrade();

            // These values derive from Ver: "C0100-C6101-0912345" gives appVerCode "C0100-C6101".
            // The last segment gives mapVer "0912", its first four digits, and dataVerCode
            // "0912345800x480", with 800x480 appended. The data archive is a rar.
            Assert.Equal(new[] { "501", "9001", Ver, "C0100-C6101", "0912345800x480", "0912", ".zip", ".rar", ".zip" },
                new[] { "DeviceId", "OrderId", "VerCode", "appVerCode", "dataVerCode", "mapVer", "_exappName", "_exdataName", "_exmapName" }
                    .Select(n => HomeKit.Field<string>(choose, n)));
            // rarFileSize is the total byte length of the three served archives.
            Assert.Equal(new[] { "APP.zip", "data.rar", "map.zip" }.Sum(n => ServedArchive(n).Length), HomeKit.Field<double>(choose, "rarFileSize"));
            Assert.Equal(3, frmChooseDownType.DownFileNum);
        }
    }
}
