using System;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

namespace pcNaviOne.Tests
{
    public class BackRestoreTests : IDisposable
    {
        readonly HomeKit.StartupFiles files = new HomeKit.StartupFiles();
        readonly ITestOutputHelper o;
        public BackRestoreTests(ITestOutputHelper o) { this.o = o; }
        public void Dispose() { files.Dispose(); }

        [Fact]
        public void Probe()
        {
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = new frmMain())
            {
                main.Show();
                Application.DoEvents();
                HomeKit.HomeLogIn(main);
                card.Link(main);
                var p = Common.LinkDevice.Path;
                foreach (var f in p.GetType().GetFields())
                    System.IO.File.AppendAllText("/tmp/bt/probe.txt", "\n" + f.Name + "=" + f.GetValue(p));
                System.IO.File.AppendAllText("/tmp/bt/probe.txt", "\n" + "id=" + Common.LinkDevice.id + " sn=" + Common.LinkDevice.SN + " ver=" + Common.LinkDevice.version + " asn=" + Common.LinkDevice.ASN + " gal=" + Common.LinkDevice.isGALNOTEC);
                System.IO.File.AppendAllText("/tmp/bt/probe.txt", "\n" + "filedown=" + Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "/system.ini", "Config", "filedown"));
            }
        }
    }
}
