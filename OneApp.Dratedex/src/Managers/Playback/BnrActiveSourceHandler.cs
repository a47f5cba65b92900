/*
 * Keeps the primary and secondary playback sources for one product and publishes each change
 * through two BehaviorSubjects, so a new subscriber gets the latest value as soon as it
 * subscribes. Sources arrive by two paths: GetActiveSourceAsync polls the ZoneApi active-sources
 * resource, and HandleSourceChangedEventNotification, registered in the constructor, reacts to
 * pushed SourceChangedNotification events. Each path builds a Source either from a legacy id
 * string or from a structured BnrSource, depending on product capability flags, and passes it
 * through ModifySourceTypeBasedOnProduct before storing it. After a pushed change, if the new
 * source supports a play queue, a background play queue sync starts with the id from
 * GetExpectedPlayQueueId.
 */
using System.Reactive.Subjects;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Source;
using OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources;
using OneApp.Dratedex.Constants;
using OneApp.Dratedex.Extensions;
using OneApp.Dratedex.Factories;
using OneApp.Dratedex.Providers;
using OneApp.Core.Extensions;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using SourceType = OneApp.Core.Models.Playback.SourceType;
using ProductInfo = OneApp.Core.Models.Product.ProductInfo;
using ListenerList = OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources.ListenerList;

namespace OneApp.Dratedex.Managers.Playback;
using Source = OneApp.Core.Models.Product.Source.Source;

public class BnrActiveSourceHandler : IDratedexActiveSourceHandler
{
    private readonly ILogger _logger;
    private readonly ZoneApi _zoneApi;
    private readonly ProductInfo _productInfo;
    /// <summary>
    /// Emits Success for each stored active source and Fail from SetActiveSourceError; a Fail does
    /// not change ActiveSource, which keeps its last stored value.
    /// </summary>
    private readonly BehaviorSubject<Observation<Source>> _activeSourceObservable;
    private readonly BehaviorSubject<Observation<Source>> _secondarySourceObservable;
    private readonly IRalvinexNotifyEvents _notificationEvents;
    private readonly PlayQueueInfoHandler _playQueueInfoHandler;
    /// <summary>
    /// May be null; then every capability check below compares null to true and reads as false, and
    /// ModifySourceTypeBasedOnProduct receives null.
    /// </summary>
    private readonly ProductType? _productType;

    public BnrActiveSourceHandler(ZoneApi zoneApi, ProductInfo productInfo, IRalvinexNotifyEvents notificationEvents, PlayQueueInfoHandler playQueueInfoHandler, ProductType? productType)
    {
        _zoneApi = zoneApi?.ThrowIfParameterIsNull(nameof(zoneApi));
        _productInfo = productInfo.ThrowIfParameterIsNull(nameof(productInfo));

        _logger = LoggerFactory.CreateLogger(nameof(BnrActiveSourceHandler) + "-" + productInfo?.ServiceName);
        // Both properties start as a Source built from productInfo alone, and both subjects are
        // seeded with a Success value, so subscribers get a value before any poll or notification
        // arrives.
        ActiveSource = new Source(productInfo);
        _activeSourceObservable = new BehaviorSubject<Observation<Source>>(Observation<Source>.Success(ActiveSource));

        SecondarySource = new Source(productInfo);
        _secondarySourceObservable = new BehaviorSubject<Observation<Source>>(Observation<Source>.Success(ActiveSource));

        _notificationEvents = notificationEvents;
        _playQueueInfoHandler = playQueueInfoHandler;
        notificationEvents.SourceChangedNotification += HandleSourceChangedEventNotification;
        _productType = productType;
    }

    public Source ActiveSource { get; private set; }
    public Source SecondarySource { get; private set; }

    public IObservable<Observation<Source>> ActiveSourceObservable => _activeSourceObservable;
    public IObservable<Observation<Source>> SecondarySourceObservable => _secondarySourceObservable;

    /// <summary>
    /// Polls once and returns ActiveSource afterwards. That is the new source when a primary was
    /// found, and otherwise the previously stored one, which may still be the initial empty Source.
    /// Errors raised while reading the response are caught here and pushed as Fail on
    /// ActiveSourceObservable instead of being thrown.
    /// </summary>
    public async Task<Source> GetActiveSourceAsync()
    {
        var request = _zoneApi?.ActiveSourcesResource.BuildGetRequest();
        if (request == null)
        {
            return null!; //ProductApp is not using the ZoneApi
        }

        // The retry count and backoff are passed to ExecuteAsync, and this await sits outside the
        // try block, so an exception thrown by the call itself reaches the caller.
        var response = await request.ExecuteAsync(retryCount: 100, backOffMillisecond: 3000);

        try
        {
            // An unsuccessful response emits Fail and leaves both stored sources unchanged. The
            // error comes from the response when it carries one; otherwise a new exception names
            // the product JabberId.
            if (!response.IsSuccessful)
            {
                SetActiveSourceError(response.Error?.BnrException ?? response.Error.AsBnrException() ?? new Exception("Could not get active source from " + _productInfo?.JabberId));
            }
            else if (_productType?.Capabilities.BnrCapabilities.BnrUsesLegacySourceRepresentation == true)
            {
                var primmary = response.Body().ActiveSourcesLegacy?.Primary;
                if (primmary != null)
                {
                    // The source type comes from the legacy primary through
                    // GetSourceTypeMK1BySourceId, and its string form is also passed as the source
                    // name.
                    var oneAppSourceType = primmary.GetSourceTypeMK1BySourceId().ToSourceType();
                    var source = new Source(_productInfo, primmary, oneAppSourceType.ToString(), _productInfo?.FriendlyName, _productInfo?.JabberId, oneAppSourceType);
                    SetActiveSource(source, EmissionOrigin.PollingEvent);
                }
            }
            else
            {
                var activeSources = response.Body();
                // A primary is stored only when its SourceType is present; otherwise ActiveSource
                // keeps its previous value.
                if (activeSources?.PrimaryExperience?.Source?.SourceType != null)
                {
                    // Polled sources are built with enabled set to false, whereas sources built
                    // from notifications use true.
                    var source = CreateSource(_productInfo,
                                              activeSources.PrimaryExperience.Source,
                                              activeSources.PrimaryExperience.Listeners,
                                              false,
                                              category: activeSources.PrimaryExperience.Source.Category?.ToString()).ModifySourceTypeBasedOnProduct(_productType);
                    SetActiveSource(source, EmissionOrigin.PollingEvent);
                }

                // This check is separate from the primary check, so one poll can update the
                // secondary source without the primary, or the primary without the secondary.
                // SourceType is not required here.
                if (activeSources?.SecondaryExperience?.Source != null)
                {
                    var source = CreateSource(_productInfo,
                                              activeSources.SecondaryExperience.Source,
                                              activeSources.SecondaryExperience.Listeners,
                                              false,
                                              category: activeSources.PrimaryExperience?.Source.Category?.ToString()).ModifySourceTypeBasedOnProduct(_productType);

                    SetSecondaryPlaybackExperience(source, EmissionOrigin.PollingEvent);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Failed to get active source");
            SetActiveSourceError(ex);
        }

        return ActiveSource;
    }

    /// <summary>
    /// Only the observable receives the error. ActiveSource is left as it is, so
    /// GetExpectedPlayQueueId still works from the last stored source.
    /// </summary>
    public void SetActiveSourceError(Exception exc)
    {
        _activeSourceObservable.OnNext(Observation<Source>.Fail(exc));
    }

    /// <summary>
    /// Every call replaces ActiveSource and emits it, even when the new source equals the current
    /// one.
    /// </summary>
    public void SetActiveSource(Source source, EmissionOrigin app)
    {
        _logger.Debug(()=> "ActiveSource: " + source.ToLogString());
        ActiveSource = source;
        _activeSourceObservable.OnNext(Observation<Source>.Success(ActiveSource));
    }

    public void SetSecondaryPlaybackExperience(Source source, EmissionOrigin app)
    {
        _logger.Info("ActiveSource: " + source.ToLogString());
        SecondarySource = source;
        _secondarySourceObservable.OnNext(Observation<Source>.Success(SecondarySource));
    }

    /// <summary>
    /// Maps the active source type to a play queue id. For example, a Tidal source gives "music",
    /// the same source gives an empty string when IsStoreDemo is set, and RadioBrowser gives
    /// "radio". Any other type, or a null source or type, gives an empty string.
    /// </summary>
    public string GetExpectedPlayQueueId()
    {
        if (ActiveSource?.SourceType != null)
        {
            switch (ActiveSource.SourceType)
            {
                case SourceType.MusicPlayer:
                case SourceType.Tidal:
                case SourceType.Qobuz:
                    return ActiveSource.IsStoreDemo ? string.Empty : "music";

                case SourceType.Radio:
                case SourceType.RadioBrowser:
                    return "radio";
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// The parser is chosen by IsEssenceMarkOne, a different flag from the
    /// BnrUsesLegacySourceRepresentation flag that the polling path checks. A notification with no
    /// usable primary resets ActiveSource to an empty Source for the product and skips the play
    /// queue sync.
    /// </summary>
    private void HandleSourceChangedEventNotification(object sender, NotificationEventArgs<SourceChangedNotification> notificationEventArgs)
    {
        var notification = notificationEventArgs.Notification;
        var source = _productType?.Capabilities.TypeCapabilities.IsEssenceMarkOne == true
                         ? HandleLegacySourceChangedData(notification)
                         : HandleSourceChangedData(notification);

        if (source == null)
        {
            SetActiveSource(new Source(_productInfo), EmissionOrigin.Notification);
            return;
        }

        // Stored first, so the capabilities and GetExpectedPlayQueueId below read the new source.
        SetActiveSource(source, EmissionOrigin.Notification);
        // Capabilities are derived from the product on the new source, not from _productType, so
        // SupportsPlayQueue reflects the product that the source belongs to.
        var productType = DratedexProductTypeFactory.GetByProductInfo(ActiveSource.Product);
        var capabilities = DratedexCapabilityProvider.CreateSourceCapabilities(ActiveSource, productType);
        if (capabilities.SupportsPlayQueue)
        {
            var playQueueId = GetExpectedPlayQueueId();
            _logger.Info($"Starting playqueue sync, expected playqueue id '{playQueueId}'");
            // Runs in the background; sync failures are only logged.
            BackgroundTask.RunNonBlocking(_playQueueInfoHandler.StartSyncAsync(playQueueId),
                                          ex => _logger.Warn(ex, "Failed to start playqueue sync"));
        }
    }
        
    /// <summary>
    /// A null notification, null data or a missing primary gives null. No listeners are passed, so
    /// sources built from notifications carry no listener list, unlike polled ones.
    /// </summary>
    private Source? HandleSourceChangedData(SourceChangedNotification notification)
    {
        var primary = notification?
                 .Data?
                 .PrimaryExperience?
                 .Source;

        return primary == null
                   ? null
                   : this.CreateSource(_productInfo,
                                       primary,
                                       null,
                                       enabled: true).ModifySourceTypeBasedOnProduct(_productType);
    }

    /// <summary>
    /// Returns null when the data holds no legacy primary string. The part before the first colon
    /// selects the source type: an id "a:b" gives "a", and an id without a colon is used whole. The
    /// full id fills both the id argument and the argument that CreateSource fills with the product
    /// JId.
    /// </summary>
    private Source HandleLegacySourceChangedData(SourceChangedNotification notification)
    {
        if (notification.Data?.PrimmaryLegacy is not { } id)
        {
            return null;
        }

        var legacyId = id.Split(':')[0];
        var st = legacyId.GetSourceTypeMk1();
        return new Source(_productInfo,
                          id,
                          legacyId,
                          _productInfo?.FriendlyName,
                          id,
                          st.ToSourceType(),
                          null,
                          null,
                          true).ModifySourceTypeBasedOnProduct(_productType);
    }

    /// <summary>
    /// Tolerates nulls in every field. A null source or a missing SourceType gives the enum default
    /// type, and productSourceName, when given, replaces the product friendly name of the source.
    /// listeners becomes null when none are passed.
    /// </summary>
    private Source CreateSource(ProductInfo product,
                                BnrSource? source,
                                ListenerList? listeners = null,
                                bool? enabled = true,
                                string? productSourceName = null,
                                string? category = null)
    {
        return new Source(product,
                          source?.Id,
                          source?.FriendlyName,
                          productSourceName ?? source?.Product?.FriendlyName,
                          source?.Product?.JId,
                          source?.SourceType?.Type.ToSourceType() ?? default,
                          isEnabled: enabled,
                          category: category,
                          signalsensed: source?.SignalSensed,
                          listeners: listeners?.GetListeners(),
                          playsLocally: source?.SourceAllowsLipsyncChange());
    }
}
