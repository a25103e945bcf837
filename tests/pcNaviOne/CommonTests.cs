/*
 * Checks that Common.stat queues a statistic, and that draining the queue with GetQueue and
 * sending each item delivers it to the server whose log NAVI_SERVER_LOG names, carrying the cp id,
 * user and device.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace pcNaviOne.Tests
{
    /// <summary>
    /// pcNaviOne.Common against the server stand-in.
    /// </summary>
    public class CommonTests
    {
        [Fact]
        public void Statistics_are_queued_and_reach_the_stand_in()
        {
            // A unique button name lets the test find its own line in the shared log.
            string button = "test-" + Guid.NewGuid().ToString("N");
            Common.cpid = "cp9";
            Common.stat("1001", "501", "主窗体", button);

            StatInfo info;
            while ((info = Common.GetQueue()) != null)
                Common.stat(info);

            string log = Environment.GetEnvironmentVariable("NAVI_SERVER_LOG");
            string line = File.ReadAllLines(log).Last(l => l.Contains(button));
            Assert.Contains("\"kind\": \"stat\"", line);
            Assert.Contains("\"CpId\": \"cp9\"", line);
            Assert.Contains("\"Uid\": \"1001\"", line);
            Assert.Contains("\"DeviceId\": \"501\"", line);
        }
    }
}
