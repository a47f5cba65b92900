/*
 * Bridges the app's core snapshot model and the Zone API's snapshot resource. GetSnapshotListAsync
 * fetches the device list and converts each entry, including its element enum values, into core
 * Snapshot objects. The activate, persist and reset methods look up the matching SnapshotItem by
 * Id, build that item's request, execute it, and report the outcome as a bool, logging a warning
 * when the response is unsuccessful. Lookups first use the list cached in _snapshotList. If the Id
 * is not found there, RetrieveSnapshotAsync fetches the list again and replaces the cache;
 * GetSnapshotListAsync never writes to the cache.
 */
namespace OneApp.Dratedex.Managers.Snapshot;

using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Snapshot;
using OneApp.Core.Interfaces.Models;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Snapshot;
using OneApp.Core.Properties;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZoneSnapshotElement = OneApp.Dratedex.Api.Zone.Resources.Snapshot.SnapshotElement;

public class DratedexSnapshotManager : IProductSnapshotManager
{
    /// <summary>
    /// A single static logger is shared by every instance of the manager.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(
        nameof(DratedexSnapshotManager)
    );

    private ITinyMessengerHub _messengerHub;

    private ZoneApi _zoneApi;
    /// <summary>
    /// Cache of the most recent Zone snapshot list; only RetrieveSnapshotAsync assigns it. Once an
    /// Id is found here, later calls reuse that cached item without refetching.
    /// </summary>
    private SnapshotList _snapshotList;

    public DratedexSnapshotManager(ZoneApi zoneApi, ITinyMessengerHub messengerHub)
    {
        _messengerHub = messengerHub;
        // A null zoneApi is accepted and stored as null. Every request builder then yields null,
        // so list calls return an empty list and the action methods return false.
        _zoneApi =
            zoneApi != null
                ? zoneApi.ThrowIfParameterIsNull(nameof(zoneApi))
                : null;
    }

    public async Task<bool> ActivateSnapshotAsync(
        Core.Models.Product.Snapshot.Snapshot snapshot
    )
    {
        // The cache is checked first. For example, if it holds Ids "a" and "b" and snapshot.Id is
        // "c", a GET is issued and the cache is replaced with the fresh list before "c" is
        // searched again.
        var snapshotItem =
            _snapshotList?.Snapshots?.FirstOrDefault(x => x.Id == snapshot.Id)
            ?? await RetrieveSnapshotAsync(snapshot?.Id);

        if (snapshotItem != null)
        {
            // A null request means the item cannot build an activate call, so false is returned
            // without any network round trip.
            var request = snapshotItem.BuildActivateSnapshotRequest();

            if (request == null)
            {
                return false;
            }

            var response = await request.ExecuteAsync();

            // On an unsuccessful response, the error is logged and the method returns false rather
            // than throwing.
            if (!response.IsSuccessful)
            {
                _logger.Warn(
                    $"Failed to activate snapshot: {response.Error?.ToLogString()}"
                );

                return false;
            }

            return true;
        }

        return false;
    }

    public async Task<List<Core.Models.Product.Snapshot.Snapshot>> GetSnapshotListAsync()
    {
        try
        {
            // Callers can see three outcomes: an empty list when there is no API or the response
            // fails, a converted list on success, and null when an exception is caught.
            var request = _zoneApi?.SnapshotResource.BuildGetRequest();
            if (request == null)
            {
                return new List<Core.Models.Product.Snapshot.Snapshot>();
            }
            var response = await request.ExecuteAsync();

            if (!response.IsSuccessful)
            {
                _logger.Warn(
                    $"Failed to obtain snap shot list: {response.Error?.ToLogString()}"
                );
                return new List<Core.Models.Product.Snapshot.Snapshot>();
            }

            // The Zone Digit field becomes the core Name. If any element has a value that
            // ConvertElement does not map, ConvertElement throws, the catch below handles it, and
            // the whole call returns null. A null Snapshots collection also yields null rather
            // than an empty list.
            return response.Body().Snapshots?.Select(s => new
                {
                    Id = s.Id,
                    SourceId = s.SourceId,
                    Name = s.Digit,
                    Elements = s.Elements?.Select(l =>
                    {
                        return ConvertElement(l);
                    })?.ToList(),
                })
                ?.Select(s => new Core.Models.Product.Snapshot.Snapshot(
                    s.Id,
                    s.Name
                )
                {
                    Elements = s.Elements?.ToList(),
                    SourceId = s.SourceId,
                })
                ?.ToList();
        }
        catch (Exception e)
        {
            _logger.Warn(e, "Failed to get snapshotlist");
            return null;
        }
    }

    public async Task<bool> PersistSnapshotAsync(
        Core.Models.Product.Snapshot.Snapshot snapshot
    )
    {
        // Uses the same cache-then-fetch lookup as ActivateSnapshotAsync, so a cache miss here
        // also refreshes _snapshotList.
        var snapshotItem =
            _snapshotList?.Snapshots?.FirstOrDefault(x => x.Id == snapshot.Id)
            ?? await RetrieveSnapshotAsync(snapshot?.Id);

        if (snapshotItem != null)
        {
            var request = snapshotItem.BuildPersistSnapshotRequest();

            if (request == null)
            {
                return false;
            }

            var response = await request.ExecuteAsync();

            if (!response.IsSuccessful)
            {
                _logger.Warn(
                    $"Failed to persist snapshot: {response.Error?.ToLogString()}"
                );

                return false;
            }

            return true;
        }

        return false;
    }
    
    public async Task<bool> PersistTvOrMusicSnapShotAsync(Core.Models.Product.Snapshot.Snapshot snapshot)
    {
        var snapshotItem =
            _snapshotList?.Snapshots?.FirstOrDefault(x => x.Id == snapshot.Id)
            ?? await RetrieveSnapshotAsync(snapshot?.Id);

        if (snapshotItem != null)
        {
            // The SourceId comes from the caller's snapshot, not from the cached item. This lets
            // the caller choose which source the persisted snapshot is tied to.
            var request = snapshotItem.BuildPersistTvOrMusicSnapshotRequest(snapshot?.SourceId);

            if (request == null)
            {
                return false;
            }

            var response = await request.ExecuteAsync();

            if (!response.IsSuccessful)
            {
                _logger.Warn(
                    $"Failed to persist snapshot: {response.Error?.ToLogString()}"
                );

                return false;
            }

            return true;
        }

        return false;
    }

    public async Task<bool> ResetSnapshotAsync(Core.Models.Product.Snapshot.Snapshot snapshot)
    {
        // Follows the same lookup and result rules as the other action methods: false when the
        // item is missing, the request is null, or the response is unsuccessful.
        var snapshotItem =
            _snapshotList?.Snapshots?.FirstOrDefault(x => x.Id == snapshot.Id)
            ?? await RetrieveSnapshotAsync(snapshot?.Id);

        if (snapshotItem != null)
        {
            var request = snapshotItem.BuildResetSnapshotRequest();

            if (request == null)
            {
                return false;
            }

            var response = await request.ExecuteAsync();

            if (!response.IsSuccessful)
            {
                _logger.Warn(
                    $"Failed to reset snapshot: {response.Error?.ToLogString()}"
                );

                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Maps each Zone element value to the core value with the same name. A null input or any
    /// unlisted value falls to the default arm and throws ArgumentOutOfRangeException.
    /// </summary>
    private Core.Models.Product.Snapshot.SnapshotElement ConvertElement(ZoneSnapshotElement? elements)
    {
        return elements switch
        {
            ZoneSnapshotElement.Unknown => Core.Models.Product.Snapshot.SnapshotElement.Unknown,
            ZoneSnapshotElement.Source => Core.Models.Product.Snapshot.SnapshotElement.Source,
            ZoneSnapshotElement.SourceContent => Core.Models.Product.Snapshot.SnapshotElement.SourceContent,
            ZoneSnapshotElement.SoundMode => Core.Models.Product.Snapshot.SnapshotElement.SoundMode,
            ZoneSnapshotElement.SpeakerGroup => Core.Models.Product.Snapshot.SnapshotElement.SpeakerGroup,
            ZoneSnapshotElement.SpeakerVolumeLevel => Core.Models.Product.Snapshot.SnapshotElement.SpeakerVolumeLevel,
            ZoneSnapshotElement.PictureMode => Core.Models.Product.Snapshot.SnapshotElement.PictureMode,
            ZoneSnapshotElement.PictureFormat => Core.Models.Product.Snapshot.SnapshotElement.PictureFormat,
            ZoneSnapshotElement.StandPosition => Core.Models.Product.Snapshot.SnapshotElement.StandPosition,
            ZoneSnapshotElement.RoomSetting => Core.Models.Product.Snapshot.SnapshotElement.RoomSetting,
            ZoneSnapshotElement.GoogleVoicePreset => Core.Models.Product.Snapshot.SnapshotElement.GoogleVoicePreset,
            _ => throw new ArgumentOutOfRangeException(nameof(elements))
        };
    }

    /// <summary>
    /// The inverse of ConvertElement, a one-to-one mapping back to Zone values. Any core value
    /// without an arm throws ArgumentOutOfRangeException.
    /// </summary>
    private ZoneSnapshotElement Convert(Core.Models.Product.Snapshot.SnapshotElement item)
    {
        return item switch
        {
            Core.Models.Product.Snapshot.SnapshotElement.GoogleVoicePreset =>
                ZoneSnapshotElement.GoogleVoicePreset,

            Core.Models.Product.Snapshot.SnapshotElement.Unknown =>
                ZoneSnapshotElement.Unknown,

            Core.Models.Product.Snapshot.SnapshotElement.Source =>
                ZoneSnapshotElement.Source,

            Core.Models.Product.Snapshot.SnapshotElement.SourceContent =>
                ZoneSnapshotElement.SourceContent,

            Core.Models.Product.Snapshot.SnapshotElement.SoundMode =>
                ZoneSnapshotElement.SoundMode,

            Core.Models.Product.Snapshot.SnapshotElement.SpeakerGroup =>
                ZoneSnapshotElement.SpeakerGroup,

            Core.Models.Product.Snapshot.SnapshotElement.SpeakerVolumeLevel =>
                ZoneSnapshotElement.SpeakerVolumeLevel,

            Core.Models.Product.Snapshot.SnapshotElement.PictureMode =>
                ZoneSnapshotElement.PictureMode,

            Core.Models.Product.Snapshot.SnapshotElement.PictureFormat =>
                ZoneSnapshotElement.PictureFormat,

            Core.Models.Product.Snapshot.SnapshotElement.StandPosition =>
                ZoneSnapshotElement.StandPosition,

            Core.Models.Product.Snapshot.SnapshotElement.RoomSetting =>
                ZoneSnapshotElement.RoomSetting,

            _ => throw new ArgumentOutOfRangeException(nameof(item)),
        };
    }

    private async Task<SnapshotItem> RetrieveSnapshotAsync(string id)
    {
        // Returns null when no API is available, which causes the calling action method to return
        // false.
        var request = _zoneApi?.SnapshotResource.BuildGetRequest();
        if (request == null)
        {
            return null;
        }

        var response = await request.ExecuteAsync();

        // The response body becomes the new cache, replacing any earlier list, before the Id is
        // searched.
        _snapshotList = response.Body();

        // Returns null if the body, its Snapshots collection, or a matching Id is absent.
        return _snapshotList?.Snapshots?.FirstOrDefault(x => x.Id == id);
    }
}
