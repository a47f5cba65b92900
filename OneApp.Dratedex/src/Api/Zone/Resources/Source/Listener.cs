/*
 * Request body naming one listener by its jid.
 */
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class Listener : BnrLinklessObject
{
    public Listener() { }

    public Listener(string jid) => Jid = jid;

    public string? Jid { get; set; }
}
