/*
 * Checks CLDMethod helpers: password hashing, directory paths, folder sizes, deletion of files and
 * folders, and page fetching. getHtmlInfo is also called on OBDAREXMethod.
 */
using System;
using System.IO;
using Navi.Base.Method;
using Xunit;

namespace pcNaviOne.Tests.NaviBase
{
    public class MethodTests
    {
        [Fact]
        public void PasswordIsSentAsLowercaseHexMd5()
        {
            // GetPassword must yield this exact lowercase hex string; the login tests send the
            // same value to the server.
            Assert.Equal("629ecde99b6124eda55916d7ee4a0ae8", CLDMethod.GetPassword("demo123", "http://www.navi-portal.example/"));
        }

        [Theory]
        [InlineData("D:\\Down", "D:\\Down\\")]
        [InlineData("D:\\Down\\", "D:\\Down\\")]
        public void DirPathEndsWithOneSeparator(string path, string expected)
        {
            // A separator is added only when missing, so both inputs give "D:\Down\".
            Assert.Equal(expected, CLDMethod.getDirPath(path));
        }

        [Fact]
        public void FileAndFolderRulesTheImportAndBackupRestOn()
        {
            string dir = Path.Combine(Path.GetTempPath(), "navibase-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(Path.Combine(dir, "sub"));
                File.WriteAllBytes(Path.Combine(dir, "a.rar"), new byte[10]);
                File.WriteAllBytes(Path.Combine(dir, "sub", "b.dat"), new byte[5]);
                // The size includes subfolders: 10 + 5 = 15 bytes. A missing folder counts as 0.
                Assert.Equal(15, CLDMethod.GetDirectoryLength(dir));
                Assert.Equal(0, CLDMethod.GetDirectoryLength(Path.Combine(dir, "missing")));

                Assert.True(CLDMethod.DeleteFile(Path.Combine(dir, "a.rar")));
                Assert.False(File.Exists(Path.Combine(dir, "a.rar")));
                // Deleting a file that is already gone still returns true.
                Assert.True(CLDMethod.DeleteFile(Path.Combine(dir, "a.rar")));

                // DeleteFolder removes the folder together with the file inside it.
                CLDMethod.DeleteFolder(Path.Combine(dir, "sub"));
                Assert.False(Directory.Exists(Path.Combine(dir, "sub")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void HtmlInfoIsThePageTextOrEmptyOnError()
        {
            // A result containing "<" shows the markup text is returned. A page that does not
            // exist gives "".
            Assert.Contains("<", OBDAREXMethod.getHtmlInfo("http://ads.example/template/default/pcinfo/image/adlist.xml"));
            Assert.Equal("", CLDMethod.getHtmlInfo("http://ads.example/no/such/page.html"));
        }
    }
}
