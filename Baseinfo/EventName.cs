namespace Fenrizo.Navione.Baseinfo
{
    /// <summary>
    /// Events between the host and its shells. BindChanged/onUserBand and UnBind/onUserDebind are the
    /// same event under the shell's and the host's name.
    /// </summary>
    public enum EventName
    {
        InNavione,
        OutNavione,
        DeviceCountChanged,
        PortStop,
        restore,
        onShow,
        onUserBand,
        BindChanged = onUserBand,
        onUserDebind,
        UnBind = onUserDebind,
        onSN
    }
}
