namespace Fenrizo.Navione.MyNavi
{
    /// <summary>
    /// 我的导航 (the page shellMyDevice hosts): frmFenrizo, reloaded by device id.
    /// </summary>
    public class frmMain : frmFenrizo
    {
        /// <summary>
        /// Reloads the page for the device in Common (the shell has set Common.linkDeviceId).
        /// </summary>
        public void InNavione(string linkDeviceId)
        {
            RefreshWeb();
        }
    }
}
