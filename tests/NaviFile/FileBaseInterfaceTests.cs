using System;
using System.IO;
using Fenrizo.Navione.NaviFile;
using Xunit;

namespace pcNaviOne.Tests.NaviFile
{
    public class FileBaseInterfaceTests
    {
        private class Probe : fileBaseInterface
        {
            public override void Stop() { }
            public string Source { get { return SourceDirectory; } set { SourceDirectory = value; } }
        }

        [Fact]
        public void SourceDirectory_KeepsARootAndTrimsAFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "navifile-copy");
            Probe copier = new Probe();

            copier.Source = folder + "\\";
            Assert.Equal(folder, copier.Source);
            // "\" is the root here as "E:\" is on Windows; trimmed, it would no longer be that root.
            copier.Source = "\\";
            Assert.Equal(new DirectoryInfo("\\").FullName, copier.Source);
        }
    }
}
