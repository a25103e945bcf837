using System;

namespace Navi.Base.CopyFile
{
    /// <summary>
    /// 索引完成
    /// </summary>
    public class IndexCompleteEventArgs : EventArgs
    {
    }
}
