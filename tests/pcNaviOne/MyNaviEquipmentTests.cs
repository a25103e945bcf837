/*
 * Follows the my-devices form's start link through its browser's Navigating event. With a device
 * linked, the main window must switch to the upgrade page and show no message box. With no device
 * linked, a box saying the device is not connected must appear instead.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace pcNaviOne.Tests
{
    /// <summary>
    /// The my-devices page's command links, raised through the browser's Navigating event.
    /// </summary>
    public class MyNaviEquipmentTests
    {
        [Theory]
        [InlineData(true, null)]
        [InlineData(false, "设备未连接")]
        public void Update_start_opens_the_upgrade_for_the_linked_device_only(bool linked, string message)
        {
            using (new HomeKit.StartupFiles())
            using (HomeKit.Card card = new HomeKit.Card())
            using (frmMain main = HomeKit.ShowMain(true))
            {
                if (linked)
                    card.Link(main);
                // Takes the href that contains value=start from the page served at the my-machine
                // URL. That link is then fed to Navigating rather than clicked.
                string start = HomeKit.PageLink(Common.MyMachineUrl + "UID=1001&key=k-demo-1001&SoftVer=1.0.1.14&LinkDeviceId=",
                    "href=\"([^\"]*value=start[^\"]*)\"");

                using (frmMyNaviEquipment devices = new frmMyNaviEquipment())
                {
                    devices.Show();
                    List<string> shown = HomeKit.Boxes(() => HomeKit.Navigating(HomeKit.Field<WebBrowser>(devices, "wbDevice"), start));

                    if (linked)
                    {
                        Assert.Empty(shown);
                        Assert.Equal("frmUpdate", HomeKit.Field<string>(main, "selectImage"));
                    }
                    else
                        Assert.Contains(shown, t => t.Contains(message));
                }
            }
        }
    }
}
