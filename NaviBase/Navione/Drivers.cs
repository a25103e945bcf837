namespace Navi.Base.Navione
{
    /// <summary>
    /// 检测时看到的一个移动盘
    /// </summary>
    public class Drivers
    {
        /// <summary>
        /// 盘根目录，如 "E:\"
        /// </summary>
        public string Driver;
        public long TotalSize;
        /// <summary>
        /// 盘上的导航安装目录 (没有为 null)
        /// </summary>
        public string naviPath;
        public bool isNavione;
        /// <summary>
        /// 导航安装的配置
        /// </summary>
        public autoVersion au;

        public Drivers(string driver, long totalSize)
        {
            Driver = driver;
            TotalSize = totalSize;
        }
    }
}
