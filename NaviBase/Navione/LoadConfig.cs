/*
 * Reads device hardware settings into a plain ConfigInfo, one IniFile read per key of the [Device]
 * section. Nothing is cached, so each call rereads the file.
 */
using Navi.Base.Control;

namespace Navi.Base.Navione
{
    /// <summary>
    /// 读导航设备的硬件配置文件 (安装目录下的 SysCfg.dat，[Device] 节，键名同 ConfigInfo 的成员)
    /// </summary>
    public class LoadConfig
    {
        public class ConfigInfo
        {
            public string GPS_Port = "";
            public string GPS_BaudRate = "";
            public string encryptID = "";
            public string volumeType = "";
            public int screenWidth;
            public int screenHeight;
        }

        public static ConfigInfo getConfigInfo(string path)
        {
            ConfigInfo info = new ConfigInfo();
            info.GPS_Port = IniFile.IniReadValue(path, "Device", "GPS_Port");
            info.GPS_BaudRate = IniFile.IniReadValue(path, "Device", "GPS_BaudRate");
            info.encryptID = IniFile.IniReadValue(path, "Device", "encryptID");
            info.volumeType = IniFile.IniReadValue(path, "Device", "volumeType");
            // TryParse sets the field to 0 when the value is missing or not a whole number, which
            // GetPixel treats as unknown.
            int.TryParse(IniFile.IniReadValue(path, "Device", "screenWidth"), out info.screenWidth);
            int.TryParse(IniFile.IniReadValue(path, "Device", "screenHeight"), out info.screenHeight);
            return info;
        }
    }
}
