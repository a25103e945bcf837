namespace pcNaviOne
{
    /// <summary>
    /// 停止标志 isStop (Program 启动出错时置 true)；没有线程读取它，升级的下载由 Common 与 DownManage 进行
    /// </summary>
    public class AddDownLoadThread
    {
        public static bool isStop = false;
    }
}
