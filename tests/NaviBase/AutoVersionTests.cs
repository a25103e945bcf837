/*
 * Checks autoVersion against a fresh copy of the card tree from HomeKit.Card; xUnit builds a new
 * instance for each test and calls Dispose afterwards, so no test sees another's edits.
 * CheckNaviOne maps a card root to its NaviOne install folder. GetConfig reads that folder's
 * config, with a server URL or with null. SaveConfig writes values back so that a later GetConfig
 * returns them.
 */
using System;
using System.IO;
using Navi.Base.Navione;
using Xunit;

namespace pcNaviOne.Tests.NaviBase
{
    /// <summary>
    /// autoVersion on a copy of the card stand-in (stubs/card), with the server stand-in running.
    /// </summary>
    public class AutoVersionTests : IDisposable
    {
        internal const string ApiUrl = "http://api.navi-portal.example/api.php?";
        private readonly HomeKit.Card _card = new HomeKit.Card();

        internal string Card
        {
            get { return _card.Root; }
        }

        public void Dispose()
        {
            _card.Dispose();
        }

        [Fact]
        public void CardIsFoundReadAndItsConfigWrittenBack()
        {
            autoVersion au = new autoVersion();
            string navi = au.CheckNaviOne(Card);
            Assert.Equal(Path.Combine(Card, "NaviOne"), navi);

            // ApiUrl ends in "?", so appending "ac=getupinfo" yields a complete query.
            autoVersion cfg = au.GetConfig(navi, ApiUrl + "ac=getupinfo");
            Assert.Equal(navi, cfg.NaviPath);
            Assert.Equal("C0100-C6101", cfg.Ver);
            Assert.Equal("ASN0000501", cfg.ASN);
            Assert.Equal(501, cfg.DevId);                 // from the server, by the card's ASN
            Assert.Equal(0, cfg.PndIsSelect);
            Assert.Equal(3, cfg.SubjectFileVer);
            Assert.Equal(Path.Combine(navi, "NaviParamsFile", "AddrParams.cld"), cfg.AddFile);
            Assert.Equal("800x480", cfg.GetPixel(cfg.ConfigFilePath));
            Assert.Equal("COM2", LoadConfig.getConfigInfo(cfg.ConfigFilePath).GPS_Port);

            cfg.Ver = "C0100-C6101-0812345";
            cfg.SN = "SN0001";
            cfg.PndIsSelect = 1;
            cfg.SaveConfig(cfg, navi);
            // The second read passes no URL, yet every value set above is expected back, DevId 501
            // included.
            autoVersion again = au.GetConfig(navi, null);
            Assert.Equal("C0100-C6101-0812345", again.Ver);
            Assert.Equal("SN0001", again.SN);
            Assert.Equal(501, again.DevId);
            Assert.Equal(1, again.PndIsSelect);
            Assert.Equal("ASN0000501", again.ASN);
        }

        [Fact]
        public void SavedVersionGivesWayWhenTheCardSoftwareChanged()
        {
            autoVersion au = new autoVersion();
            string navi = au.CheckNaviOne(Card);
            autoVersion cfg = au.GetConfig(navi, null);
            cfg.Ver = "C0100-C6101-0812345";
            cfg.SaveConfig(cfg, navi);
            // Rewriting verinfo.txt with another Ver models new software on the card: the saved
            // "C0100-C6101-0812345" must then give way to the card's "C0100-C7101".
            File.WriteAllText(Path.Combine(navi, "verinfo.txt"), "[Version]\r\nVer=C0100-C7101\r\nASN=ASN0000501\r\n");
            Assert.Equal("C0100-C7101", au.GetConfig(navi, null).Ver);
        }

        [Fact]
        public void FolderWithoutInstallHasNoNaviPathAndNoConfig()
        {
            autoVersion au = new autoVersion();
            // Given the NaviOne folder itself, CheckNaviOne finds no install below it and returns
            // "". GetConfig on the card root, which is not an install folder, returns null.
            Assert.Equal("", au.CheckNaviOne(Path.Combine(Card, "NaviOne")));
            Assert.Null(au.GetConfig(Card, null));
        }
    }
}
