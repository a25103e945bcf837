/*
 * Checks IniFile.IniReadValue and IniWriteValue on a temporary system.ini: reads of a missing
 * file, trimming of spaces, case-insensitive matching of sections and keys, empty and non-ASCII
 * values, and the exact lines left in the file.
 */
using System;
using System.IO;
using Navi.Base.Control;
using Xunit;

namespace pcNaviOne.Tests.NaviBase
{
    public class IniFileTests
    {
        [Fact]
        public void ReadsWhatItWroteAndEmptyWhenAbsent()
        {
            string dir = Path.Combine(Path.GetTempPath(), "navi-ini-" + Guid.NewGuid().ToString("N"));
            string ini = Path.Combine(dir, "system.ini");
            Directory.CreateDirectory(dir);
            try
            {
                // The file does not exist yet, and the read returns "" rather than failing.
                Assert.Equal("", IniFile.IniReadValue(ini, "System", "cpid"));
                // The comment line is skipped, and the spaces around both key and value are
                // trimmed, so cpid reads as "77".
                File.WriteAllText(ini, "; installer\n[System]\n cpid = 77 \n");
                Assert.Equal("77", IniFile.IniReadValue(ini, "System", "cpid"));

                IniFile.IniWriteValue(ini, "SoftWare", "SoftVer", "1.0.1.14");
                IniFile.IniWriteValue(ini, "ContinueUpgrade", "NaviDir", "导航\\Navi");
                IniFile.IniWriteValue(ini, "System", "setupstatflag", "");
                IniFile.IniWriteValue(ini, "software", "softver", "1.0.2.0");

                Assert.Equal("1.0.2.0", IniFile.IniReadValue(ini, "SoftWare", "SoftVer"));
                Assert.Equal("导航\\Navi", IniFile.IniReadValue(ini, "ContinueUpgrade", "NaviDir"));
                Assert.Equal("77", IniFile.IniReadValue(ini, "System", "cpid"));
                // Keys are looked up per section; cpid exists only under System.
                Assert.Equal("", IniFile.IniReadValue(ini, "SoftWare", "cpid"));
                // Existing lines stay verbatim and a new key goes at the end of its section. New
                // sections follow in order of first write, and an empty value still writes
                // "setupstatflag=".
                Assert.Equal(new[] { "; installer", "[System]", " cpid = 77 ", "setupstatflag=", "[SoftWare]", "softver=1.0.2.0",
                    "[ContinueUpgrade]", "NaviDir=导航\\Navi" }, File.ReadAllLines(ini));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
