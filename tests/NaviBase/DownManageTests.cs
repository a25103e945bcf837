/*
 * Runs DownManage downloads and waits for them to end. Download adds an item, subscribes to the
 * static OnDownloadEnded for that item only, starts it and waits up to 20 seconds. In finally it
 * unsubscribes and removes the URL, so the shared static state does not carry into other tests.
 * The ".dcld" path is the working file, which is expected to be renamed to the final name on
 * success.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Navi.Base.Down;
using Navi.Base.Down.BlueLeez;
using Xunit;

namespace pcNaviOne.Tests.NaviBase
{
    /// <summary>
    /// DownManage against the server stand-in: a download resumed from its ".dcld" with a Range request, and a
    /// missing file ending with an error.
    /// </summary>
    public class DownManageTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "navi-down-" + Guid.NewGuid().ToString("N"));

        public DownManageTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private DownloadItem Download(string url, string localPath)
        {
            DownloadItem item = DownManage.Add(url, localPath, localPath + ".torrent", "501", "V1", "app|V1|480");
            ManualResetEvent ended = new ManualResetEvent(false);
            // OnDownloadEnded is static and shared, so the handler compares identity and reacts
            // only to this item.
            EventDownloadEnded handler = i => { if (i == item) ended.Set(); };
            DownManage.OnDownloadEnded += handler;
            try
            {
                item.Start();
                Assert.True(ended.WaitOne(20000), "download did not end");
            }
            finally
            {
                DownManage.OnDownloadEnded -= handler;
                DownManage.Remove(url);
            }
            return item;
        }

        [Fact]
        public void InterruptedDownloadResumesFromItsDcld()
        {
            const string url = "http://update.example/pcliveupdate/NaviUpdate.exe";
            // The whole file is fetched first to build the expected bytes.
            byte[] served = new WebClient().DownloadData(url);
            string final = Path.Combine(dir, "NaviUpdate.exe");
            // What an interrupted download left: its first 100 bytes, marked so that a fresh download shows.
            byte[] partial = Enumerable.Repeat((byte)'X', 100).ToArray();
            File.WriteAllBytes(final + ".dcld", partial);

            DownloadItem item = Download(url, final + ".dcld");

            Assert.Null(item.Error);
            Assert.True(item.Completed);
            Assert.False(File.Exists(final + ".dcld"));
            // The expected file is 100 'X' bytes followed by the served bytes from offset 100 on.
            // A restart from zero would put served bytes where the X's are.
            Assert.Equal(partial.Concat(served.Skip(100)).ToArray(), File.ReadAllBytes(final));
            // DownSize and TotalSize count the whole file, the 100 resumed bytes included.
            Assert.Equal(served.Length, item.DownSize);
            Assert.Equal(served.Length, item.TotalSize);
        }

        [Fact]
        public void MissingFileEndsWithErrorAndNoFile()
        {
            string final = Path.Combine(dir, "missing.zip");

            DownloadItem item = Download("http://update.example/pcliveupdate/missing.zip", final + ".dcld");

            Assert.False(item.Completed);
            Assert.NotNull(item.Error);
            Assert.False(File.Exists(final));
            Assert.DoesNotContain(item, DownManage.Downloads);
        }
    }
}
