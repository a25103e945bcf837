/*
 * Logs in with the password hashed by GetPassword. Result 1 fills id, key and username. A wrong
 * password gives 0 and an unknown page gives -1, and in both cases the fields stay 0 or "".
 */
using Navi.Base.Method;
using Navi.Base.NetWork;
using Xunit;

namespace pcNaviOne.Tests.NaviBase
{
    public class UserInfoTests
    {
        [Theory]
        [InlineData("http://api.navi-portal.example/api.php?ac=login", "demo123", 1)]
        [InlineData("http://api.navi-portal.example/api.php?ac=login", "wrong", 0)]
        [InlineData("http://api.navi-portal.example/missing.php?ac=login", "demo123", -1)]
        public void LoginFillsTheUserOnlyForTheRightPassword(string url, string plain, int result)
        {
            UserInfo user = new UserInfo();
            // The password is hashed by the same GetPassword the program uses, so the server
            // compares like with like.
            ResultInfo res = user.Login(url, "demo", CLDMethod.GetPassword(plain, "http://www.navi-portal.example/"));
            Assert.Equal(result, res.Result);
            Assert.Equal(result == 1 ? 1001 : 0, user.id);
            Assert.Equal(result == 1 ? "k-demo-1001" : "", user.key);
            Assert.Equal(result == 1 ? "demo" : "", user.username);
        }
    }
}
