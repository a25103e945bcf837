/*
 * Holds the settings of one session as plain read-write properties with no logic of their own. The
 * properties cover a device id, an order id, local file names, contact fields, a cancel reason,
 * free space on the device and the count and size of the files to download. Any code holding the
 * instance can change any value at any time, and nothing checks one value against another.
 */
namespace pcNaviOne
{
    public class SetupPara
    {
        /// <summary>
        /// Every string field starts as an empty string rather than null, so a reader gets "" until
        /// a value is assigned, unless a caller assigns null through a setter.
        /// </summary>
        string device_id = "";

        public string DeviceId
        {
            get { return device_id; }
            set { device_id = value; }
        }
        string ver_code = "";

        public string VerCode
        {
            get { return ver_code; }
            set { ver_code = value; }
        }
        string order_id = "";

        public string OrderId
        {
            get { return order_id; }
            set { order_id = value; }
        }
        string pixel = "";

        public string Pixel
        {
            get { return pixel; }
            set { pixel = value; }
        }

        //应用文件列表
        string local_appFileName = "";

        public string LocalAppFileName
        {
            get { return local_appFileName; }
            set { local_appFileName = value; }
        }
        //数据文件
        string local_dataFileName = "";

        public string LocalDataFileName
        {
            get { return local_dataFileName; }
            set { local_dataFileName = value; }
        }

        string local_MapFileName = "";

        public string LocalMapFileName
        {
            get { return local_MapFileName; }
            set { local_MapFileName = value; }
        }
        //取消原因
        string cancel_reason = "";

        public string CancelReason
        {
            get { return cancel_reason; }
            set { cancel_reason = value; }
        }
        //QQ
        string m_qq = "";

        public string QQ
        {
            get { return m_qq; }
            set { m_qq = value; }
        }
        //联系方式
        string m_contact = "";

        public string Contact
        {
            get { return m_contact; }
            set { m_contact = value; }
        }
        //设备剩余
        double u_freeSize = 0;

        /// <summary>
        /// The setter accepts any double, negatives included, and the class fixes no unit for it or
        /// for FileSize.
        /// </summary>
        public double NaviFreeSize
        {
            get { return u_freeSize; }
            set { u_freeSize = value; }
        }
        //需下载文件数量
        int u_fileCount = 0;

        /// <summary>
        /// Starts at zero, and no check keeps the count in step with FileSize.
        /// </summary>
        public int DownFileCount
        {
            get { return u_fileCount; }
            set { u_fileCount = value; }
        }
        //需下载文件大小
        double u_fileSize = 0;

        public double FileSize
        {
            get { return u_fileSize; }
            set { u_fileSize = value; }
        }
    }
}
