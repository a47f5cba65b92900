/*
 * Manages the playable sources of one product through the zone API. It keeps a cached, filtered
 * source list and publishes it through a replaying subject, and it rebuilds that list whenever the
 * product reports a source-list change or a connection comes up while the cache is empty. Each
 * rebuild goes through a single-slot semaphore, so only one runs at a time. Requests are built in
 * either the legacy or the current representation, chosen by the product type's capabilities.
 * Active-source state is delegated to the injected handler. The same instance also serves as the
 * ChromeCast manager, working on the first local casting source.
 */
using System.Runtime.CompilerServices;
using System.Reactive.Subjects;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Source;
using OneApp.Dratedex.Extensions;
using OneApp.Dratedex.Managers.Playback;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.ChromeCast;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.Core.Interfaces.Product;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Networking;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Dratedex.Managers.Source;

using Source = OneApp.Core.Models.Product.Source.Source;
using ProductInfo = OneApp.Core.Models.Product.ProductInfo;
using NotificationType = OneApp.Core.Models.Messaging.NotificationType;

// ReSharper disable once ClassTooBig
public class DratedexSourceManager : IProductSourceManager, IChromeCastManager
{
    private readonly ProductInfo _productInfo;

    private readonly ProductType _productType;

    private readonly ILogger _logger;

    private readonly ZoneApi _zoneApi;

    private readonly IDratedexActiveSourceHandler _bnrActiveSourceHandler;

    private readonly IRalvinexNotifyClient _notificationEvents;

    private readonly ITinyMessengerHub _tinyMessengerHub;

    private readonly IProductList _productResolver;

    /// <summary>
    /// Source types hidden from the product's normal source list. It is used when
    /// GetAllSourcesAsync is called with shouldFilter, and when GetAllRemoteSourcesAsync is called
    /// with useNormalFilter for sources whose Id does not start with "TV".
    /// </summary>
    private readonly List<BnrSourceType> _notSupportedSourceTypes =
        new()
        {
            BnrSourceType.MoodWheel,
            BnrSourceType.Undefined,
            BnrSourceType.Spotify,
            BnrSourceType.Gc4A,
            BnrSourceType.QPlay,
            BnrSourceType.AirPlay,
            BnrSourceType.DlnaDmr,
            BnrSourceType.Bluetooth,
            BnrSourceType.PatternPlay
        };

    /// <summary>
    /// Source types dropped from the remote list when GetAllRemoteSourcesAsync is called with
    /// useFilter. Only Undefined is listed here.
    /// </summary>
    private readonly List<BnrSourceType> _notSupportedRemoteSourceTypes =
        new()
        {
            BnrSourceType.Undefined
        };

    /// <summary>
    /// Replays the latest list, or the latest failure, to each new subscriber. It starts with a
    /// Success wrapping the initially empty list.
    /// </summary>
    private readonly BehaviorSubject<Observation<List<Source>>> _sourceListObservable;

    /// <summary>
    /// Last list published by SetSourcesAndObservable. It is reset to empty on failure, and
    /// HandleConnectivityChanged reads its Count to decide whether a resync is needed.
    /// </summary>
    private List<Source> _sources;

    /// <summary>
    /// Single permit, so overlapping SynchronizeSourcesFromProductAsync calls (for example, two
    /// quick notifications each started with Task.Run) run one after another instead of
    /// interleaving their writes to _sources.
    /// </summary>
    private readonly SemaphoreSlim _sourcesSemaphore = new SemaphoreSlim(1, 1);

    public DratedexSourceManager(ZoneApi zoneApi, ProductInfo productInfo, ProductType productType, IDratedexActiveSourceHandler bnrActiveSourceHandler, IRalvinexNotifyClient notificationEvents, ITinyMessengerHub tinyMessengerHub, IProductList productResolver)
    {
        _productInfo = productInfo;
        _productType = productType;

        _zoneApi = zoneApi?.ThrowIfParameterIsNull(nameof(zoneApi));
        // The logger name carries the product's service name, so log lines from several products
        // can be told apart. A null productInfo gives the name "SourceManager-".
        _logger = LoggerFactory.CreateLogger($"SourceManager-{productInfo?.ServiceName}");
        _bnrActiveSourceHandler = bnrActiveSourceHandler?.ThrowIfParameterIsNull(nameof(bnrActiveSourceHandler));
        _notificationEvents = notificationEvents.ThrowIfParameterIsNull(nameof(notificationEvents));
        _tinyMessengerHub = tinyMessengerHub.ThrowIfParameterIsNull(nameof(tinyMessengerHub));
        _productResolver = productResolver.ThrowIfParameterIsNull(nameof(productResolver));

        _sources = new ComparableList<Source>();
        _sourceListObservable = new BehaviorSubject<Observation<List<Source>>>(Observation<List<Source>>.Success( _sources));

        // These subscriptions keep the manager reacting to product events until Dispose removes
        // them.
        _notificationEvents.SourceListChangedNotification += HandleSourceListEventNotification;
        _notificationEvents.ConnectivityChanged += HandleConnectivityChanged;
    }

    /// <summary>
    /// All four active-source members forward to the handler and yield null when no handler was
    /// supplied.
    /// </summary>
    public IObservable<Observation<Source>> ActiveSourceObservable => _bnrActiveSourceHandler?.ActiveSourceObservable;
    public IObservable<Observation<Source>> SecondarySourceObservable => _bnrActiveSourceHandler?.SecondarySourceObservable;
    public IObservable<Observation<List<Source>>> SourceListObservable => _sourceListObservable;
    public Source ActiveSource => _bnrActiveSourceHandler?.ActiveSource;

    public IChromeCastManager ChromeCast => this;

    /// <summary>
    /// Get the active source.
    /// </summary>
    /// <returns>The active source.</returns>
    public Task<Source> GetActiveSourceAsync()
    {
        // Falls back to a completed task with a null source, so callers can await the result
        // without checking for a missing handler.
        return _bnrActiveSourceHandler?.GetActiveSourceAsync() ?? Task.FromResult<Source>(null);
    }

    /// <summary>
    /// Retrieves all the sources that are available for the product.
    /// The sources are then used to populate the remote list.
    /// </summary>
    public async Task SynchronizeSourcesFromProductAsync()
    {
        _logger.Debug(() => "Synchronizing sources from product");

        await _sourcesSemaphore.WaitAsync();
        try
        {
            // Passes true, so unsupported types and microphone sources are left out of the
            // published list. A failed HTTP response makes GetAllSourcesAsync return an empty
            // list, so observers get Success with no items rather than Fail.
            SetSourcesAndObservable(await GetAllSourcesAsync(true), null);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to get sources");
            // Only a thrown exception leads here. The cache is then emptied and observers receive
            // a Fail observation carrying the exception.
            SetSourcesAndObservable(null, e);
        }
        finally
        {
            // Released in finally so a failed sync cannot leave later syncs waiting forever.
            _sourcesSemaphore.Release();
        }
    }

    /// <summary>
    /// Sends a primary-experience change for a PlaybackExperienceSource and returns true only when
    /// the product accepts it. On success, the handler's active source is set right away from the
    /// requested source. On a rejected response or an exception, an error notification is published
    /// and false is returned.
    /// </summary>
    public async Task<bool> SetSourceAsync(Source source)
    {
        bool success = false;

        if (source is PlaybackExperienceSource playbackExperience)
        {
            try
            {
                _logger.Info($"Setting source to {source}");

                // Legacy products take only the source Id; newer ones take a BnrSource built from
                // Id, name and owning product.
                BnrRequest<EmptyBody> setSourceRequest =
                    _productType.Capabilities.BnrCapabilities.BnrUsesLegacySourceRepresentation
                        ? BuildBnrActiveSourcesLegacyRequest(playbackExperience)
                        : BuildBnrActiveSourcesRequest(playbackExperience);

                if (setSourceRequest == null)
                {
                    // A null request means no zone API is available; this returns false without
                    // publishing any notification.
                    return false;
                }

                BnrResponse<EmptyBody> setSouceResponse = await setSourceRequest.ExecuteAsync().ConfigureAwait(false);

                if (setSouceResponse.IsSuccessful)
                {
                    _bnrActiveSourceHandler?.SetActiveSource(playbackExperience);
                }
                else
                {
                    _logger.Info( $"Failed to set source to playback experience {playbackExperience}. Error = {setSouceResponse.Error.ToLogString()}");
                    _tinyMessengerHub.Publish(new NotificationMessage(
                        FeatureResources.BnrSourceSelectionFailed,
                        NotificationType.Error));
                }

                success = setSouceResponse.IsSuccessful;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Exception caught attempting to set source to playback experience: " + playbackExperience);

                var e = new Exception($"Exception while setting source to {playbackExperience?.SourceName}", exception);

                _tinyMessengerHub.Publish(new NotificationMessage(
                    FeatureResources.BnrSourceSelectionFailed,
                    NotificationType.Error));

                // The wrapped exception is passed to the handler so active-source observers can
                // see the failure.
                _bnrActiveSourceHandler?.SetActiveSourceError(e);
            }
        }
        else
        {
            // Any other Source subtype is not supported here, and success stays false.
            DebugTask.ShouldNotBeCalled("Unexpected Source type", nameof(SetSourceAsync));
        }

        return success;
    }

    public Task<bool> SetSourceAsync(string sourceId, bool overrideNewApi = false)
    {
        // The id-based overload is not used for this product family and always resolves to false.
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// Removes the two handlers added in the constructor, so no more syncs are started after
    /// disposal.
    /// </summary>
    public void Dispose()
    {
        _notificationEvents.SourceListChangedNotification -= HandleSourceListEventNotification;
        _notificationEvents.ConnectivityChanged -= HandleConnectivityChanged;
    }

    /// <summary>
    /// Returns null when the product has no local casting source, or when reading the sources
    /// failed.
    /// </summary>
    public async Task<ChromeCastSetupInfo> GetChromeCastSetupInfoAsync()
    {
        PlaybackExperienceSource source =
            await GetLocalSourceAsync(SourceType.Casting);
        if (source != null)
        {
            return new ChromeCastSetupInfo
            {
                SourceId = source.Id,
                HasShareUsageData = source.HasShareUsageData,
                HasAcceptedTermsAndConditions = source.HasAcceptedTermsAndConditions
            };
        }

        return null;
    }

    public async Task<bool> SetShareUsageDataAsync(ChromeCastSetupInfo setupInfo, bool share)
    {
        PlaybackExperienceSource source =
            await GetLocalSourceAsync(SourceType.Casting);
        // The source fetched again must still have the Id the caller got from
        // GetChromeCastSetupInfoAsync, and it must carry a BnrSource; otherwise nothing is sent
        // and false is returned.
        if (source != null && source.Id == setupInfo.SourceId && source.BnrSource != null)
        {
            string sourceId = source.Id;

            var modifyShareUsageRequest = _zoneApi?.SourcesResource.BuildShareUsageDataModifyRequest(sourceId, share);
            if (modifyShareUsageRequest == null)
            {
                return false;
            }

            BnrResponse<EmptyBody> response = await modifyShareUsageRequest.ExecuteAsync();

            _logger.Warn(response.IsSuccessful ? "Successfully set share usage data on souce " + sourceId : "Could not set share usage data on souce " + sourceId);

            return response.IsSuccessful;
        }

        return false;
    }

    /// <summary>
    /// Same checks as SetShareUsageDataAsync, then marks the casting source's terms as accepted.
    /// </summary>
    public async Task<bool> AcceptTermsAndConditionsAsync(ChromeCastSetupInfo setupInfo)
    {
        PlaybackExperienceSource source =
            await GetLocalSourceAsync(SourceType.Casting);
        if (source != null && source.Id == setupInfo.SourceId && source.BnrSource != null)
        {
            string sourceId = source.Id;
            var acceptResponse =_zoneApi?.SourcesResource.BuildTermsAndConditionsModifyRequest(sourceId, SourceTerms.Accepted);
            if (acceptResponse == null)
            {
                return false;
            }
            BnrResponse<EmptyBody> response = await acceptResponse.ExecuteAsync();

            _logger.Warn(response.IsSuccessful ? "Successfully set terms and conditions on souce " + sourceId : "Could not set terms and conditions on souce " + sourceId);

            return response.IsSuccessful;
        }

        return false;
    }

    /// <summary>
    /// Both arguments must be non-empty, and soundModeId must parse as an int: "3" sends mode 3,
    /// while "abc" returns without any request or log entry. Failures are only logged, never
    /// thrown.
    /// </summary>
    public async Task SetSoundModeAsync(string source, string soundModeId)
    {
        if (string.IsNullOrEmpty(soundModeId) || string.IsNullOrEmpty(source))
        {
            return;
        }

        if (int.TryParse(soundModeId, out int convertedSoundModeId))
        {
            var request = _zoneApi?.SourcesResource.BuildSourceSoundModeModifyRequest(source, convertedSoundModeId);
            if (request != null)
            {
                var responseResult = await request.ExecuteAsync();

                if (!responseResult.IsSuccessful)
                {
                    _logger.Warn( $"Unable update source with sound mode: {responseResult?.Error}");
                }
            }
        }
    }

    /// <summary>
    /// A delay is sent for any non-empty source id. Rejected responses are only logged.
    /// </summary>
    public async Task SetSoundDelayAsync(string source, int delay)
    {
        if (string.IsNullOrEmpty(source))
        {
            return;
        }

        var request = _zoneApi?.SourcesResource.BuildSourceSoundDelayModifyRequest(source, delay);
        if (request != null)
        {
            var responseResult = await request.ExecuteAsync();

            if (!responseResult.IsSuccessful)
            {
                _logger.Warn($"Unable update source with sound mode: {responseResult?.Error}");
            }
        }
    }

    /// <summary>
    /// The selection is first turned into the set of remote lists the source should belong to, as
    /// in ConvertToRemoteList; an empty set removes it from both.
    /// </summary>
    public async Task SetRemoteListAsync(string source, RemoteListSelection selectedItem)
    {
        if (string.IsNullOrEmpty(source))
        {
            return;
        }

        var lists = ConvertToRemoteList(selectedItem);
        var request = _zoneApi?.SourcesResource.BuildSourceRemoteListModifyRequest(source, lists);
        if (request != null)
        {
            var responseResult = await request.ExecuteAsync();

            if (!responseResult.IsSuccessful)
            {
                _logger.Warn($"Unable update source with remote list: {responseResult?.Error}");
            }
        }
    }

    /// <summary>
    /// The index is sent as its decimal string. The method returns false when no request could be
    /// built or the product rejects it.
    /// </summary>
    public async Task<bool> SetSourcePositionAsync(string sourceId,int index)
    {
        var sourcePositionModifyRequest = _zoneApi?.SourcesResource.BuildSourcePositionModifyRequest(sourceId, index.ToString());
        if (sourcePositionModifyRequest == null)
        {
            return false;
        }
        var response = await sourcePositionModifyRequest.ExecuteAsync();

        if (!response.IsSuccessful)
        {
            _logger.Warn( $"Unable update source with remote list: {response?.Error}");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds the list shown in the remote-control view. Each product source gets a playerPosition
    /// equal to its index in the product's full list, skipped entries included. For example, with
    /// sources [tunein A, B, C], B gets position 1 and C gets 2. Returns null when no request can
    /// be built or the body has no source list, and an empty list when the response fails.
    /// </summary>
    public async Task<List<Source>> GetAllRemoteSourcesAsync(bool useFilter, bool useNormalFilter)
    {
        var sourceList = new List<Source>();
        if (_productType.Capabilities.BnrCapabilities.SupportsRemoteControls)
        {
            BnrRequest<SourcesList<BnrSource>> getSourcesRequest = _zoneApi?.SourcesResource.BuildGetRequest();
            if (getSourcesRequest == null)
            {
                return null;
            }
            BnrResponse<SourcesList<BnrSource>> response = await getSourcesRequest.ExecuteAsync();

            if (!response.IsSuccessful)
            {
                return sourceList;
            }

            List<BnrSource> sources = response.Body().Sources;
            if (sources == null)
            {
                return null;
            }

            int playerPosition = 0;
            foreach (BnrSource source in sources)
            {
                // Case handling follows DoesStartWith. Only sources whose friendly name begins
                // with "tunein" are skipped here, and they still take up a position.
                if (source.FriendlyName?.DoesStartWith("tunein") == true)
                {
                    //Skipping Tunein sources. Remote App does not have tunein control views as OneApp. 
                    playerPosition++;
                }

                else if (source.SourceType == null)
                {
                    // Should never happen
                    playerPosition++;
                }
                else if (useFilter && _notSupportedRemoteSourceTypes.Contains(source.SourceType.Type))
                {
                    playerPosition++;
                }
                else
                {
                    // TV-prefixed ids (any case) always pass this filter. A source with a null Id
                    // makes the comparison null rather than false, so it is not skipped here
                    // either.
                    if (useNormalFilter && source.Id?.StartsWith("TV", StringComparison.InvariantCultureIgnoreCase) == false && _notSupportedSourceTypes.Contains(source.SourceType.Type))
                    {
                        playerPosition++;
                        continue;
                    }

                    // Product name fallback order: the source's own product name, then this
                    // product's friendly name when the Jabber ids match, then the resolver's text
                    // for that id, then an empty string.
                    string productName = source.Product?.FriendlyName;
                    if (string.IsNullOrEmpty(productName))
                    {
                        string productJid = source.Product?.JId;
                        if (productJid != null && productJid == _productInfo?.JabberId)
                        {
                            productName = _productInfo.FriendlyName;
                        }
                        else
                        {
                            productName = _productResolver.ResolveByJabberId(source.Product?.JId)?.ToString() ?? String.Empty;
                        }
                    }

                    sourceList.Add(new PlaybackExperienceSource(_productInfo, source, source?.InUse, productName,
                       source.SourceAllowsLipsyncChange(), playerPosition));
                    playerPosition++;
                }
            }
        }
        else
        {
            // Products without remote-control support get the plain, unfiltered product list, with
            // no player positions assigned.
            sourceList = await GetAllSourcesAsync(false);
        }

        return sourceList;
    }

    public async Task<bool> SetFriendlyNameAsync(string source, string friendlyName)
    {
        var request = _zoneApi?.SourcesResource.BuildSourceNameModifyRequest(source, friendlyName);
        if (request == null)
        {
            return false;
        }
        BnrResponse<EmptyBody> setSourceNameResponse = await request.ExecuteAsync();

        return setSourceNameResponse.IsSuccessful;
    }

    /// <summary>
    /// Enable and Disable differ only in the in-use flag sent. Both return false when no request
    /// can be built.
    /// </summary>
    public async Task<bool> EnableSourceAsync(string sourceId)
    {
        var modifyInUseRequest = _zoneApi?.SourcesResource.BuildSourceInUseModifyRequest(sourceId, true);
        if (modifyInUseRequest == null)
        {
            return false;
        }
        var response = await modifyInUseRequest.ExecuteAsync();
        return response.IsSuccessful;
    }

    public async Task<bool> DisableSourceAsync(string sourceId)
    {
        var modifyInUseRequest = _zoneApi?.SourcesResource.BuildSourceInUseModifyRequest(sourceId, false);
        if (modifyInUseRequest == null)
        {
            return false;
        }
        var response = await modifyInUseRequest.ExecuteAsync();
        return response.IsSuccessful;
    }

    /// <summary>
    /// This product family reports no classic adapter, and the HDMI members below go through
    /// DebugTask with default values.
    /// </summary>
    public Task<bool> IsClassicsAdapterConnectedAsync()
    {
        return Task.FromResult(false);
    }

    public Task<List<HdmiInputSettings>> GetHdmiInputsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<HdmiInputSettings>());
    }

    public Task<HdmiInputSettings> GetHdmiInputSettingsAsync(string id)
    {
        return DebugTask.ShouldNotBeCalledAsync(new HdmiInputSettings());
    }

    public Task<bool> SetHdmiInputSettingsAsync(string id, HdmiInputSettings settings)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// Completes right away without sending anything to the product.
    /// </summary>
    public Task RemoveSpotifyCredentialsAsync()
    {
       return Task.FromResult(false);
    }

    /// <summary>
    /// Fetches a fresh unfiltered list on each call rather than reading _sources, so casting
    /// sources hidden by the normal filter are still found. Errors are logged and turned into null.
    /// </summary>
    private async Task<PlaybackExperienceSource> GetLocalSourceAsync(SourceType sourceType)
    {
        try
        {
            List<Source> sources = await GetAllSourcesAsync(false);

            return sources?.OfType<PlaybackExperienceSource>().FirstOrDefault(s => s.IsLocal == true && s.SourceType == sourceType);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to get sources");
        }

        return null;
    }

    /// <summary>
    /// Reads all sources in the representation the product uses and wraps each as a
    /// PlaybackExperienceSource. Missing requests, failed responses and missing bodies all yield an
    /// empty list, never null.
    /// </summary>
    private async Task<List<Source>> GetAllSourcesAsync(bool shouldFilter = false)
    {
        var sources = new List<Source>();
        if (_productType.Capabilities.BnrCapabilities.BnrUsesLegacySourceRepresentation)
        {
            BnrRequest<SourcesList<LegacySource>> getAllSourcesRequest = _zoneApi?.SourcesResource.BuildMk1GetRequest();
            if (getAllSourcesRequest == null)
            {
                return sources;
            }
            BnrResponse<SourcesList<LegacySource>> response = await getAllSourcesRequest.ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Error($"BNR Sources request failed for EZMKI. BNR error {response.Error?.ToLogString()}");
                return sources;
            }

            var sourcesRead = response.Body().Sources?.ToList();
            if (sourcesRead == null)
            {
                return sources.ToList();
            }

            foreach (LegacySource legacySource in sourcesRead)
            {
                // Legacy sources carry no type field, so the type is derived from the friendly
                // name for filtering only.
                BnrSourceType type =
                    PlayQueueExtensions.GetSourceTypeMk1(legacySource.FriendlyName);
                if (!shouldFilter || !_notSupportedSourceTypes.Contains(type))
                {
                    sources.Add(new PlaybackExperienceSource(_productInfo, legacySource));
                }
            }
        }
        else
        {
            BnrRequest<SourcesList<BnrSource>> getAllSourcesRequest = _zoneApi?.SourcesResource.BuildGetRequest();
            if (getAllSourcesRequest == null)
            {
                return sources;
            }
            BnrResponse<SourcesList<BnrSource>> response = await getAllSourcesRequest.ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Error($"BNR Sources request failed. BNR error {response.Error?.ToLogString()}");
                return sources;
            }
            List<BnrSource> sourcesList = response.Body().Sources?.ToList();
            if (sourcesList == null)
            {
                return sources;
            }

            // Runs before filtering, so the DeezerDlna entry that may replace a Music source is
            // what the filter checks, and it is kept because DeezerDlna is not in
            // _notSupportedSourceTypes.
            FixSources(sourcesList);

            foreach (var source in sourcesList)
            {
                // Sources without a type are always dropped, whether or not filtering is
                // requested.
                if (source?.SourceType?.Type != null)
                {
                    if (shouldFilter)
                    {
                        // The "Microphone:" prefix check is case-sensitive and applies only when
                        // filtering.
                        if (_notSupportedSourceTypes.Contains(source.SourceType.Type) ||
                            source.Id?.StartsWith("Microphone:") == true)
                        {
                            continue;
                        }
                    }

                    string productName = source.Product?.FriendlyName;
                    if (string.IsNullOrEmpty(productName))
                    {
                        string productJid = source.Product?.JId;
                        if (productJid != null && productJid == _productInfo?.JabberId)
                        {
                            productName = _productInfo?.FriendlyName;
                        }
                        else
                        {
                            productName = _productResolver.ResolveByJabberId(source.Product?.JId)?.ToString() ?? string.Empty;
                        }
                    }

                    // Unlike the remote list, no player position is passed here.
                    sources.Add(new PlaybackExperienceSource(_productInfo, source, source?.InUse, productName,
                        source.SourceAllowsLipsyncChange()));
                }
            }
        }

        return sources;
    }

    private void HandleSourceListEventNotification(object sender, NotificationEventArgs<SourceListChangedNotification> e)
    {
        _logger.Info("Received SourceListChangedNotification.");

        // Runs in the background, so the notification thread is not blocked. Overlapping runs are
        // serialized by the semaphore.
        Task.Run(SynchronizeSourcesFromProductAsync);
    }

    private void HandleConnectivityChanged(object sender, NotificationConnectionEventArgs e)
    {
        if (e == null)
        {
            return;
        }

        // Once any sources are cached, connectivity changes are ignored. Only a connect while the
        // cache is empty, such as after a failed sync, starts a new sync.
        if (_sources.Count > 0)
        {
            return;
        }

        bool isConnected = e.IsConnected;
        _logger.Info($"Received ConnectivityChanged with connection status {(isConnected ? "connected" : "disconnected")}.");

        if (isConnected)
        {
            Task.Run(SynchronizeSourcesFromProductAsync);
        }
    }

    private BnrRequest<EmptyBody> BuildBnrActiveSourcesRequest(PlaybackExperienceSource playbackExperience)
    {
        // Only the Id, name and owning product are filled in; the other BnrSource fields are left
        // null.
        var product = new OneApp.Dratedex.Api.Zone.Resources.Source.ProductInfo {JId = playbackExperience.SourceProductJid, FriendlyName = playbackExperience.SourceProductName};

        return _zoneApi?.ActiveSourcesResource.BuildModifyPrimaryExperience(new BnrSource(playbackExperience.Id, playbackExperience.SourceName, null, null, null, null, null, product));
    }

    private BnrRequest<EmptyBody> BuildBnrActiveSourcesLegacyRequest(PlaybackExperienceSource playbackExperienceSource)
    {
        return _zoneApi?.ActiveSourcesResource.BuildModifyPrimaryMk1Request(playbackExperienceSource.Id);
    }

    /// <summary>
    /// Publishes a result to the cache and observers. Both arguments null means nothing to report,
    /// and the call does nothing. A non-null exception takes precedence over the list.
    /// </summary>
    private void SetSourcesAndObservable(List<Source> list, Exception exception)
    {
        if (list == null && exception == null)
        {
            return;
        }

        if (exception == null)
        {
            var sourceNames = string.Join(",", list.Select(pe => pe.SourceName));
            _logger.Info("Read sources: " + sourceNames);
            // The cache is replaced with the new list, not merged, so removed sources disappear
            // for subscribers too.
            _sources = list;
            _sourceListObservable.OnNext(Observation<List<Source>>.Success(list));
        }
        else
        {
            _logger.Info("Failed to obtain sources. Error message: " + exception.Message);

            // Replace source list with an empty one.
            _sources = new ComparableList<Source>();
            _sourceListObservable.OnNext(Observation<List<Source>>.Fail(exception));
        }
    }

    /// <summary>
    /// When the product type asks for it, replaces the first Music source with a "Deezer + DLNA"
    /// source of type DeezerDlna. The replacement keeps the Id, product and settings fields. It is
    /// appended and the original removed, so it moves to the end: [Music, Radio] becomes [Radio,
    /// Deezer + DLNA]. Only the first Music source is replaced.
    /// </summary>
    private void FixSources(List<BnrSource> sources)
    {
        string type = _productInfo?.ProductType;
        _logger.Info("Checking for sources to fix for product of type " + type + " with type number " + _productInfo?.TypeNumber);

        if (!_productType.Capabilities.DranoLorCapabilities.ChangeSourceFromMusicToDeezerDlna)
        {
            return;
        }

        BnrSource source = sources.FirstOrDefault(s => s.SourceType?.Type == BnrSourceType.Music);
        if (source != null)
        {
            _logger.Info("Adding compound deezer/dlna source instead of the "+ (source.SourceType == null ? "{null type}" : source.SourceType.Type.ToString()) +" source.");
            BnrSource deezerDlnaSource = new BnrSource(source.Id, "Deezer + DLNA",
                new SourceTypeInfo(BnrSourceType.DeezerDlna),
                SourceCategory.Music, source.InUse, source.SignalSensed,
                source.Linkable, source.Product,
                source.TermsAndConditions, source.ShareUsageData,
                source.SoundMode);
            sources.Add(deezerDlnaSource);
            sources.Remove(source);
        }
        else
        {
            // Logs the types present, to show why no replacement happened.
            _logger.Warn("Found no source type to replace among: " + string.Join(", ", sources.Select(s => s.SourceType?.Type)));
        }
    }

    /// <summary>
    /// Maps the selection to list memberships: remote one is Playback, remote two is UserControl,
    /// both gives both. Removing from both lists or an unknown value gives an empty list.
    /// </summary>
    private List<RemoteLists> ConvertToRemoteList(RemoteListSelection selectedItem)
    {
        switch (selectedItem)
        {
            case RemoteListSelection.RemoveFromBothLists:
                return new List<RemoteLists>();

            case RemoteListSelection.SetAsRemoteOne:
                return new List<RemoteLists>(){ RemoteLists.Playback };

            case RemoteListSelection.SetAsRemoteTwo:
                return new List<RemoteLists>() { RemoteLists.UserControl };

            case RemoteListSelection.SetAsBothRemotes:
                return new List<RemoteLists>() { RemoteLists.Playback, RemoteLists.UserControl };


            default:
                return new List<RemoteLists>();
        }
    }
}
