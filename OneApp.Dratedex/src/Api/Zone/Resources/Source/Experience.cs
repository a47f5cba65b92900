/*
 * Records one experience: its source, listener ids, when it was last used, its state and any
 * listener error. LastUsed and ListenerError can only be set by JSON or by
 * CreateWithListenerErrors. Equality covers source, listeners, LastUsed and State but ignores
 * ListenerError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class Experience : IBnrObject
{
    [JsonPropertyName("source")]
    public BnrSource? Source { get; set; }

    [JsonPropertyName("listener")]
    public List<string>? Listeners { get; set; }

    [JsonPropertyName("lastUsed")]
    [JsonInclude]
    public DateTime? LastUsed { get; private set; }

    [JsonPropertyName("state")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public State? State { get; set; }

    [JsonPropertyName("listenerError")]
    [JsonInclude]
    public ListenerError? ListenerError { get; private set; }

    /// <summary>
    /// Builds an experience that carries nothing but the error, with every other field left null.
    /// </summary>
    public static Experience CreateWithListenerErrors(ListenerError listenerError)
    {
        return new Experience()
        {
            ListenerError = listenerError
        };
    }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Source?.BindBnrContext(protocolApi, path);
    }

    public override bool Equals(object? o)
    {
        if (this == o)
        {
            return true;
        }

        if (o == null || GetType() != o.GetType())
        {
            return false;
        }

        var that = (Experience)o;

        // Listeners are compared element by element; two null lists are equal.
        return Equals(Source, that.Source) &&
               (Listeners == that.Listeners ||
                (Listeners != null && that.Listeners != null && Listeners.SequenceEqual(that.Listeners))) &&
               LastUsed.Equals(that.LastUsed) &&
               State == that.State;
    }

    /// <summary>
    /// Hashes the listener count rather than the list contents. Equal lists always have equal
    /// counts, so the hash stays consistent with Equals; Source contributes its own Id and
    /// FriendlyName hash.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(Source, Listeners?.Count, LastUsed, State);
    }
}
