/*
 * Jid and reason for a listener failure; ToString prints them as jid: reason.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class ListenerError()
{
    public string? Jid { get; set; }
    public string? Reason { get; set; }

    public override string ToString()
    {
        return $"{Jid}: {Reason}";
    }
}
