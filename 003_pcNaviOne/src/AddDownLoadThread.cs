namespace pcNaviOne
{
    /// <summary>
    /// 下载任务线程 (升级模块)；isStop 置 true 时结束
    /// </summary>
    public class AddDownLoadThread
    {
        public static bool isStop = false;
    }
}
