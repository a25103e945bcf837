/*
 * Saves and restores the login record in two stages: GetBytesByNaviInfo builds the plain bytes and
 * ReadCFGInfo parses a plain file, while EncryptFile and DecryptFile convert between a plain file
 * and the protected one. GetBytesByNaviInfo returns bytes rather than writing them, and
 * EncryptFile reads its input from a file, so the bytes must reach srcPath before encrypting. On
 * reading, DecryptFile must produce the plain file before ReadCFGInfo can parse it. Both crypto
 * methods get their AES and HMAC keys from DeriveKeys, so the same key string must be used in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Navi.Base.NetWork
{
    /// <summary>
    /// 本地保存的登录信息 (navi.cld)：用户名、密码与设备列表。
    /// 明文格式 (GetBytesByNaviInfo / ReadCFGInfo，BinaryWriter，字符串 UTF-8)：
    /// 用户名, 密码, strCount (int), 设备数 n (int, 不超过 strCount), n 个设备 strID (int)。
    /// 加密格式 (EncryptFile / DecryptFile)：AES-256-CBC，密钥由 key 经 PBKDF2 导出；
    /// 文件 = IV(16) + 密文 + HMAC-SHA256(IV + 密文)(32)。
    /// </summary>
    public class MyNaviInfo
    {
        public struct tagUser_Info
        {
            public string strUserName;
            public string strPassWord;
            /// <summary>文件最多保存的设备数</summary>
            public int strCount;
        }

        public struct tagNAVI_Info
        {
            /// <summary>设备 id (DeviceInfo.id)</summary>
            public int strID;
        }

        public string username = "";
        public string password = "";
        public List<tagNAVI_Info> NaviInfo;

        /// <summary>
        /// The salt is fixed, so a given key string always derives the same two keys; changing it
        /// makes existing files fail the HMAC check.
        /// </summary>
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("navi.cld");

        /// <summary>
        /// 把用户信息与 info 的设备列表写成明文字节
        /// </summary>
        public byte[] GetBytesByNaviInfo(MyNaviInfo info, tagUser_Info user)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8))
            {
                bw.Write(user.strUserName ?? "");
                bw.Write(user.strPassWord ?? "");
                bw.Write(user.strCount);
                // The device count is capped at strCount: 5 devices with strCount 3 writes n = 3
                // and only the first three ids. A null info or list writes n = 0.
                int n = (info == null || info.NaviInfo == null) ? 0 : Math.Min(info.NaviInfo.Count, user.strCount);
                bw.Write(n);
                for (int i = 0; i < n; i++)
                    bw.Write(info.NaviInfo[i].strID);
                bw.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 读取解密后的明文文件，格式不对时返回 null
        /// </summary>
        public MyNaviInfo ReadCFGInfo(string path)
        {
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
                {
                    MyNaviInfo info = new MyNaviInfo();
                    info.username = br.ReadString();
                    info.password = br.ReadString();
                    // strCount is read only to move past it and is not kept in the result.
                    br.ReadInt32();
                    int n = br.ReadInt32();
                    // Fields are read in the order GetBytesByNaviInfo wrote them; a truncated file
                    // or a negative n throws, and the method returns null.
                    info.NaviInfo = new List<tagNAVI_Info>(n);
                    for (int i = 0; i < n; i++)
                    {
                        tagNAVI_Info navi = new tagNAVI_Info();
                        navi.strID = br.ReadInt32();
                        info.NaviInfo.Add(navi);
                    }
                    return info;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 加密文件 srcPath 写到 dstPath
        /// </summary>
        public static void EncryptFile(string srcPath, string dstPath, string key)
        {
            byte[] plain = File.ReadAllBytes(srcPath);
            byte[] aesKey, macKey;
            DeriveKeys(key, out aesKey, out macKey);
            using (Aes aes = Aes.Create())
            {
                aes.Key = aesKey;
                // A new random IV on each call makes two encryptions of the same file differ; the
                // IV is stored in front of the ciphertext.
                aes.GenerateIV();
                byte[] body;
                using (ICryptoTransform enc = aes.CreateEncryptor())
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    // With the Aes defaults (CBC, PKCS7 padding), 40 plain bytes become 48 cipher
                    // bytes, giving a 96-byte file.
                    byte[] cipher = enc.TransformFinalBlock(plain, 0, plain.Length);
                    ms.Write(cipher, 0, cipher.Length);
                    using (HMACSHA256 mac = new HMACSHA256(macKey))
                    {
                        // The MAC covers everything written so far, IV plus ciphertext, and is
                        // appended as the last 32 bytes.
                        byte[] hash = mac.ComputeHash(ms.ToArray());
                        ms.Write(hash, 0, hash.Length);
                    }
                    body = ms.ToArray();
                }
                File.WriteAllBytes(dstPath, body);
            }
        }

        /// <summary>
        /// 解密文件 srcPath 写到 dstPath；密钥不对或文件损坏时抛出 CryptographicException，不写 dstPath
        /// </summary>
        public static void DecryptFile(string srcPath, string dstPath, string key)
        {
            byte[] data = File.ReadAllBytes(srcPath);
            byte[] aesKey, macKey;
            DeriveKeys(key, out aesKey, out macKey);
            // The minimum is the IV, one AES block and the MAC; anything shorter cannot have come
            // from EncryptFile.
            if (data.Length < 16 + 16 + 32)
                throw new CryptographicException("navi.cld: file too short");
            // For the 96-byte example bodyLength is 64: bytes 0-15 are the IV, 16-63 the
            // ciphertext and 64-95 the MAC.
            int bodyLength = data.Length - 32;
            byte[] hash;
            using (HMACSHA256 mac = new HMACSHA256(macKey))
                hash = mac.ComputeHash(data, 0, bodyLength);
            // All 32 bytes are folded with OR of XORs instead of stopping at the first mismatch,
            // so the loop time does not depend on where the MACs differ.
            int diff = 0;
            for (int i = 0; i < 32; i++)
                diff |= hash[i] ^ data[bodyLength + i];
            // The MAC is checked before any decryption, so a wrong key throws here and dstPath is
            // never written.
            if (diff != 0)
                throw new CryptographicException("navi.cld: wrong key or damaged file");
            using (Aes aes = Aes.Create())
            {
                aes.Key = aesKey;
                byte[] iv = new byte[16];
                Array.Copy(data, iv, 16);
                aes.IV = iv;
                // Decrypts from offset 16 for bodyLength - 16 bytes (48 in the example), and
                // TransformFinalBlock strips the padding.
                using (ICryptoTransform dec = aes.CreateDecryptor())
                    File.WriteAllBytes(dstPath, dec.TransformFinalBlock(data, 16, bodyLength - 16));
            }
        }

        private static void DeriveKeys(string key, out byte[] aesKey, out byte[] macKey)
        {
            // 1000 PBKDF2 iterations with the fixed salt; the two GetBytes calls take consecutive
            // 32-byte slices of one output, so aesKey and macKey differ and their order must not
            // be swapped.
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(key, salt, 1000))
            {
                aesKey = kdf.GetBytes(32);
                macKey = kdf.GetBytes(32);
            }
        }
    }
}
