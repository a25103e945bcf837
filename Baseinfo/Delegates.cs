using System.Collections;

namespace Fenrizo.Navione.Baseinfo
{
    /// <summary>
    /// A shell reports a state change of its page to the host (lock/unlock, binding, device count).
    /// </summary>
    public delegate void EventComponentEvent(EventName eventName, Hashtable parameters, StatusInfo status);

    /// <summary>
    /// A shell asks the host to switch to another module ("Login", "shellIndex", "shellUpdate", ...).
    /// </summary>
    public delegate void EventGotoModule(string shellAppName, parameterEventArgs parameters);

    public delegate void SteupEventHandler(object sender, SetupEventArgs item);

    public delegate void SteupErrorEventHandler(object sender, SetupErrEventArgs item);
}
