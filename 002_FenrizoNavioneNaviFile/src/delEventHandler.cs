/*
 * Declares five delegate types for event handlers; each takes the sending object and an argument
 * object of its own type, and returns nothing.
 */
using System;

namespace Fenrizo.Navione.NaviFile
{
    public delegate void DelIndexedEventHandler(Object sender, delIndexedEventArgs e);
    public delegate void DelIndexCompleteEventHandler(Object sender, delIndexCompleteEventArgs e);
    public delegate void DeleteCompleteEventHandler(Object sender, DeleteCompleteEventArgs e);
    public delegate void DeleteErrorEventHandler(Object sender, DeleteErrorEventArgs e);
    public delegate void ItemDeledEventHandler(Object sender, ItemDeledEventArgs e);
}
