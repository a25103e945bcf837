/*
 * The constructor writes a login record as naviInfo.cld from GetBytesByNaviInfo, encrypts it to
 * navi.cld with Key and deletes the plain file. One test decrypts it and parses the result with
 * ReadCFGInfo. The other tries a different key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Navi.Base.NetWork;
using Xunit;

namespace pcNaviOne.Tests.NaviBase
{
    public class MyNaviInfoTests : IDisposable
    {
        /// <summary>
        /// Encryption and the matching decryption both use this constant.
        /// </summary>
        private const string Key = "CFG_FILE_KEY_PLACEHOLDER";
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "navi-cld-" + Guid.NewGuid().ToString("N"));

        public MyNaviInfoTests()
        {
            Directory.CreateDirectory(_dir);
            // Written as the login forms write it: plain naviInfo.cld, encrypted to navi.cld, plain file deleted.
            MyNaviInfo info = new MyNaviInfo();
            // Two entries, 501 and 502, which must read back in this order.
            info.NaviInfo = new List<MyNaviInfo.tagNAVI_Info> { new MyNaviInfo.tagNAVI_Info { strID = 501 }, new MyNaviInfo.tagNAVI_Info { strID = 502 } };
            MyNaviInfo.tagUser_Info user = new MyNaviInfo.tagUser_Info { strUserName = "用户demo", strPassWord = "demo123", strCount = 20 };
            File.WriteAllBytes(Path.Combine(_dir, "naviInfo.cld"), info.GetBytesByNaviInfo(info, user));
            MyNaviInfo.EncryptFile(Path.Combine(_dir, "naviInfo.cld"), Path.Combine(_dir, "navi.cld"), Key);
            File.Delete(Path.Combine(_dir, "naviInfo.cld"));
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void SavedLoginReadsBackWithTheSameKey()
        {
            // The password text must not appear in the encrypted file.
            Assert.DoesNotContain("demo123", File.ReadAllText(Path.Combine(_dir, "navi.cld")));
            MyNaviInfo.DecryptFile(Path.Combine(_dir, "navi.cld"), Path.Combine(_dir, "naviInfo.cld"), Key);
            MyNaviInfo info = new MyNaviInfo().ReadCFGInfo(Path.Combine(_dir, "naviInfo.cld"));
            Assert.Equal("用户demo", info.username);
            Assert.Equal("demo123", info.password);
            // ConvertAll compares the IDs alone, order included.
            Assert.Equal(new[] { 501, 502 }, info.NaviInfo.ConvertAll(n => n.strID));
        }

        [Fact]
        public void AnotherKeyFailsAndWritesNothing()
        {
            // A different key fails with CryptographicException. The check that follows expects no
            // naviInfo.cld to be left behind.
            Assert.Throws<CryptographicException>(() =>
                MyNaviInfo.DecryptFile(Path.Combine(_dir, "navi.cld"), Path.Combine(_dir, "naviInfo.cld"), "ENCRYPTION_KEY_PLACEHOLDER"));
            Assert.False(File.Exists(Path.Combine(_dir, "naviInfo.cld")));
        }
    }
}
