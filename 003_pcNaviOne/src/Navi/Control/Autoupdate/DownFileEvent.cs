namespace Navi.Control.Autoupdate
{
    /// <summary>
    /// 下载进度：文件总数，当前第几个，文件名，文件大小，百分比
    /// </summary>
    public delegate void DownFileEvent(int MaxFile, int currFile, string FileName, long filesize, int scale);
}
