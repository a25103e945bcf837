using System;
using System.Windows.Forms;
using Fenrizo.Navione.Baseinfo;
using Fenrizo.Navione.MyNavi;
using Xunit;

namespace pcNaviOne.Tests.Baseinfo
{
    using Common = Fenrizo.Navione.Baseinfo.Common;

    public class ShellFrameworkTests
    {
        [Theory]
        [InlineData("http://www.navi-portal.example/?mod=cldpnd&ctrl=navigator&deviceId=501", null, null, null)]
        [InlineData("http://www.navi-portal.example/?CLD://cmd=login@@value=Demo", "login", "Demo", null)]
        [InlineData("http://www.navi-portal.example/?CLD://cmd=Restore@@value=down@@databturl=http://h.example/r/data/pkg.zip@ano=A-1", "restore", "down", "http://h.example/r/data/pkg.zip|A-1")]
        public void AnalyticUrlParsesCommandUrlsOnly(string url, string oper, string data, string items)
        {
            webDatainfo w = webDatainfo.AnalyticUrl(new WebBrowserNavigatingEventArgs(new Uri(url), ""));
            Assert.Equal(oper, w == null ? null : w.OperType);
            Assert.Equal(data, w == null ? null : w.DataType);
            if (w != null)
                Assert.Equal(items, w.Items.Count == 0 ? null : w.Items["databturl"] + "|" + w.Items["ano"]);
        }

        [Fact]
        public void ParametersAreFoundInAnyCaseAndAMissingOneKeepsTheSetting()
        {
            Common.Server = "kept";
            shellFenrizoDevice shell = new shellFenrizoDevice();
            shell.AddParameter("linkDeviceId", 501);
            shell.AddParameter("KEY", "k-1");
            shell.AddParameter("key", "k-2");
            shell.getParameter();
            Assert.Equal(501, Common.linkDeviceId);
            Assert.Equal("k-2", Common.Key);
            Assert.Equal("kept", Common.Server);
        }
    }
}
