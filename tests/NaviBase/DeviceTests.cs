/*
 * Calls DeviceInfo.GetSNandGetUpdate and DevicePath.GetDevicePathInfo against the getupinfo and
 * getnaviway actions. Result 1 marks a known serial or product. On Result 0, SN and version come
 * back as "" and the path list comes back empty.
 */
using System.Collections.Generic;
using Navi.Base.NetWork;
using Xunit;

namespace pcNaviOne.Tests.NaviBase
{
    /// <summary>
    /// DeviceInfo and DevicePath against the server stand-in.
    /// </summary>
    public class DeviceTests
    {
        private const string ApiUrl = AutoVersionTests.ApiUrl;

        [Theory]
        [InlineData("ASN0000501", 1, "SN0001", "C0100-C6101-0812345")]
        [InlineData("ASN9999999", 0, "", "")]
        public void SerialAndServerVersionComeByTheBoardSerial(string asn, int result, string sn, string version)
        {
            DeviceInfo device = new DeviceInfo();
            // Only the asn argument varies between cases; it selects the serial and server
            // version, and the other arguments stay fixed.
            ResultInfo ri = device.GetSNandGetUpdate(ApiUrl + "ac=getupinfo", "1", "C0100-C6101", asn, "3");
            Assert.Equal(result, ri.Result);
            Assert.Equal(sn, device.SN);
            Assert.Equal(version, device.version);
        }

        [Fact]
        public void PathsOfAKnownProductLieUnderTheInstallFolder()
        {
            List<DevicePath> paths;
            // Each returned path is the install folder passed in, plus a trailing "/" and any
            // relative part.
            ResultInfo ri = new DevicePath().GetDevicePathInfo(ApiUrl + "ac=getnaviway", "1001", "0100", "/media/card/NaviOne", out paths);
            Assert.Equal(1, ri.Result);
            Assert.Equal("/media/card/NaviOne/", paths[0].Programpath);
            Assert.Equal("/media/card/NaviOne/NaviParamsFile/AddrParams.cld", paths[0].AddressBookFilePath);

            // For an unknown product code "9999", the out list is empty rather than null, so
            // Assert.Empty can run on it.
            ri = new DevicePath().GetDevicePathInfo(ApiUrl + "ac=getnaviway", "1001", "9999", "/media/card/NaviOne", out paths);
            Assert.Equal(0, ri.Result);
            Assert.Empty(paths);
        }
    }
}
