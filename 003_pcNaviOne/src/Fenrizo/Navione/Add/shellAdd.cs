using Fenrizo.Navione.Baseinfo;

namespace Fenrizo.Navione.Add
{
    /// <summary>
    /// 主程序中的功能组件 (页面由 frmMain 的模块切换使用)
    /// </summary>
    public class shellAdd : ShellInterface
    {
    }
}
