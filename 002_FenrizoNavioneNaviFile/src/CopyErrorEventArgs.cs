/*
 * An empty EventArgs subclass that carries no data of its own.
 */
using System;

namespace Fenrizo.Navione.NaviFile
{
    public class CopyErrorEventArgs : EventArgs
    {
    }
}
