/*
 * Tests the card chooser, which lists drives as check boxes, and how the download-type page
 * chooses its download folder. Mono lists no removable drive, so each drive here is a folder under
 * a temp root, built through DriveInfo's nonpublic constructor; deleting the folder takes the
 * drive away. Dispose removes the folders, clears frmMain.devPath and restores the program's
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Navi.Base.Control;
using Xunit;

namespace pcNaviOne.Tests
{
    /// <summary>
    /// Choosing the card among several drives (frmChoose) and the download folder of the download-type page
    /// (frmChooseDownType).
    /// </summary>
    public class ChooseTests : IDisposable
    {
        readonly HomeKit.StartupFiles files = new HomeKit.StartupFiles();
        readonly string root = Path.Combine(Path.GetTempPath(), "drives-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(root)) Directory.Delete(root, true);
            frmMain.devPath = "";
            files.Dispose();
        }

        /// <summary>
        /// A drive: Mono lists no removable drive, so a folder stands for one (Mono's DriveInfo(path, format));
        /// deleting the folder removes the drive.
        /// </summary>
        DriveInfo Drive(string name)
        {
            string path = Path.Combine(root, name);
            Directory.CreateDirectory(path);
            // Mono's constructor that takes a path and a file-system format; vfat gives the drive
            // a card's file system.
            ConstructorInfo ctor = typeof(DriveInfo).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(string), typeof(string) }, null);
            return (DriveInfo)ctor.Invoke(new object[] { path, "vfat" });
        }

        [Fact]
        public void Unchecking_the_chosen_drive_leaves_none_chosen()
        {
            using (frmChoose choose = new frmChoose(new List<DriveInfo> { Drive("E"), Drive("F") }))
            {
                choose.Show();
                CheckBox ckb1 = HomeKit.Field<CheckBox>(choose, "ckb1");
                // OnClick toggles the box as a user click would, so the second call unchecks it.
                HomeKit.Call(ckb1, "OnClick", EventArgs.Empty);
                Assert.True(ckb1.Checked);
                HomeKit.Call(ckb1, "OnClick", EventArgs.Empty);

                // Confirming with nothing chosen must show a message and must not close the
                // chooser with OK.
                List<string> shown = HomeKit.Boxes(() => HomeKit.Call(choose, "obdarexButton1_Click", choose, EventArgs.Empty));

                Assert.Contains(shown, t => t.Contains("请选择存储一张存储卡"));
                Assert.NotEqual(DialogResult.OK, choose.DialogResult);
            }
        }

        [Fact]
        public void Refresh_after_a_drive_is_removed_shows_the_others()
        {
            DriveInfo f = Drive("F");
            using (frmChoose choose = new frmChoose(new List<DriveInfo> { Drive("E"), f }))
            {
                choose.Show();
                // F is removed before the refresh that btnOK_Click performs.
                Directory.Delete(f.Name);

                HomeKit.Call(choose, "btnOK_Click", choose, EventArgs.Empty);

                // Free space is shown in whole gigabytes, as digits followed by G.
                Assert.Matches("^可用空间:[0-9]+G$", HomeKit.Field<Label>(choose, "lab1").Text);
                Assert.Equal(f.Name + "盘", HomeKit.Field<CheckBox>(choose, "ckb2").Text);
            }
        }

        [Fact]
        public void Without_a_download_folder_the_default_one_is_used()
        {
            // An empty filedown entry in system.ini means no folder was chosen; the expected
            // default uses Windows separators even under Mono.
            IniFile.IniWriteValue(HomeKit.Ini, "Config", "filedown", "");
            using (frmChooseDownType choose = new frmChooseDownType())
            {
                Assert.Equal(Application.StartupPath + "\\FileDown\\DownLoad\\", HomeKit.Field<string>(choose, "DownloadPath"));
            }
        }
    }
}
