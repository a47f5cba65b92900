/*
 * Exposes a product's sources and Chromecast setup to the app by calling the Mozart APIs and
 * turning Mozart source and remote-menu records into MozartAudioSource objects. The source list
 * and the active source are pushed through BehaviorSubjects, so a new subscriber gets the latest
 * value at once. The list starts empty, and the active source starts as a bare Source for the
 * product. Websocket events for product state and source replace the active source directly, while
 * a remote-menu-changed event reruns SynchronizeSourcesFromProductAsync in the background. On each
 * call, the RemoteApiForMozart feature for this product type decides whether sources come from the
 * remote-control menu setup or from the plain source API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.ChromeCast;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.Logging;
using OneApp.Mozart.Api.Destinations;
using OneApp.Mozart.Factories;
using OneApp.Mozart.Features;
using OneApp.Mozart.Models;
using OneApp.Mozart.Notifications;
using OneApp.Utilities;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Ui;

namespace OneApp.Mozart.Managers.Sources;

/// <summary>
/// Also serves as its own Chromecast manager, since ChromeCast returns this same instance.
/// </summary>
internal class MozartSourceManager : IProductSourceManager, IChromeCastManager
{
    private readonly ILogger _logger;
    private readonly MozartApi _mozartApi;
    /// <summary>
    /// Holds the last published list and only ever emits successful observations, so a failed fetch
    /// leaves the previous value in place for subscribers.
    /// </summary>
    private readonly BehaviorSubject<Observation<List<Source>>> _sourceListObservable;
    private readonly BehaviorSubject<Observation<Source>> _activeSourceObservable;

    public MozartSourceManager(MozartApi mozartApi, IMozartNotificationEvents notificationEvents)
    {
        _mozartApi = mozartApi;
        // The product log name is appended to the logger name so that logs from several products
        // can be told apart. With no ProductInfo the suffix is empty.
        _logger = LoggerFactory.CreateLogger("MozartSourceManager_" + _mozartApi.ProductInfo?.LogName);
        ActiveSource = ActiveSource = new Source(mozartApi.ProductInfo);

        _sourceListObservable = new BehaviorSubject<Observation<List<Source>>>(Observation<List<Source>>.Success(new List<Source>()));

        _activeSourceObservable = new BehaviorSubject<Observation<Source>>(Observation<Source>.Success(ActiveSource));
        // The secondary source is fixed at construction and is never updated by this class.
        SecondarySourceObservable = new BehaviorSubject<Observation<Source>>(Observation<Source>.Success(new MozartAudioSource(mozartApi.ProductInfo)));

        // The handlers stay attached for the life of the manager, and nothing here detaches them.
        notificationEvents.OnProductState += OnProductState;
        notificationEvents.OnSource += OnSource;
        notificationEvents.OnGenericNotificationEvent += OnGeneric;
    }

    public IObservable<Observation<List<Source>>> SourceListObservable => _sourceListObservable;
    public IObservable<Observation<Source>> ActiveSourceObservable => _activeSourceObservable;
    public IObservable<Observation<Source>> SecondarySourceObservable { get; }
    public Source ActiveSource { get; private set; }
    public IChromeCastManager ChromeCast => this;

    /// <summary>
    /// Fetches the active source, converts it and publishes it through SetActiveSource. On an API
    /// failure it logs and returns null without touching ActiveSource or the observable.
    /// </summary>
    public async Task<Source> GetActiveSourceAsync()
    {
        var result = await _mozartApi.SourceApi.GetActiveSource();

        if (!result.IsSuccessful)
        {
            _logger.Warn("Failed to get the active source: " + result.ResponseError?.ToLogString());

            return null;
        }
        var mozartSource = result.Result;

        var source = ConvertToSource(mozartSource);

        return SetActiveSource(source);
    }

    /// <summary>
    /// Refreshes the source list by one of two routes and then refetches the active source. The
    /// refetch runs even when the list fetch failed, because neither list path throws:
    /// GetAllRemoteItemsAsync catches its exceptions and GetAllSourcesAsync only logs.
    /// </summary>
    public async Task SynchronizeSourcesFromProductAsync()
    {
        var productType = MozartProductTypeFactory.GetByProductInfo(_mozartApi.ProductInfo);

        if (MozartProductFeatures.RemoteApiForMozart.IsEnabled(_mozartApi.ProductInfo, productType))
        {
            await GetAllRemoteItemsAsync();
        }
        else
        {
            await GetAllSourcesAsync();
        }
        //We need to notify that we have a new active source
        await GetActiveSourceAsync();
    }

    /// <summary>
    /// With the remote API enabled, the source id is treated as a remote menu item id and
    /// triggered; otherwise it goes to the source API. Returns true only on a successful response.
    /// It publishes nothing, because ActiveSource changes only through the notification handlers or
    /// GetActiveSourceAsync.
    /// </summary>
    public async Task<bool> SetSourceAsync(Source source)
    {
        var productType = MozartProductTypeFactory.GetByProductInfo(_mozartApi.ProductInfo);
        var sourceToSet = source.Id;

        var response = MozartProductFeatures.RemoteApiForMozart.IsEnabled(_mozartApi.ProductInfo, productType)
            ? await _mozartApi.RemoteControlApi.RemoteMenuItemTriggerAsync(sourceToSet)
            : await _mozartApi.SourceApi.SetActiveSource(sourceToSet);

        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed to set active source: " + response?.ResponseError?.ToLogString());
        }

        return response is { IsSuccessful: true };
    }

    /// <summary>
    /// Uses the same routing as the Source overload, but overrideNewApi forces the source API. For
    /// example, overrideNewApi true with the feature on still calls SetActiveSource(sourceId).
    /// </summary>
    public async Task<bool> SetSourceAsync(string sourceId, bool overrideNewApi = false)
    {
        var productType = MozartProductTypeFactory.GetByProductInfo(_mozartApi.ProductInfo);
        var newApiAvailable = MozartProductFeatures.RemoteApiForMozart.IsEnabled(_mozartApi.ProductInfo, productType) && !overrideNewApi;
        MozartEmptyResponse result = newApiAvailable
                                    ? await _mozartApi.RemoteControlApi.RemoteMenuItemTriggerAsync(sourceId)
                                    : await _mozartApi.SourceApi.SetActiveSource(sourceId);

        if (!result.IsSuccessful)
        {
            _logger.Warn("Failed to set active source: " + result.ResponseError?.ToLogString());
        }

        return result.IsSuccessful;
    }

    public Task SetSoundModeAsync(string source, string soundModeId)
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public Task SetSoundDelayAsync(string source, int delay)
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    /// <summary>
    /// Reads the whole remote setup to find the item by its key, changes only the Disabled flag,
    /// and writes the full item back.
    /// </summary>
    public async Task SetRemoteListAsync(string id, RemoteListSelection selectedItem)
    {
        // When the setup fetch fails, or the id is absent, the item is null and no update is sent.
        var (_, item) = await GetConfiguredRemoteItemByIdAsync(id);
        if (item != null)
        {
            // Taking it off the lists (first, the Empty choice) disables the menu item; any other choice enables it.
            item.Disabled = selectedItem == RemoteListSelection.first;
            await _mozartApi.RemoteControlApi.UpdateRemoteMenuItemAsync(id, item);
        }
    }

    /// <summary>
    /// Reordering is not done here: this always reports false without contacting the product.
    /// </summary>
    public Task<bool> SetSourcePositionAsync(string sourceId, int index)
    {
        return Task.FromResult(false);
    }

    /// <summary>
    /// On failure this returns an empty list without logging. A successful response with a null
    /// body yields null rather than an empty list.
    /// </summary>
    public async Task<List<Source>> GetAllRemoteSourcesAsync(bool useFilter, bool useNormalFilter)
    {
        var result = await _mozartApi.SourceApi.GetAvailableSources(useFilter);

        if (result.IsSuccessful)
        {
            return result.Result?.Select(ms => ConvertToSource(ms)).ToList();
        }

        return new List<Source>();
    }

    public Task<bool> SetFriendlyNameAsync(string source, string friendlyName)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(false);
    }

    /// <summary>
    /// Starts the three requests together and waits for all of them. If any one fails, an empty
    /// ChromeCastSetupInfo with default values is returned, so callers cannot tell which part
    /// failed.
    /// </summary>
    public async Task<ChromeCastSetupInfo> GetChromeCastSetupInfoAsync()
    {
        var versionTask = _mozartApi.CastApi.GetCastVersion();
        var shareUsageDataTask = _mozartApi.CastApi.GetUsageReportState();
        var acceptedStatusTask = _mozartApi.InfoApi.GetGoogleAcceptedStatus();

        await Task.WhenAll(versionTask, shareUsageDataTask, acceptedStatusTask);

        // Result is read only after WhenAll has completed, so these reads do not block.
        var version = versionTask.Result;
        var shareUsage = shareUsageDataTask.Result;
        var acceptedStatus = acceptedStatusTask.Result;
        if (!version.IsSuccessful || !shareUsage.IsSuccessful || !acceptedStatus.IsSuccessful)
        {
            return new ChromeCastSetupInfo();
        }

        return new ChromeCastSetupInfo
        {
            CastVersion = version.Result.Version,
            HasShareUsageData = shareUsage.Result.Enabled,
            HasAcceptedTermsAndConditions = acceptedStatus.Result.Accepted,
        };
    }

    /// <summary>
    /// Returns true on success; on failure it logs the error and returns false.
    /// </summary>
    public async Task<bool> SetShareUsageDataAsync(ChromeCastSetupInfo setupInfo, bool share)
    {
        var response = await _mozartApi.CastApi.SetUsageReportState(share);

        if (response.IsSuccessful)
        {
            return true;
        }

        _logger.Warn($"Unable to set share usage data {response.ResponseError}");
        return false;
    }

    /// <summary>
    /// Counts as success either a successful response or an error whose status code is 204. For
    /// example, a 204 reported as an error still returns true.
    /// </summary>
    public async Task<bool> AcceptTermsAndConditionsAsync(ChromeCastSetupInfo setupInfo)
    {
        var response = await _mozartApi.CastApi.SetCastTosAccepted();
        Unfinished.Maintenance.TODO("https://tracker.example/browse/APP-3251");
        _logger.Warn($"response status cod for AcceptTermsAndConditionsAsync is {response.ResponseError?.StatusCode}");
        if (response.IsSuccessful || response?.ResponseError is { StatusCode: 204 })
        {
            return true;
        }

        _logger.Warn($"Unable to accept terms for chromecast2.0 {response.ResponseError}");
        return false;
    }

    public Task<bool> EnableSourceAsync(string sourceId)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(false);
    }

    public Task<bool> DisableSourceAsync(string sourceId)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(false);
    }

    /// <summary>
    /// Maps each Mozart HDMI input through FromMozart. On failure it logs and returns the empty
    /// list, so the result is never null.
    /// </summary>
    public async Task<List<HdmiInputSettings>> GetHdmiInputsAsync()
    {
        var result = await _mozartApi.SourceApi.GetHdmiInputsAsync();
        var list = new List<HdmiInputSettings>();

        if (result.IsSuccessful)
        {
            list = result.Result.Select(FromMozart).ToList();
        }
        else
        {
            _logger.Warn("Failed to get HDMI inputs: " + result.ResponseError?.ToLogString());
        }

        return list;
    }

    /// <summary>
    /// Any successful response counts as connected; the response body is not inspected.
    /// </summary>
    public async Task<bool> IsClassicsAdapterConnectedAsync()
    {
        var result = await _mozartApi.SourceApi.GetConnectedClassicsAdapterAsync();
        return result.IsSuccessful;
    }

    /// <summary>
    /// Fetches the whole list and matches id against ContentUri. Returns null when nothing matches
    /// or the fetch failed, because the list is then empty.
    /// </summary>
    public async Task<HdmiInputSettings> GetHdmiInputSettingsAsync(string id)
    {
        var list = await GetHdmiInputsAsync();

        return list.FirstOrDefault(x => x.ContentUri == id);
    }

    /// <summary>
    /// Only CecDisabled and DeepColorEnabled are sent, while contentUri selects the input.
    /// ContentUri and Input in settings are not passed on.
    /// </summary>
    public async Task<bool> SetHdmiInputSettingsAsync(string contentUri, HdmiInputSettings settings)
    {
        var result = await _mozartApi.SourceApi.SetHdmiInputSettingAsync(contentUri, ToMozart(settings));

        return result.IsSuccessful;
    }

    public Task RemoveSpotifyCredentialsAsync()
    {
        return _mozartApi.SourceApi.ClearSpotifyCredentialsAsync();
    }

    /// <summary>
    /// The single place that updates ActiveSource and emits to subscribers. The API fetch and both
    /// websocket handlers call it, so whichever runs last wins.
    /// </summary>
    private Source SetActiveSource(Source activeSource)
    {
        ActiveSource = activeSource;

        _activeSourceObservable.OnNext(Observation<Source>.Success(ActiveSource));
        return activeSource;
    }

    /// <summary>
    /// Asks the source API for the filtered list. On success it publishes the list, which is null
    /// if the body was null; on failure it logs and keeps the previous list.
    /// </summary>
    private async Task GetAllSourcesAsync()
    {
        var result = await _mozartApi.SourceApi.GetAvailableSources(true);

        if (result.IsSuccessful)
        {
            var sources = result.Result?.Select(ms => ConvertToSource(ms)).ToList();

            _sourceListObservable.OnNext(Observation<List<Source>>.Success(sources));
        }
        else
        {
            _logger.Warn("Failed to get all sources: " + result.ResponseError?.ToLogString());
        }
    }

    /// <summary>
    /// Builds the list from the remote menu setup, a dictionary keyed by item id. Top-level items
    /// are those with no parent whose label is not "LIST", and a source is any available child
    /// whose parent id string is one of those keys. For example, top item "10" with children "11"
    /// (available) and "12" (unavailable) publishes only "11". A failed response publishes nothing,
    /// and any exception is logged and swallowed.
    /// </summary>
    private async Task GetAllRemoteItemsAsync()
    {
        try
        {
            var sources = new List<Source>();

            var result = await _mozartApi.RemoteControlApi.GetRemoteSetupAsync(null);
            if (result.IsSuccessful)
            {
                var topItems = result.Result
                    .Where(s => s.Value.ParentMenuItemId == null && s.Value.Label != "LIST").Select(x => x.Key).ToList();
                // Children of a "LIST" parent, or of a nested item, are skipped because their
                // parent is not in topItems.
                foreach (var source in result.Result.Where(x => x.Value.ParentMenuItemId != null && x.Value.Available == true && topItems.Contains(x.Value.ParentMenuItemId.ToString() ?? string.Empty)))
                {
                    sources.Add(ConvertToSource(source.Value));
                }

                _sourceListObservable.OnNext(Observation<List<Source>>.Success(sources));
            }
        }
        catch (System.Exception e)
        {
            _logger.Warn($"Something failed retrieving the remote items: {e}");
        }
    }

    /// <summary>
    /// Returns the matching key and item, or a default pair with a null item when the id is absent.
    /// On a failed fetch it returns an empty key with a null item.
    /// </summary>
    private async Task<KeyValuePair<string, MozartRemoteMenuItem>> GetConfiguredRemoteItemByIdAsync(string id)
    {
        var result = await _mozartApi.RemoteControlApi.GetRemoteSetupAsync(string.Empty);
        if (result.IsSuccessful)
        {
            return result.Result.FirstOrDefault(x => x.Key == id);
        }

        return new KeyValuePair<string, MozartRemoteMenuItem>(string.Empty, null);
    }

    /// <summary>
    /// Only RemoteMenuChanged triggers a refresh. The refresh is started without awaiting, so the
    /// handler returns at once.
    /// </summary>
    private void OnGeneric(object sender, NotificationEventArgs<MozartWebsocketNotificationTagValue> e)
    {
        if (e.Notification == MozartWebsocketNotificationTagValue.RemoteMenuChanged)
        {
            BackgroundTask.RunNonBlocking(SynchronizeSourcesFromProductAsync());
        }
    }

    /// <summary>
    /// The source type comes from the first action that carries a source, and with no such action
    /// the type is Unknown. The source is enabled only when Disabled is false.
    /// </summary>
    private Source ConvertToSource(MozartRemoteMenuItem remoteMenuItem)
    {
        return new MozartAudioSource(
            _mozartApi.ProductInfo,
            remoteMenuItem.Id.ToString(),
            remoteMenuItem.Label,
            _mozartApi.ProductInfo?.FriendlyName,
            _mozartApi.ProductInfo?.JabberId,
            ConvertToSourceType(remoteMenuItem.ActionList.FirstOrDefault(x => x.Source != null)?.Source),
            remoteMenuItem.Disabled == false,
            false);
    }

    private Source ConvertToSource(MozartSource mozartSource)
    {
        return new MozartAudioSource(
            _mozartApi.ProductInfo,
            mozartSource.Id,
            mozartSource.Name,
            _mozartApi.ProductInfo?.FriendlyName,
            _mozartApi.ProductInfo?.JabberId,
            ConvertToSourceType(mozartSource.Type), mozartSource.IsEnabled, false);
    }

    /// <summary>
    /// Maps Mozart type strings to SourceType. A null input, "unknown" and any unlisted string all
    /// give Unknown, so an unfamiliar type shows as Unknown instead of throwing.
    /// </summary>
    private SourceType ConvertToSourceType(MozartSourceTypeEnum mozartSource)
    {
        if (mozartSource == null)
        {
            return SourceType.Unknown;
        }

        switch (mozartSource.Value)
        {
            case "airPlay":
                return SourceType.AirPlay;
            case "bluetooth":
                return SourceType.Bluetooth;
            case "chromeCast":
                return SourceType.ChromeCast;
            case "lineIn":
                return SourceType.AnalogIn;
            case "spotify":
                return SourceType.Spotify;
            case "netRadio":
                return SourceType.NetRadio;
            case "wpl":
                return SourceType.WirelessPlaylist;
            case "pl":
                return SourceType.Playlist;
            case "uriStreamer":
                return SourceType.UriStreamer;
            case "generator":
                return SourceType.Generator;
            case "dlna":
                return SourceType.Dlna;
            case "spdif":
                return SourceType.DigitalIn;
            case "deezer":
                return SourceType.Deezer;
            case "qplay":
                return SourceType.QPlay;
            case "tv":
                return SourceType.TelveRoTv;
            case "local":
                return SourceType.Local;
            case "tidalConnect":
                return SourceType.TidalConnect;
            case "unknown":
            default:
                return SourceType.Unknown;
        }
    }

    /// <summary>
    /// Takes the source embedded in the product state, makes it active and publishes it to
    /// subscribers.
    /// </summary>
    private void OnProductState(object sender, NotificationEventArgs<MozartProductState> e)
    {
        var source = ConvertToSource(e.Notification.Source);

        SetActiveSource(source);
    }

    private void OnSource(object sender, NotificationEventArgs<MozartSource> e)
    {
        var source = ConvertToSource(e.Notification);

        SetActiveSource(source);
    }

    private HdmiInputSettings FromMozart(MozartHdmiInputSettings setting)
    {
        return new HdmiInputSettings
        {
            CecDisabled = setting.CecDisabled,
            DeepColorEnabled = setting.DeepColorEnabled,
            ContentUri = setting.ContentUri,
            Input = setting.Input,
        };
    }

    private MozartHdmiSettings ToMozart(HdmiInputSettings setting)
    {
        return new MozartHdmiSettings
        {
            CecDisabled = setting.CecDisabled,
            DeepColorEnabled = setting.DeepColorEnabled,
        };
    }
}
