using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Fenrizo.Navione.NaviFile;
using Xunit;

namespace pcNaviOne.Tests.NaviFile
{
    public class FileDeleteTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "navifile-del-" + Guid.NewGuid().ToString("N"));

        public FileDeleteTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "maps", "city"));
            File.WriteAllText(Path.Combine(_root, "readme.txt"), "card");
            File.WriteAllText(Path.Combine(_root, "maps", "city", "roads.dat"), "roads");
            File.SetAttributes(Path.Combine(_root, "readme.txt"), FileAttributes.ReadOnly);
        }

        public void Dispose()
        {
            if (Directory.Exists(_root))
            {
                foreach (string f in Directory.GetFiles(_root, "*", SearchOption.AllDirectories))
                    File.SetAttributes(f, FileAttributes.Normal);
                Directory.Delete(_root, true);
            }
        }

        [Fact]
        public void Delete_RemovesTheTreeOnItsThreadAndReportsEachItem()
        {
            List<string> events = new List<string>();
            ManualResetEvent done = new ManualResetEvent(false);
            bool cancelled = true;
            FileDelete fd = new FileDelete();
            fd.ItemIndexed += (s, e) => events.Add("indexed " + Path.GetFileName(e.Source));
            fd.IndexComplete += (s, e) => events.Add("index " + e.FolderCount + "/" + e.FileCount);
            fd.ItemDeled += (s, e) => events.Add("deled " + Path.GetFileName(e.Source));
            fd.DeleteError += (s, e) => events.Add("error " + e.Source);
            fd.DeleteComplete += (s, e) => { cancelled = e.Cancelled; done.Set(); };

            Assert.True(fd.Delete(_root));
            Assert.True(done.WaitOne(30000));

            Assert.False(Directory.Exists(_root));
            Assert.False(cancelled);
            Assert.Equal(new[] { "indexed maps", "indexed readme.txt", "indexed city", "indexed roads.dat", "index 3/2",
                "deled readme.txt", "deled roads.dat", "deled city", "deled maps", "deled " + Path.GetFileName(_root) }, events);
            Assert.Equal(CopyFileStatus.Stopped, fd.Status);
        }

        [Fact]
        public void Stop_AfterIndexing_KeepsTheTreeAndReportsCancelled()
        {
            bool? cancelled = null;
            FileDelete fd = new FileDelete();
            fd.isThread = false;
            fd.IndexComplete += (s, e) => fd.Stop();
            fd.DeleteComplete += (s, e) => cancelled = e.Cancelled;

            fd.Delete(_root);

            Assert.True(cancelled);
            Assert.True(File.Exists(Path.Combine(_root, "maps", "city", "roads.dat")));
        }

        [Fact]
        public void Delete_OfAMissingFolder_ReturnsTrueAndStartsNothing()
        {
            bool completed = false;
            FileDelete fd = new FileDelete();
            fd.DeleteComplete += (s, e) => completed = true;

            Assert.True(fd.Delete(Path.Combine(_root, "none")));
            Assert.False(completed);
        }

        [Fact]
        public void fileWindow_DeleteFile_RemovesAReadOnlyFileAndAnswersFalseForAMissingOne()
        {
            string file = Path.Combine(_root, "readme.txt");

            Assert.True(fileWindow.DeleteFile(file));
            Assert.False(File.Exists(file));
            Assert.False(fileWindow.DeleteFile(file));
        }
    }
}
