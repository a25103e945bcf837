/*
 * Tests AutoUpdate.CheckUpdate, which reads a local update list, downloads the server list named
 * at its Url into a temporary folder and counts the listed files whose server version is newer.
 * DownFiles then fetches the files that were found, and a last test edits a list with XmlFileUtil.
 * The constructor points the Temp variable at a fresh folder, and Dispose restores the variable
 * and deletes the folder.
 */
using System;
using System.Collections;
using System.IO;
using Navi.Control.Autoupdate;
using Xunit;

namespace pcNaviOne.Tests.pcNaviOne
{
    /// <summary>
    /// AutoUpdate.CheckUpdate against the lists on the server stand-in (update.example/pcliveupdate/): a newer
    /// file is found and downloaded (also past a ninth release), an equal version is none; XmlFileUtil edits a list.
    /// </summary>
    public class AutoUpdateTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "navi-update-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved so that Dispose can restore the variable for later tests.
        /// </summary>
        private readonly string oldTemp = Environment.GetEnvironmentVariable("Temp");

        public AutoUpdateTests()
        {
            Directory.CreateDirectory(dir);
            // The Windows variable XmlUpdate puts its temporary folder in.
            Environment.SetEnvironmentVariable("Temp", dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("Temp", oldTemp);
            Directory.Delete(dir, true);
        }

        [Theory]
        [InlineData("liveUpdate.xml", "NaviUpdate.exe", "1.0.1.14", 1)]   // the stand-in lists 1.0.1.15
        [InlineData("liveUpdate.xml", "NaviUpdate.exe", "1.0.1.9", 1)]
        [InlineData("UpdateList.xml", "pcNaviOne.exe", "1.0.1.14", 0)]    // the stand-in lists 1.0.1.14 too
        public void CheckUpdateFindsOnlyNewerFiles(string listName, string pic, string localVer, int expected)
        {
            string local = Path.Combine(dir, listName);
            File.WriteAllText(local, "<AutoUpdater><Url>http://update.example/pcliveupdate/</Url><Files>"
                + "<File pic=\"" + pic + "\" Ver=\"" + localVer + "\" linkurl=\"\" /></Files></AutoUpdater>");
            AutoUpdate au = new AutoUpdate();
            // CheckUpdate looks for the server list under this name.
            au.UpdateFileName = listName;
            string url, serverList, tempPath, msg;
            Hashtable files;
            bool isZip;

            int res = au.CheckUpdate(local, out url, out serverList, out files, out isZip, out tempPath, out msg);

            Assert.Equal(expected, res);
            Assert.Equal(expected, files.Count);
            Assert.Equal("http://update.example/pcliveupdate/", url);
            Assert.True(File.Exists(Path.Combine(tempPath, listName)));
            Assert.Equal(expected, au.CheckUpdate(local));
            if (expected > 0)
            {
                // Each found file's entry is a string array whose second item is the server's
                // version.
                Assert.Equal("1.0.1.15", ((string[])files[pic])[1]);
                au.DownFiles(url, tempPath, files, isZip, "NaviUpdate.exe", out msg);
                Assert.StartsWith("Stand-in for NaviUpdate.exe", File.ReadAllText(Path.Combine(tempPath, pic)));
            }
        }

        [Fact]
        public void DeleteNodeRemovesTheKeyFromTheFile()
        {
            string file = Path.Combine(dir, "list.xml");
            File.WriteAllText(file, "<AutoUpdater><Application><zip>0</zip><Update>1</Update></Application></AutoUpdater>");

            // Only the Update key is removed; its sibling zip keeps its value.
            Assert.True(XmlFileUtil.DeleteNode(file, "AutoUpdater/Application", "Update"));

            Assert.Null(XmlFileUtil.FindNode(file, "AutoUpdater/Application/Update"));
            Assert.Equal("0", XmlFileUtil.ReadXML(file, "AutoUpdater/Application", "zip"));
        }
    }
}
