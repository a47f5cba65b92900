/*
 * Wraps the play queue endpoints. Each public method turns its arguments into a Guid, a request
 * model or a settings body, then passes a lambda that calls the matching API method to the shared
 * MozartRequestExecutor and returns the task that Execute gives back. The only state is the
 * executor reference set in the constructor, so the methods can be called in any order.
 */
using System.Net.WebSockets;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Polly;
using Polly.Retry;
using System.Net.Http.Headers;

namespace OneApp.Mozart.Api;
#nullable enable
/// <summary>
/// Play queue wrapper; turns string ids from callers into Guids before calling the endpoints.
/// </summary>
internal class MozartPlayQueueApi
{
    /// <summary>
    /// Set once by the constructor, and every method in this class sends its call through it.
    /// </summary>
    private MozartRequestExecutor _executor;

    internal MozartPlayQueueApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    /// <summary>
    /// The count and details arguments are passed to GetPqItemsAsync unchanged.
    /// </summary>
    public Task<MozartResponse<MozartPlayQueueItemArray>> GetPlayQueue(string afterId, int? count, bool details = true)
    {
        // A string that fails to parse leaves Guid.Empty, but a null or empty afterId is sent as
        // null so that reading starts at the head of the queue.
        System.Guid.TryParse(afterId, out var afterGuid);
        return _executor.Execute(async (api) => await api.GetPqItemsAsync(string.IsNullOrEmpty(afterId) ? null : afterGuid, count, details));
    }

    /// <summary>
    /// Unlike the other methods, this one puts id into Uri as a raw string without parsing it to a
    /// Guid. The provider enum is wrapped in a MozartPlayQueueItemType. With no playFromIndex,
    /// StartNowFromPosition is left null, and sortingOption defaults to Name.
    /// </summary>
    public Task<MozartEmptyResponse> InsertIntoPlayQueue(string id, int? index, MozartPlayQueueItemTypeValue provider, MozartPlayQueueItemType2 type, int? playFromIndex = null, MozartPlayQueueItemPlaylistSortBy sortingOption = MozartPlayQueueItemPlaylistSortBy.Name)
    {
        var model = new MozartPlayQueueItem
        {
            Provider = new MozartPlayQueueItemType
            {
                Value = provider
            },
            PlaylistSortBy = sortingOption,
            StartNowFromPosition = playFromIndex,
            Type = type,
            Uri = id
        };
        // Index is set only when given, so the model default stays in place otherwise.
        if (index != null)
        {
            // The null check above makes this cast safe, so an index of 3 sets Index to 3.
            model.Index = (int)index;
        }
        return _executor.Execute(async (api) => await api.AddToQueueAsync(model));
    }


    /// <summary>
    /// This overload also attaches title, artist and art metadata. It never sets PlaylistSortBy, so
    /// the model's own default is used.
    /// </summary>
    public Task<MozartEmptyResponse> InsertIntoPlayQueue(string id, string title, string artist, string imageurl, int? index, MozartPlayQueueItemTypeValue provider, MozartPlayQueueItemType2 type, int? playFromIndex = null)
    {
        var model = new MozartPlayQueueItem
        {
            Provider = new MozartPlayQueueItemType
            {
                Value = provider
            },
            StartNowFromPosition = playFromIndex,
            Type = type,
            Uri = id,
            Metadata = new MozartPlaybackContentMetadata
            {
                ArtistName = artist,
                Title = title,
                Art = new List<MozartArt>()
                      {
                          new MozartArt
                          {
                              // One image URL is used for all three art sizes.
                              Url = imageurl,
                              Size = "small"
                          },
                          new MozartArt
                          {
                              Url = imageurl,
                              Size = "medium"
                          },
                          new MozartArt
                          {
                              Url = imageurl,
                              Size = "large"
                          }
                      }
            }
        };

        if (index != null)
        {
            model.Index = (int)index;
        }
        return _executor.Execute(async (api) => await api.AddToQueueAsync(model));
    }

    public Task<MozartEmptyResponse> PlayFromItem(string id)
    {
        // The parse result is ignored. A non-empty id such as "abc" fails to parse and is sent as
        // Id = Guid.Empty rather than left unset.
        System.Guid.TryParse(id, out var playGuid);
        var model = new MozartPlayQueueId();
        // An empty id leaves Id unset, which starts the queue without picking an item.
        if (!string.IsNullOrEmpty(id))
        {
            model.Id = playGuid;
        }
        return _executor.Execute(async (api) => await api.PostStartQueueAsync(model));
    }

    public Task<MozartEmptyResponse> ClearQueue()
    {
        return _executor.Execute(async (api) => await api.PostClearQueueAsync());
    }

    public Task<MozartEmptyResponse> MoveTrack(string queueId, int index)
    {
        Guid.TryParse(queueId, out var moveGuid);
        // A queueId that fails to parse is sent as Guid.Empty.
        return _executor.Execute(async (api) => await api.MoveItemQueueAsync(moveGuid, index));
    }

    public Task<MozartEmptyResponse> RemoveTrack(string queueId)
    {
        // As in MoveTrack, a queueId that fails to parse is sent as Guid.Empty.
        System.Guid.TryParse(queueId, out var removeGuid);
        return _executor.Execute(async (api) => await api.RemovePqElementAsync(removeGuid));
    }

    /// <summary>
    /// The return type is nested as MozartResponse&lt;MozartResponse&gt;, matching what
    /// GetCountQueueAsync returns.
    /// </summary>
    public Task<MozartResponse<MozartResponse>> GetItemsInQueueCount()
    {
        return _executor.Execute(async (api) => await api.GetCountQueueAsync());
    }

    public Task<MozartResponse<MozartPlayQueueSettings>> GetQueueSettingsAsync()
    {
        return _executor.Execute(async (api) => await api.GetSettingsQueueAsync());
    }

    public Task<MozartEmptyResponse> SetQueueSettingsAsync(bool shuffle, bool repeat)
    {
        // Both fields are always sent, so a call meant to change only shuffle must still pass a
        // repeat value. Repeat maps true to All and false to None, so no other repeat mode can be
        // set through this method.
        var body = new MozartPlayQueueSettings()
        {
            Shuffle = shuffle,
            Repeat = repeat ? MozartPlayQueueSettingsRepeat.All : MozartPlayQueueSettingsRepeat.None
        };
        return _executor.Execute(async (api) => await api.SetSettingsQueueAsync(body));
    }
}
#nullable restore
