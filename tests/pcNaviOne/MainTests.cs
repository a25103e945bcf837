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
        readonly string ini = Path.Combine(Application.StartupPath, "system.ini");

        public void Dispose()
        {
            frmUpdate.state = 0;
            files.Dispose();
        }

        [Fact]
        public void Start_runs_Inits_and_LoadData()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                Application.DoEvents();

                Assert.Equal("frmIndex", HomeKit.Find<frmLoginMain>(main).Name);
                Assert.Equal("1.0.1.14", HomeKit.Field<Label>(main, "lblVer").Text);
                Assert.NotEqual("", IniFile.IniReadValue(ini, "Config", "filedown"));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Linked_card_shows_the_device_and_sets_the_modules_until_it_goes(bool login)
        {
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = new frmMain())
            {
                main.Show();
                Application.DoEvents();
                if (login)
                    HomeKit.HomeLogIn(main);
                card.Link(main);

                Assert.NotNull(Common.LinkDevice);
                Assert.EndsWith("已连接", HomeKit.Field<Label>(main, "lblDevice").Text);
                Assert.NotNull(HomeKit.Field<PictureBox>(main, "picDevice").Image);
                Assert.Equal(new[] { login, login, login, login }, Modules(main));

                Common.OutNavione(Common.LinkDevice);

                Assert.Null(Common.LinkDevice);
                Assert.Equal("设备未连接", HomeKit.Field<Label>(main, "lblDevice").Text);
                Assert.Null(HomeKit.Field<PictureBox>(main, "picDevice").Image);
                Assert.Equal(new[] { login, false, false, false }, Modules(main));
            }
        }

        static bool[] Modules(frmMain main)
        {
            return new[] { "picMyDevice", "picUpgrade", "picBack", "picUpload" }
                .Select(n => HomeKit.Field<PictureBox>(main, n).Enabled).ToArray();
        }

        [Theory]
        [InlineData(10, false, "该设备正在进行升级")]
        [InlineData(0, true, "该设备正在进行【备份】")]
        public void Module_switching_is_refused_while_busy(int state, bool locked, string message)
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                Application.DoEvents();
                frmUpdate.state = state;
                main.status = new StatusInfo(StatusInfo.emStatus.None, "备份", locked);

                List<string> shown = HomeKit.Boxes(() => HomeKit.Call(main, "picMyDevice_Click", main, EventArgs.Empty));

                Assert.Contains(shown, t => t.Contains(message));
                Assert.Equal("frmIndex", HomeKit.Field<string>(main, "selectImage"));
            }
        }

        [Fact]
        public void Second_start_brings_the_window_back()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                Application.DoEvents();
                main.Visible = false;
                IniFile.IniWriteValue(ini, "SoftWare", "AppOpenFlag", "1");

                HomeKit.Call(main, "timer1_Tick", main, EventArgs.Empty);

                Assert.True(main.Visible);
                Assert.Equal("0", IniFile.IniReadValue(ini, "SoftWare", "AppOpenFlag"));
            }
        }
    }
}
