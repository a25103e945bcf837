/*
 * Delegate types for device-count change notifications and URL navigation callbacks.
 */
namespace Fenrizo.Navione.MyNavi
{
    public delegate void EventDeviceChange(int deivceCount);

    public delegate void NavigateHandler(string url);
}
