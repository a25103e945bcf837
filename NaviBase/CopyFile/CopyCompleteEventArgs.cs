using System;

namespace Navi.Base.CopyFile
{
    /// <summary>
    /// 全部拷贝完成
    /// </summary>
    public class CopyCompleteEventArgs : EventArgs
    {
    }
}
