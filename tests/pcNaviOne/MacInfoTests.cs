using System.Windows.Forms;
using Xunit;

namespace pcNaviOne.Tests
{
    /// <summary>
    /// The home page's device panel (frmMacInfo) for a linked card.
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
                frmMacInfo mac = HomeKit.Find<frmMacInfo>(HomeKit.HomeLogIn(main));
                card.Link(main);

                Assert.Equal(Common.LinkDevice.version, HomeKit.Field<Label>(mac, "labDevVersion").Text);
                Assert.Equal(Common.LinkDevice.name + "/已连接", HomeKit.Field<Label>(mac, "labMacName").Text);
                Assert.False(HomeKit.Field<PictureBox>(mac, "picNoConn").Visible);
                Control upgrade = HomeKit.Field<Control>(mac, "btnMain1");
                Assert.True(upgrade.Visible);
                Assert.Equal("开始升级", upgrade.Text);

                Common.OutNavione(Common.LinkDevice);
                Assert.True(HomeKit.Field<PictureBox>(mac, "picNoConn").Visible);
            }
        }
    }
}
