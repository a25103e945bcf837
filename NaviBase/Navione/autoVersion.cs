/*
 * Describes a navigation install on a removable drive and moves its settings between files.
 * CheckNaviOne finds the install folder, and GetConfig builds a new autoVersion from verinfo.txt
 * overlaid by NaviConfig.ini, asking a server for a missing device id when it can. SaveConfig
 * writes part of that object back. GetConfig and SaveConfig work on the object returned or passed
 * in, not on the instance they are called on, so an empty instance can serve as the caller.
 */
using System;
using System.IO;
using Navi.Base.Control;
using Navi.Base.NetWork;

namespace Navi.Base.Navione
{
    /// <summary>
    /// 卡上的导航安装：盘根下的安装目录 (如 NaviOne) 里有导航软件的版本文件 verinfo.txt ([Version] 节)、
    /// 硬件配置 SysCfg.dat、系统信息 NaviSysInfo.dat，本类的配置写在同目录的 NaviConfig.ini ([Config] 节)。
    /// 键名同成员名；NaviConfig.ini 中有值时优先于 verinfo.txt。
    /// </summary>
    public class autoVersion
    {
        public const string verFile = "verinfo.txt";
        public const string configFile = "NaviConfig.ini";
        public const string sysCfgFile = "SysCfg.dat";

        public string NaviPath = "";
        /// <summary>
        /// 0 or less means unknown and lets GetConfig try the server lookup.
        /// </summary>
        public int DevId;
        public string SN = "";
        /// <summary>
        /// 板子序列号
        /// </summary>
        public string ASN = "";
        public string Ver = "";
        public string VerNum = "";
        public string MapVersion = "";
        public int SubjectFileVer;
        /// <summary>
        /// 多张卡时选中升级的一张为 1
        /// </summary>
        public int PndIsSelect;
        public string Pixel = "";
        public string AddFile = "";
        public string HisTrackFile = "";
        public string CustomCameraFilePath = "";
        public string RPParamsFilePath = "";
        public string AddTime = "";
        public string HisTime = "";
        public string UpdateTime = "";
        public bool isKLD;
        public string KLDPND_DevOSVer = "";
        public string KLDPND_ReleaseTime = "";
        public string KLDPND_CheckVersion = "";
        public string KLDPND_VerName = "";
        /// <summary>
        /// 设备硬件配置文件 (LoadConfig 读)，没有为 ""
        /// </summary>
        public string ConfigFilePath = "";

        /// <summary>
        /// 在盘根目录下找导航安装目录 (含 verinfo.txt 的一级目录)，没有返回 ""
        /// </summary>
        public string CheckNaviOne(string driveRoot)
        {
            try
            {
                // Only immediate subfolders are checked, in the order the file system returns
                // them, and the first one holding verinfo.txt wins. An unreadable drive gives ""
                // instead of throwing.
                foreach (string dir in Directory.GetDirectories(driveRoot))
                {
                    if (File.Exists(Path.Combine(dir, verFile)))
                        return dir;
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// 读安装目录的配置；卡上没有设备 id 时按板子序列号向 url (ac=getupinfo) 取。不是导航安装返回 null
        /// </summary>
        public autoVersion GetConfig(string naviPath, string url)
        {
            try
            {
                string card = Path.Combine(naviPath, verFile);
                string saved = Path.Combine(naviPath, configFile);
                // Without verinfo.txt the folder is not an install, and null is returned before
                // anything else is read.
                if (!File.Exists(card))
                    return null;
                // NaviConfig.ini overrides verinfo.txt key by key: a non-empty saved value wins,
                // otherwise the card value is used.
                Func<string, string> get = key =>
                {
                    string value = IniFile.IniReadValue(saved, "Config", key);
                    return value != "" ? value : IniFile.IniReadValue(card, "Version", key);
                };
                autoVersion cfg = new autoVersion();
                cfg.NaviPath = naviPath;
                // 保存的版本是拼上服务器部分的同一版本时才用，卡上软件升级后以卡上为准
                cfg.Ver = IniFile.IniReadValue(card, "Version", "Ver");
                string savedVer = IniFile.IniReadValue(saved, "Config", "Ver");
                // Card Ver "abc" with saved "abc-7" keeps "abc-7"; once the card says "abd", the
                // saved value no longer matches and "abd" is used. An empty card Ver matches any
                // saved value.
                if (savedVer.StartsWith(cfg.Ver))
                    cfg.Ver = savedVer;
                cfg.ASN = get("ASN");
                cfg.SN = get("SN");
                cfg.VerNum = get("VerNum");
                cfg.MapVersion = get("MapVersion");
                // Missing or non-numeric values leave these integers at 0, which for DevId allows
                // the server lookup below.
                int.TryParse(get("SubjectFileVer"), out cfg.SubjectFileVer);
                int.TryParse(get("DevId"), out cfg.DevId);
                int.TryParse(get("PndIsSelect"), out cfg.PndIsSelect);
                cfg.AddTime = get("AddTime");
                cfg.HisTime = get("HisTime");
                cfg.UpdateTime = get("UpdateTime");
                // Only "true" or "false" in any case parse; anything else leaves isKLD false.
                bool.TryParse(get("isKLD"), out cfg.isKLD);
                cfg.KLDPND_DevOSVer = get("KLDPND_DevOSVer");
                cfg.KLDPND_ReleaseTime = get("KLDPND_ReleaseTime");
                cfg.KLDPND_CheckVersion = get("KLDPND_CheckVersion");
                cfg.KLDPND_VerName = get("KLDPND_VerName");
                // Each params path prefers a saved file that still exists, then the card's
                // folders; a saved path to a removed file is dropped.
                cfg.AddFile = ParamsFile(naviPath, get("AddFile"), "AddrParams.cld");
                cfg.HisTrackFile = ParamsFile(naviPath, get("HisTrackFile"), "HisTrackParams.cld");
                cfg.CustomCameraFilePath = ParamsFile(naviPath, get("CustomCameraFilePath"), "CustomCamera.cld");
                cfg.RPParamsFilePath = ParamsFile(naviPath, get("RPParamsFilePath"), "RPParams.cld");
                if (File.Exists(Path.Combine(naviPath, sysCfgFile)))
                    cfg.ConfigFilePath = Path.Combine(naviPath, sysCfgFile);
                // The server is asked only when there is no positive DevId, a board serial exists
                // and a URL was given; the subject file version is sent as text.
                if (cfg.DevId <= 0 && cfg.ASN != "" && !string.IsNullOrEmpty(url))
                {
                    DeviceInfo device = new DeviceInfo();
                    if (device.GetSNandGetUpdate(url, "1", cfg.Ver, cfg.ASN, cfg.SubjectFileVer.ToString()).Result == 1)
                        cfg.DevId = device.id;
                }
                return cfg;
            }
            catch (Exception)
            {
                // Any failure, including one in the server request, discards everything read so
                // far and reports the folder as not an install.
                return null;
            }
        }

        /// <summary>
        /// 参数文件：已保存且存在的路径，否则卡上 NaviParamsFile 或 NaviParamsDP 目录中已有的文件，都没有为 ""
        /// </summary>
        private static string ParamsFile(string naviPath, string savedPath, string name)
        {
            // An empty saved path skips the existence check; NaviParamsFile is tried before
            // NaviParamsDP.
            if (savedPath != "" && File.Exists(savedPath))
                return savedPath;
            foreach (string dir in new string[] { "NaviParamsFile", "NaviParamsDP" })
            {
                if (File.Exists(Path.Combine(naviPath, dir, name)))
                    return Path.Combine(naviPath, dir, name);
            }
            return "";
        }

        /// <summary>
        /// 把配置写回安装目录 (NaviConfig.ini)
        /// </summary>
        public void SaveConfig(autoVersion cfg, string naviPath)
        {
            string file = Path.Combine(naviPath, configFile);
            // Twelve keys are written. MapVersion, VerNum, SubjectFileVer, isKLD and the KLDPND_
            // fields are not, so the next GetConfig takes them from verinfo.txt unless
            // NaviConfig.ini already holds them.
            string[,] values = {
                { "DevId", cfg.DevId.ToString() }, { "SN", cfg.SN }, { "ASN", cfg.ASN }, { "Ver", cfg.Ver },
                { "PndIsSelect", cfg.PndIsSelect.ToString() }, { "AddTime", cfg.AddTime }, { "HisTime", cfg.HisTime },
                { "UpdateTime", cfg.UpdateTime }, { "AddFile", cfg.AddFile }, { "HisTrackFile", cfg.HisTrackFile },
                { "CustomCameraFilePath", cfg.CustomCameraFilePath }, { "RPParamsFilePath", cfg.RPParamsFilePath } };
            // GetLength(0) is the row count, 12, and each row is one key-value write into
            // [Config].
            for (int i = 0; i < values.GetLength(0); i++)
                IniFile.IniWriteValue(file, "Config", values[i, 0], values[i, 1]);
        }

        /// <summary>
        /// 屏幕分辨率 ("宽x高")，读硬件配置文件，没有为 ""
        /// </summary>
        public string GetPixel(string file)
        {
            LoadConfig.ConfigInfo info = LoadConfig.getConfigInfo(file);
            // A width of 800 and height of 480 give "800x480"; if either is 0, including when it
            // could not be parsed, the result is empty.
            return info.screenWidth > 0 && info.screenHeight > 0 ? info.screenWidth + "x" + info.screenHeight : "";
        }

        /// <summary>
        /// 屏幕分辨率，读系统信息文件 ([SysInfo] Pixel)
        /// </summary>
        public string GetPix(string file)
        {
            // Returns whatever the [SysInfo] Pixel entry holds, without the check GetPixel
            // applies.
            return IniFile.IniReadValue(file, "SysInfo", "Pixel");
        }

        /// <summary>
        /// 把板子序列号写入文件
        /// </summary>
        public void SaveASN(string asn, string path)
        {
            // Creates or overwrites the file so that the serial is its whole content.
            File.WriteAllText(path, asn);
        }
    }
}
