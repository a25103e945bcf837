using System;

namespace Navi.Base.CopyFile
{
    /// <summary>
    /// 一个文件完成索引
    /// </summary>
    public class ItemIndexedEventArgs : EventArgs
    {
    }
}
