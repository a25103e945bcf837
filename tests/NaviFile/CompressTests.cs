/*
 * Checks compress on zip and 7z files kept in NaviFile/data beside the test assembly. Extract
 * subscribes to all six events, logs their names and waits up to 20 seconds for ExtractionFinished
 * or ExtractError. Each archive holds readme.txt and maps/city/roads.dat, so a good run logs
 * started, extracting, finished twice, then done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Fenrizo.Navione.NaviFile;
using Xunit;

namespace pcNaviOne.Tests.NaviFile
{
    public class CompressTests : IDisposable
    {
        private readonly string _target = Path.Combine(Path.GetTempPath(), "navifile-zip-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> _events = new List<string>();
        /// <summary>
        /// Set by either ending event, so a failure also ends the wait.
        /// </summary>
        private readonly ManualResetEvent _done = new ManualResetEvent(false);

        public CompressTests()
        {
            Directory.CreateDirectory(_target);
        }

        public void Dispose()
        {
            if (Directory.Exists(_target))
                Directory.Delete(_target, true);
        }

        private static string Data(string name)
        {
            // The path is built from the assembly's location, not the current directory.
            return Path.Combine(Path.GetDirectoryName(typeof(CompressTests).Assembly.Location), "NaviFile", "data", name);
        }

        private void Extract(string archive, string target, compress cp = null)
        {
            // A caller can pass a compress it has already used, to test leftover state.
            cp = cp ?? new compress();
            cp.FileExtractionStarted += (s, e) => _events.Add("started");
            cp.FileExists += (s, e) => _events.Add("exists");
            cp.Extracting += (s, e) => _events.Add("extracting");
            cp.FileExtractionFinished += (s, e) => _events.Add("finished");
            cp.ExtractionFinished += (s, e) => { _events.Add("done"); _done.Set(); };
            cp.ExtractError += (s, e) => { _events.Add("error " + e.errMsg); _done.Set(); };
            // The wait holds whether the events arrive before or after Extract returns.
            cp.Extract(archive, target);
            Assert.True(_done.WaitOne(20000), "compress raised neither ExtractionFinished nor ExtractError");
        }

        [Theory]
        [InlineData("tree.zip")]
        [InlineData("tree.7z")]
        public void Extract_UnpacksTheArchiveAndRaisesTheFileEvents(string archive)
        {
            Extract(Data(archive), _target);

            Assert.Equal("navigation card", File.ReadAllText(Path.Combine(_target, "readme.txt")));
            Assert.Equal("roads", File.ReadAllText(Path.Combine(_target, "maps", "city", "roads.dat")));
            // The zip and the 7z must give the same order of events.
            Assert.Equal(new[] { "started", "extracting", "finished", "started", "extracting", "finished", "done" }, _events);
        }

        [Fact]
        public void Extract_AfterAStopWhileSuspended_UnpacksTheNextArchive()
        {
            compress cp = new compress();
            // Suspend and then Stop, before any extraction, must not keep the next Extract from
            // running to the end.
            cp.Suspend();
            cp.Stop();

            Extract(Data("tree.zip"), _target, cp);

            Assert.Equal("roads", File.ReadAllText(Path.Combine(_target, "maps", "city", "roads.dat")));
            Assert.Equal(new[] { "started", "extracting", "finished", "started", "extracting", "finished", "done" }, _events);
        }

        [Fact]
        public void Extract_OverwritesAnExistingFileAfterFileExists()
        {
            File.WriteAllText(Path.Combine(_target, "readme.txt"), "old");

            Extract(Data("tree.zip"), _target);

            // Exactly one FileExists, for the readme.txt written beforehand, and the file is still
            // overwritten.
            Assert.Single(_events, "exists");
            Assert.Equal("navigation card", File.ReadAllText(Path.Combine(_target, "readme.txt")));
        }

        [Theory]
        [InlineData("missing archive", "解压文件不存在！")]
        [InlineData("missing folder", "解压目录不存在！")]
        [InlineData("broken archive", null)]
        public void Extract_ReportsFailuresThroughExtractError(string kind, string message)
        {
            // Only the missing-archive case points outside the data folder; the broken case
            // replaces the archive with a text file.
            string archive = kind == "missing archive" ? Path.Combine(_target, "none.zip") : Data("tree.7z");
            if (kind == "broken archive")
                File.WriteAllText(archive = Path.Combine(_target, "broken.7z"), "not an archive");

            Extract(archive, kind == "missing folder" ? Path.Combine(_target, "none") : _target);

            // The error must be the only event. With a null message the prefix is just "error ",
            // so any error text passes.
            Assert.StartsWith("error " + message, Assert.Single(_events));
        }
    }
}
