/*
 * Checks CLDCopyFile on a temporary tree: a 1000-byte file, a random 2 MiB + 7 byte file in sub,
 * and an empty folder. CopyOnWorker runs CopyFiles on a worker thread while the test thread pumps
 * messages, so events delivered to the Listener form's thread can run. Listener logs each event's
 * name and the byte counts. It also records whether any handler ran on a thread other than the one
 * that created it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Navi.Base.CopyFile;
using Xunit;

namespace pcNaviOne.Tests.NaviBase
{
    /// <summary>
    /// CLDCopyFile: a tree copied with its events (raised on the listening form's thread), and a copy error.
    /// </summary>
    public class CopyFileTests : IDisposable
    {
        /// <summary>
        /// A GUID per instance gives each test its own folder, which Dispose deletes.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "navi-copy-" + Guid.NewGuid().ToString("N"));

        public CopyFileTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
            Directory.CreateDirectory(Path.Combine(dir, "src", "empty"));
            File.WriteAllBytes(Path.Combine(dir, "src", "a.txt"), new byte[1000]);
            // 2 * 1024 * 1024 + 7 = 2097159 bytes, large enough that the copy reports progress in
            // several ItemCopied events. A seed of 1 makes the content repeatable.
            byte[] big = new byte[2 * 1024 * 1024 + 7];
            new Random(1).NextBytes(big);
            File.WriteAllBytes(Path.Combine(dir, "src", "sub", "b.bin"), big);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>A form that listens, as frmImportData and frmCancelUpdate do.</summary>
        private class Listener : Form
        {
            public List<string> Events = new List<string>();
            public long Copied, Total;
            public bool OffThread;
            public CopyErrorEventArgs Error;
            /// <summary>
            /// Captured when the Listener is constructed, which CopyOnWorker does on the test
            /// thread.
            /// </summary>
            private readonly Thread owner = Thread.CurrentThread;

            public Listener(CLDCopyFile copier)
            {
                copier.ItemIndexed += ItemIndexed;
                copier.IndexComplete += IndexComplete;
                copier.ItemCopied += ItemCopied;
                copier.ItemFileCopied += ItemFileCopied;
                copier.CopyComplete += CopyComplete;
                copier.CopyError += CopyError;
            }

            private void Note(string name)
            {
                Events.Add(name);
                // The |= makes OffThread sticky: one off-thread event keeps it true.
                OffThread |= Thread.CurrentThread != owner;
            }
            private void ItemIndexed(object sender, ItemIndexedEventArgs e) { Note("indexed"); }
            private void IndexComplete(object sender, IndexCompleteEventArgs e) { Note("indexcomplete"); }
            /// <summary>
            /// Copied sums each piece and Total keeps the last reported total. For this tree both
            /// must reach 1000 + 2097159 = 2098159.
            /// </summary>
            private void ItemCopied(object sender, ItemCopiedEventArgs e) { Note("copied"); Copied += e.CurrentCopyFileSize; Total = e.TotlalFileSize; }
            private void ItemFileCopied(object sender, ItemCopiedEventArgs e) { Note("file"); }
            private void CopyComplete(object sender, CopyCompleteEventArgs e) { Note("complete"); }
            private void CopyError(object sender, CopyErrorEventArgs e) { Note("error"); Error = e; }
        }

        private static Listener CopyOnWorker(string src, string dest)
        {
            CLDCopyFile copier = new CLDCopyFile();
            Listener listener = new Listener(copier);
            // Reading Handle creates the form's window on the test thread, giving work marshalled
            // to the form a thread to run on before the worker starts.
            IntPtr handle = listener.Handle;
            Thread worker = new Thread(() => copier.CopyFiles(src, dest));
            worker.Start();
            // A plain Join would block the very thread the events are delivered on. Joining in 10
            // ms steps with DoEvents keeps those events flowing until the worker ends.
            while (!worker.Join(10))
                Application.DoEvents();
            // The recorded fields stay readable after Dispose.
            listener.Dispose();
            return listener;
        }

        [Fact]
        public void CopiesTreeWithItsEventsOnTheFormThread()
        {
            string dest = Path.Combine(dir, "dest");

            // The source has a trailing separator here and none in the error test, so both forms
            // are exercised.
            Listener l = CopyOnWorker(Path.Combine(dir, "src") + Path.DirectorySeparatorChar, dest);

            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "src", "sub", "b.bin")), File.ReadAllBytes(Path.Combine(dest, "sub", "b.bin")));
            Assert.Equal(1000, new FileInfo(Path.Combine(dest, "a.txt")).Length);
            Assert.True(Directory.Exists(Path.Combine(dest, "empty")));
            // Indexing comes before any copying: exactly two ItemIndexed events, then
            // IndexComplete.
            Assert.Equal(new[] { "indexed", "indexed", "indexcomplete" }, l.Events.GetRange(0, 3));
            // One ItemFileCopied per file: a.txt and sub/b.bin.
            Assert.Equal(2, l.Events.FindAll(n => n == "file").Count);
            Assert.True(l.Events.FindAll(n => n == "copied").Count > 2);
            Assert.Equal("complete", l.Events[l.Events.Count - 1]);
            Assert.Equal(1000 + 2 * 1024 * 1024 + 7, l.Total);
            Assert.Equal(l.Total, l.Copied);
            Assert.False(l.OffThread);
        }

        [Fact]
        public void CopyErrorNamesTheFileAndStops()
        {
            string dest = Path.Combine(dir, "dest");
            // A folder where the copy of a.txt must go.
            Directory.CreateDirectory(Path.Combine(dest, "a.txt"));

            // With a folder standing at dest/a.txt, writing that file fails.
            Listener l = CopyOnWorker(Path.Combine(dir, "src"), dest);

            Assert.NotNull(l.Error);
            Assert.Equal(Path.Combine(dir, "src", "a.txt"), l.Error.Source);
            Assert.Equal(Path.Combine(dest, "a.txt"), l.Error.Destination);
            Assert.NotNull(l.Error.Exception);
            // After the error the copy stops: CopyComplete is never raised and the error is the
            // last event.
            Assert.DoesNotContain("complete", l.Events);
            Assert.Equal("error", l.Events[l.Events.Count - 1]);
        }
    }
}
