/*
 * Tests the uninstall-reason form. Its confirm picture is enabled only while a box is ticked or
 * non-blank text is typed, and confirming sends the reasons to the server and exits. Because
 * confirming ends the process, the second test copies the program's files into a temp folder,
 * compiles the Driver source against the copied exe and runs it under mono. The server's log,
 * named by NAVI_SERVER_LOG, is then read for the request that was sent.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.CSharp;
using Navi.Base.NetWork;
using Xunit;

namespace pcNaviOne.Tests.Uninstall
{
    public class UninstReasonTests : IDisposable
    {
        /// <summary>
        /// Created only by the confirm test, so Dispose checks that it exists before deleting it.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "navi-uninst-" + Guid.NewGuid().ToString("N"));

        // The confirm click ends with Environment.Exit(0), so it runs in a child process: this driver, in a folder
        // beside the program's files, ticks two boxes, types the text given and clicks the confirm picture.
        private const string Driver = @"
using System; using System.Reflection; using System.Windows.Forms;
static class Driver {
    [STAThread] static void Main(string[] args) {
        Form form = new UninstallReason.frmUninstReason();
        Func<string, object> field = n => form.GetType().GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        ((CheckBox)field(""chbox1"")).Checked = true;
        ((CheckBox)field(""chbox3"")).Checked = true;
        ((TextBox)field(""reason"")).Text = args[0];
        form.GetType().GetMethod(""pictureBox1_Click"", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { field(""picSure""), EventArgs.Empty });
        Environment.Exit(3);
    }
}";

        public void Dispose()
        {
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Any ticked box enables the picture, but text of whitespace alone does not count as a
        /// reason.
        /// </summary>
        [Fact]
        public void ConfirmPictureIsEnabledOnlyWhileAReasonIsGiven()
        {
            using (Form form = new UninstallReason.frmUninstReason())
            {
                PictureBox sure = HomeKit.Field<PictureBox>(form, "picSure");
                Assert.False(sure.Enabled);
                HomeKit.Field<CheckBox>(form, "chbox2").Checked = true;
                Assert.True(sure.Enabled);
                HomeKit.Field<CheckBox>(form, "chbox2").Checked = false;
                HomeKit.Field<TextBox>(form, "reason").Text = "   ";
                Assert.False(sure.Enabled);
                HomeKit.Field<TextBox>(form, "reason").Text = "slow";
                Assert.True(sure.Enabled);
            }
        }

        /// <summary>
        /// With saved, an encrypted navi.cld for user demo is put beside the program, and the
        /// request must carry that name; without it, the name must be empty.
        /// </summary>
        [Theory]
        [InlineData(true, "demo")]
        [InlineData(false, "")]
        public void ConfirmSendsTheJoinedReasonsWithTheSavedUserAndExits(bool saved, string username)
        {
            string bin = Path.GetDirectoryName(typeof(UninstallReason.frmUninstReason).Assembly.Location);
            Directory.CreateDirectory(_dir);
            // The driver is compiled against the copied exe and run from the same folder, so the
            // program's libraries must sit beside it.
            foreach (string file in Directory.GetFiles(bin).Where(f => f.EndsWith(".dll") || f.EndsWith("UninstallReason.exe")))
                File.Copy(file, Path.Combine(_dir, Path.GetFileName(file)));
            // SoftVer becomes the request's version, and the empty cpid is expected to be sent as
            // "0".
            File.WriteAllText(Path.Combine(_dir, "system.ini"), "[SoftWare]\r\nSoftVer=1.0.1.14\r\n[System]\r\ncpid=\r\n");
            if (saved)
            {
                MyNaviInfo info = new MyNaviInfo();
                MyNaviInfo.tagUser_Info user = new MyNaviInfo.tagUser_Info { strUserName = "demo", strPassWord = "demo123", strCount = 20 };
                File.WriteAllBytes(Path.Combine(_dir, "naviInfo.cld"), info.GetBytesByNaviInfo(info, user));
                // The plain file is encrypted into navi.cld and then removed, so the check after
                // the run sees only what the program itself left.
                MyNaviInfo.EncryptFile(Path.Combine(_dir, "naviInfo.cld"), Path.Combine(_dir, "navi.cld"), "CFG_FILE_KEY_PLACEHOLDER");
                File.Delete(Path.Combine(_dir, "naviInfo.cld"));
            }
            CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Windows.Forms.dll",
                Path.Combine(_dir, "UninstallReason.exe") }, Path.Combine(_dir, "driver.exe")) { GenerateExecutable = true };
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, Driver);
            // The compiler's errors become the failure message.
            Assert.False(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<CompilerError>()));

            // A space, 32 hex digits, 300 x's and a space. The unique digits find the log line,
            // and the length goes past the 200-character cut.
            string typed = " " + Guid.NewGuid().ToString("N") + new string('x', 300) + " ";
            Process run = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(_dir, "driver.exe") + "\" \"" + typed + "\"") { UseShellExecute = false });
            Assert.True(run.WaitForExit(60000));
            // Driver ends with exit code 3 if the click returns, so 0 shows that the confirm path
            // exited the process.
            Assert.Equal(0, run.ExitCode);
            Assert.False(File.Exists(Path.Combine(_dir, "naviInfo.cld")));

            string log = Environment.GetEnvironmentVariable("NAVI_SERVER_LOG");
            string line = File.ReadAllLines(log).Last(l => l.Contains(typed.Trim().Substring(0, 32)));
            Dictionary<string, object> got = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(line);
            Assert.Equal("uninstall", got["kind"]);
            Assert.Equal(username, got["username"]);
            Assert.Equal("1.0.1.14", got["version"]);
            Assert.Equal("0", got["cpid"]);
            // The fixed prefix is 16 characters: two phrases, each followed by ^. Together with
            // the 332 trimmed characters that makes 348, which is cut to the first 200.
            Assert.Equal(("暂不再使用了^功能不能满足需求^" + typed.Trim()).Substring(0, 200), got["reason"]);
        }
    }
}
