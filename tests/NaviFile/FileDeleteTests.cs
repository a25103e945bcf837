/*
 * Exercises FileDelete, which first indexes a folder tree and then deletes its files and folders.
 * It raises an event for each item indexed or deleted, one when indexing ends, one per failure and
 * one when the run completes. Each test gets a fresh tree in the temp folder: the root holds a
 * read-only readme.txt of 4 characters and maps/city/roads.dat of 5. With isThread set to false a
 * run happens inside Delete, so its events have fired by the time Delete returns; otherwise Delete
 * returns at once and the test waits for DeleteComplete. Dispose clears the read-only attribute
 * and removes whatever the test left.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Fenrizo.Navione.NaviFile;
using Xunit;

namespace pcNaviOne.Tests.NaviFile
{
    public class FileDeleteTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own uniquely named
        /// tree.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "navifile-del-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Its handler's target is a control, so FileDelete marshals the call to the control's thread.
        /// </summary>
        private class OnAControl : Control
        {
            public int Calls;
            public void Count(object sender, EventArgs e) { Calls++; }
        }

        /// <summary>
        /// Exposes the protected SourceDirectory property so a test can set it and read back how it
        /// was trimmed.
        /// </summary>
        private class Probe : FileDelete
        {
            public string Source { get { return SourceDirectory; } set { SourceDirectory = value; } }
        }

        public FileDeleteTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "maps", "city"));
            File.WriteAllText(Path.Combine(_root, "readme.txt"), "card");
            File.WriteAllText(Path.Combine(_root, "maps", "city", "roads.dat"), "roads");
            // Set read-only so that a run has to delete a file with this attribute; the full-run
            // test expects the file to be gone.
            File.SetAttributes(Path.Combine(_root, "readme.txt"), FileAttributes.ReadOnly);
        }

        public void Dispose()
        {
            // This sibling folder exists only after the test that tries a second run on it.
            if (Directory.Exists(_root + "-2"))
                Directory.Delete(_root + "-2", true);
            if (Directory.Exists(_root))
            {
                // Attributes are reset first so that the read-only readme.txt, or any file a test
                // left behind, cannot block the recursive delete.
                foreach (string f in Directory.GetFiles(_root, "*", SearchOption.AllDirectories))
                    File.SetAttributes(f, FileAttributes.Normal);
                Directory.Delete(_root, true);
            }
        }

        [Fact]
        public void Delete_RemovesTheTreeOnItsThreadAndReportsEachItem()
        {
            List<string> events = new List<string>();
            List<long> deletedSizes = new List<long>();
            ManualResetEvent done = new ManualResetEvent(false);
            // Starts as true, so the check below proves that DeleteComplete reported false rather
            // than never running.
            bool cancelled = true;
            FileDelete fd = new FileDelete();
            fd.ItemIndexed += (s, e) => events.Add("indexed " + Path.GetFileName(e.Source));
            fd.ItemDeled += (s, e) => deletedSizes.Add(e.CopyFizeSize);
            fd.IndexComplete += (s, e) => events.Add("index " + e.FolderCount + "/" + e.FileCount);
            fd.ItemDeled += (s, e) => events.Add("deled " + Path.GetFileName(e.Source));
            fd.DeleteError += (s, e) => events.Add("error " + e.Source);
            fd.DeleteComplete += (s, e) => { cancelled = e.Cancelled; done.Set(); };

            Assert.True(fd.Delete(_root));
            Assert.True(done.WaitOne(30000));

            Assert.False(Directory.Exists(_root));
            Assert.False(cancelled);
            // Indexing lists a folder's entries, subfolders before files, before it goes into
            // those subfolders. Deletion then removes the files first and the folders deepest
            // first, ending with the root. The count 3/2 includes the root among the folders.
            Assert.Equal(new[] { "indexed maps", "indexed readme.txt", "indexed city", "indexed roads.dat", "index 3/2",
                "deled readme.txt", "deled roads.dat", "deled city", "deled maps", "deled " + Path.GetFileName(_root) }, events);
            // CopyFizeSize is a running total: readme.txt brings it to 4, roads.dat adds 5 for 9,
            // and the three folders add nothing.
            Assert.Equal(new long[] { 4, 9, 9, 9, 9 }, deletedSizes);
            Assert.Equal(CopyFileStatus.Stopped, fd.Status);
        }

        [Fact]
        public void Stop_AfterIndexing_KeepsTheTreeAndReportsCancelled()
        {
            bool? cancelled = null;
            FileDelete fd = new FileDelete();
            fd.isThread = false;
            // Stop is called from inside the run, after indexing and before any item is deleted.
            fd.IndexComplete += (s, e) => fd.Stop();
            fd.DeleteComplete += (s, e) => cancelled = e.Cancelled;

            fd.Delete(_root);

            // Already set when Delete returns, because the run is synchronous.
            Assert.True(cancelled);
            Assert.True(File.Exists(Path.Combine(_root, "maps", "city", "roads.dat")));
        }

        [Fact]
        public void Delete_OnItsThread_CallsAHandlerOnAControlAndTheOthersOncePerItem()
        {
            int calls = 0;
            bool done = false;
            using (OnAControl control = new OnAControl())
            {
                // Reading Handle creates the control's window handle, which FileDelete needs in
                // order to marshal the handler to the control's thread.
                Assert.NotEqual(IntPtr.Zero, control.Handle);
                FileDelete fd = new FileDelete();
                fd.ItemIndexed += control.Count;
                fd.ItemIndexed += (s, e) => calls++;
                fd.ItemDeled += control.Count;
                fd.ItemDeled += (s, e) => calls++;
                fd.DeleteComplete += control.Count;
                fd.DeleteComplete += (s, e) => done = true;

                Assert.True(fd.Delete(_root));
                // Wait pumps messages, so the calls marshalled to this thread's control can run;
                // blocking on an event would hold them back.
                Assert.True(HomeKit.Wait(() => done, 30));

                // The control counts 4 items indexed, 5 deleted (two files and three folders) and
                // one completion. The plain handlers count 9, once per item, and are not called
                // again for the marshalled calls.
                Assert.Equal(4 + 5 + 1, control.Calls);
                Assert.Equal(4 + 5, calls);
            }
        }

        [Fact]
        public void Delete_WhileARunIsWorking_StartsNoSecondRun()
        {
            string other = _root + "-2";
            Directory.CreateDirectory(other);
            File.WriteAllText(Path.Combine(other, "keep.txt"), "keep");
            ManualResetEvent indexed = new ManualResetEvent(false), gate = new ManualResetEvent(false), done = new ManualResetEvent(false);
            FileDelete fd = new FileDelete();
            // Holds the worker after indexing, so the first run is still working when the second
            // Delete is tried.
            fd.IndexComplete += (s, e) => { indexed.Set(); gate.WaitOne(); };
            fd.DeleteComplete += (s, e) => done.Set();

            Assert.True(fd.Delete(_root));
            try
            {
                Assert.True(indexed.WaitOne(30000));
                // The second Delete is refused while the first run is busy; the later checks show
                // the first tree gone and the other folder untouched.
                Assert.False(fd.Delete(other));
            }
            finally
            {
                // Released in finally so that a failed check cannot leave the worker blocked.
                gate.Set();
            }
            Assert.True(done.WaitOne(30000));

            Assert.False(Directory.Exists(_root));
            Assert.True(File.Exists(Path.Combine(other, "keep.txt")));
        }

        [Fact]
        public void Delete_ReportsAFileAndAFolderItCannotDelete()
        {
            // An immutable folder: its file cannot be removed (access denied, even for root), so the folder stays full.
            string city = Path.Combine(_root, "maps", "city");
            List<string> errors = new List<string>();
            bool? cancelled = null;
            FileDelete fd = new FileDelete();
            fd.isThread = false;
            fd.DeleteError += (s, e) => errors.Add(e.Message + " " + Path.GetFileName(e.Source));
            fd.DeleteComplete += (s, e) => cancelled = e.Cancelled;

            // chattr +i is a Linux command. The folder is made writable again in finally so that
            // Dispose can remove it.
            Process.Start("chattr", "+i " + city).WaitForExit();
            try
            {
                fd.Delete(_root);
            }
            finally
            {
                Process.Start("chattr", "-i " + city).WaitForExit();
            }

            // Exactly two failures are expected, for roads.dat and for the root folder. The run
            // with errors reports itself cancelled, and readme.txt, which is deleted earlier in
            // the order, is still gone.
            Assert.Equal(new[] { "删除文件出错！ roads.dat", "删除文件夹出错！ " + Path.GetFileName(_root) }, errors);
            Assert.True(cancelled);
            Assert.True(File.Exists(Path.Combine(city, "roads.dat")));
            Assert.False(File.Exists(Path.Combine(_root, "readme.txt")));
        }

        [Fact]
        public void Delete_AfterAStopWhileSuspended_RunsTheNextDelete()
        {
            bool first = true;
            ManualResetEvent done = new ManualResetEvent(false);
            FileDelete fd = new FileDelete();
            fd.isThread = false;
            // Only the first run suspends itself and then stops; the second Delete must not stay
            // suspended.
            fd.IndexComplete += (s, e) => { if (first) { first = false; fd.Suspend(); fd.Stop(); } };
            fd.DeleteComplete += (s, e) => done.Set();

            fd.Delete(_root);
            // A zero timeout is enough because the synchronous run has already completed.
            Assert.True(done.WaitOne(0));
            Assert.True(Directory.Exists(_root));

            done.Reset();
            fd.isThread = true;
            Assert.True(fd.Delete(_root));
            Assert.True(done.WaitOne(10000), "the next run never finished");
            Assert.False(Directory.Exists(_root));
        }

        [Fact]
        public void SourceDirectory_KeepsARootAndTrimsAFolder()
        {
            Probe fd = new Probe();

            fd.Source = _root + "\\";
            Assert.Equal(_root, fd.Source);
            // "\" is the root here as "E:\" is on Windows; trimmed, it would no longer be that root.
            fd.Source = "\\";
            // Compared through DirectoryInfo, so the expected root is the platform's full form of
            // it.
            Assert.Equal(new DirectoryInfo("\\").FullName, fd.Source);
        }

        [Fact]
        public void Delete_OfAMissingFolder_ReturnsTrueAndStartsNothing()
        {
            bool completed = false;
            FileDelete fd = new FileDelete();
            fd.DeleteComplete += (s, e) => completed = true;

            Assert.True(fd.Delete(Path.Combine(_root, "none")));
            // Checked right after Delete returns; no completion event is raised for a missing
            // folder.
            Assert.False(completed);
        }

        [Fact]
        public void fileWindow_DeleteFile_RemovesAReadOnlyFileAndAnswersFalseForAMissingOne()
        {
            string file = Path.Combine(_root, "readme.txt");

            // DeleteFile removes the read-only file and returns true; a second call on the
            // now-missing file returns false.
            Assert.True(fileWindow.DeleteFile(file));
            Assert.False(File.Exists(file));
            Assert.False(fileWindow.DeleteFile(file));
        }
    }
}
