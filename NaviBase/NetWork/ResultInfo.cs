namespace Navi.Base.NetWork
{
    /// <summary>
    /// 服务器接口的结果：Result 1 成功，0 被拒绝 (如帐号或密码错误)，其他为服务器或网络异常
    /// </summary>
    public class ResultInfo
    {
        public int Result = -1;
    }
}
