using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models;
public abstract class PlayableContent : IBnrObject
{
    /// <summary>
    /// Leaves Id null until it is assigned or read from "id".
    /// </summary>
    public PlayableContent()
    {
    }

    public PlayableContent(string id)
    {
        this.Id = id;
    }

    /// <summary>
    /// Media Asset 4.7.3: Unique identifier of the media asset. This identifier is typically provided by the data 
    /// source, and therefore opaque for clients. In the DIAL context, this identifier is used to request HTTP-based 
    /// content control for a specific InSession-AppURL. 
    /// </summary>
    [JsonPropertyName("id")]
    public string Id { get; set; }

    /// <summary>
    /// Does nothing by default, so subclasses that attach to a remote control session must override
    /// it.
    /// </summary>
    public virtual void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }

    /// <summary>
    /// May return null.
    /// </summary>
    public abstract ContentProvider? GetContentProvider();
}
