/*
 * Wraps a single Listener, the shape that the active experience's listenerList field carries.
 */
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class ListenerList : BnrLinklessObject
{
    public ListenerList()
    {
    }

    public ListenerList(Listener listener)
    {
        Listener = listener;
    }

    public Listener? Listener { get; set; }
}
