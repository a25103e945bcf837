/*
 * Opens the settings dialog through ShowSet, changes four controls from Answer's check callback
 * and clicks the OK button. It then reads back the Config keys the dialog wrote to HomeKit.Ini
 * inside the StartupFiles scope.
 */
using System.IO;
using System.Windows.Forms;
using Navi.Base.Control;
using Navi.Base.Navione;
using Xunit;

namespace pcNaviOne.Tests.NaviBase
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsDialogWritesTheConfigKeysTheProgramReads()
        {
            string ini = HomeKit.Ini;
            using (new HomeKit.StartupFiles())
            {
                // istip starts empty and isclose false; the dialog must show an empty istip as a
                // checked chkTip.
                File.WriteAllText(ini, "[Config]\r\nistip=\r\nisclose=false\r\n");
                bool askedBefore = false;
                ControlTests.Answer("设置", "确定", () =>
                {
                    NavioneCommon.ShowSet("1001", null, FormStartPosition.CenterScreen);
                    // Answer needs a DialogResult; this value is never checked.
                    return DialogResult.None;
                }, f =>
                {
                    // Find with searchAllChildren true reaches nested controls, and the [0] index
                    // throws if a name is missing from the form.
                    askedBefore = ((CheckBox)f.Controls.Find("chkTip", true)[0]).Checked;
                    ((CheckBox)f.Controls.Find("chkTip", true)[0]).Checked = false;
                    ((RadioButton)f.Controls.Find("rdoExit", true)[0]).Checked = true;
                    ((CheckBox)f.Controls.Find("chkAutoLogin", true)[0]).Checked = true;
                    f.Controls.Find("txtFileDown", true)[0].Text = "/tmp/navi-down";
                });
                Assert.True(askedBefore);
                // With chkTip unchecked, istip is stored as "true". Choosing rdoExit stores
                // isclose as "true".
                Assert.Equal("true", IniFile.IniReadValue(ini, "Config", "istip"));
                Assert.Equal("true", IniFile.IniReadValue(ini, "Config", "isclose"));
                Assert.Equal("true", IniFile.IniReadValue(ini, "Config", "itemlogin"));
                Assert.Equal("/tmp/navi-down", IniFile.IniReadValue(ini, "Config", "filedown"));
            }
        }
    }
}
