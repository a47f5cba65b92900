/*
 * Decides whether a stereo pair of speakers can have its sweet spot moved to the user's position
 * using ultra-wideband distance readings, and carries that out. Public calls find the product's
 * stereo partner and run hardware, pairing, link-group, permission and enablement checks, each
 * mapped to a SweetSpotResult. They then obtain a session shared per pair. A session listens to
 * both speakers' distance events and yields a left/right distance pair once both sides have
 * reported; that pair is validated against the primary speaker's limits and sent to both speakers.
 * Sessions live in a dictionary guarded by an async lock and are disposed after a linger period
 * that each start renews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Uwb;
using OneApp.Application.Models.Uwb;
using OneApp.Core;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Product.SweetSpot;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Application.Managers;

public class SweetSpotManager(
    IUltraWideBandManager uwbManager,
    IUltraWideBandPermissionManager uwbPermissionManager,
    IProductList productList,
    ISpeakerLinkGroupManager speakerLinkGroupManager,
    IFeatureFlagManager featureFlagManager) : ISweetSpotManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SweetSpotManager");

    private readonly IUltraWideBandManager _uwbManager = uwbManager.ThrowIfParameterIsNull(nameof(uwbManager));
    private readonly IUltraWideBandPermissionManager _uwbPermissionManager = uwbPermissionManager.ThrowIfParameterIsNull(nameof(uwbPermissionManager));
    private readonly IProductList _productList = productList.ThrowIfParameterIsNull(nameof(productList));
    private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager = speakerLinkGroupManager.ThrowIfParameterIsNull(nameof(speakerLinkGroupManager));
    private readonly IFeatureFlagManager _featureFlagManager = featureFlagManager.ThrowIfParameterIsNull(nameof(featureFlagManager));

    /// <summary>
    /// Maps each live session to the source whose cancellation removes it. Keys compare by
    /// reference, since the session class overrides no equality. The shown code touches it only
    /// while holding _sweetSpotSessionsLock.
    /// </summary>
    private readonly Dictionary<SweetSpotSession, CancellationTokenSource> _sweetSpotSessions = [];
    private readonly AsyncLock _sweetSpotSessionsLock = new();

    /// <summary>
    /// How long a session waits for both speakers to report a distance before GetSweetSpotAsync
    /// gives SweetSpot.Error.
    /// </summary>
    private TimeSpan SweetSpotTimeout { get; set; } = TimeSpan.FromSeconds(5);
    /// <summary>
    /// How long a session stays alive after the latest start; each StartBringSoundToMeAsync for the
    /// same pair restarts this countdown.
    /// </summary>
    private TimeSpan SweetSpotLinger { get; set; } = TimeSpan.FromSeconds(30);

    public async Task<SweetSpotResult> CanBringSoundToMeAsync(IProduct product)
    {
        Unfinished.SweetSpot.TODO("TELNEMEX-1467: Remove statistics once SweetSpot feature is complete");
        // Outside internal or debug builds, the beta flag gates the whole feature. A disabled flag
        // is reported as unsupported hardware, so callers treat it like a speaker without UWB.
        if (!StaticBuildTypeManager.IsInternalOrDebug && !_featureFlagManager.SweetSpotBetaEnabled(EvaluationContext.WithoutProductContext))
        {
            _logger.Warn("We are live and feature flag is not enabled, so we report no UWB support");
            return SweetSpotResult.UnsupportedHardware;
        }

        // Every later check compares two products, so a product with no stereo partner stops here.
        var secondaryProduct = product.FindStereoPair(_productList.Products);
        if (secondaryProduct is null)
        {
            return SweetSpotResult.NotPairedInStereo;
        }

        // First check, without permissions
        var status = await CanBringSoundToMeAsync(product, secondaryProduct, true);
        // A GrantPermissions result also stops here, so the UWB-enabled query is only sent once
        // permissions are held.
        if (status is not SweetSpotResult.Success)
        {
            return status;
        }

        // Account for software support: check if UWB is enabled
        return await IsUwbEnabledAsync(product, secondaryProduct);
    }

    /// <summary>
    /// Extends the availability checks by asking the speaker for its current sweet spot. A default
    /// value means no sweet spot data is available, an error value means the query failed, and
    /// anything else counts as present.
    /// </summary>
    public async Task<SweetSpotResult> HasBringSoundToMeAsync(IProduct product, CancellationToken cancellationToken = default)
    {
        var status = await CanBringSoundToMeAsync(product);
        if (status is not SweetSpotResult.Success)
        {
            return status;
        }

        var sweetSpot = await product.Directivity.GetSweetSpotAsync(cancellationToken);
        if (SweetSpot.IsDefault(sweetSpot))
        {
            return SweetSpotResult.SweetSpotLimitsUnavailable;
        }

        return SweetSpot.IsError(sweetSpot) ? SweetSpotResult.OperationFailed : SweetSpotResult.Success;
    }

    /// <summary>
    /// Checks hardware, pairing, link group and permissions, prompting once if permissions are
    /// missing, then returns the shared session for the pair. The feature flag and UWB-enabled
    /// checks of the public CanBringSoundToMeAsync are not part of this path. Cancellation is
    /// observed only between awaits, by throwing OperationCanceledException.
    /// </summary>
    public async Task<(SweetSpotResult, ISweetSpotSession? session)> StartBringSoundToMeAsync(IProduct product, CancellationToken cancellationToken)
    {
        var secondaryProduct = product.FindStereoPair(_productList.Products);
        if (secondaryProduct is null)
        {
            return (status: SweetSpotResult.NotPairedInStereo, sweetSpotSession: null);
        }

        var sweetSpotStatus = await CanBringSoundToMeAsync(product, secondaryProduct, true);
        cancellationToken.ThrowIfCancellationRequested();
        if (sweetSpotStatus is SweetSpotResult.GrantPermissions)
        {
            // Denied permissions give GrantPermissions again, so the caller can prompt later.
            // Granted permissions lead to a recheck without the permission step, since that step
            // has just been answered.
            var permissionState = await _uwbPermissionManager.RequestPermissionsAsync();
            cancellationToken.ThrowIfCancellationRequested();
            if (!permissionState)
            {
                _logger.Warn("User has not granted UWB permissions");
                return (status: SweetSpotResult.GrantPermissions, sweetSpotSession: null);
            }

            sweetSpotStatus = await CanBringSoundToMeAsync(product, secondaryProduct, false);
            cancellationToken.ThrowIfCancellationRequested();
        }

        if (sweetSpotStatus is not SweetSpotResult.Success)
        {
            return (status: sweetSpotStatus, sweetSpotSession: null);
        }

        // Reuses an existing session for this pair, in either role order, and pushes its expiry
        // out by SweetSpotLinger.
        var sweetSpotSession = await GetOrCreateSweetSpotSessionAsync(product, secondaryProduct, SweetSpotLinger);
        return (status: sweetSpotStatus, sweetSpotSession);
    }

    /// <summary>
    /// Runs the whole flow: start or reuse a session, measure, validate and apply. A start failure
    /// returns the error sweet spot and error limits alongside the status.
    /// </summary>
    public async Task<(SweetSpotResult, SweetSpot?, SweetSpotLimits)> BringSoundToMeAsync(IProduct product, CancellationToken cancellationToken)
    {
        var (sweetSpotStatus, sweetSpotSession) = await StartBringSoundToMeAsync(product, cancellationToken);
        if (sweetSpotStatus is not SweetSpotResult.Success)
        {
            return (status: sweetSpotStatus, sweetSpot: SweetSpot.Error, limits: SweetSpotLimits.Error);
        }

        // A Success status from StartBringSoundToMeAsync comes with a non-null session, which is
        // what the null-forgiving operator relies on.
        return await BringSoundToMeAsync(sweetSpotSession!, cancellationToken);
    }

    /// <summary>
    /// Resets the sweet spot on both speakers after the hardware, pairing and link-group checks;
    /// permissions are not checked on this path.
    /// </summary>
    public Task<SweetSpotResult> ResetBringSoundToMeAsync(IProduct product, CancellationToken cancellationToken)
    {
        var secondaryProduct = product.FindStereoPair(_productList.Products);
        if (secondaryProduct is null)
        {
            return Task.FromResult(SweetSpotResult.NotPairedInStereo);
        }

        return ResetBringSoundToMeAsync(product, secondaryProduct, cancellationToken);
    }

    private async Task<SweetSpotResult> IsUwbEnabledAsync(IProduct primaryProduct, IProduct secondaryProduct)
    {
        // Queries both speakers concurrently. A null task from the secondary is replaced with a
        // null result, so WhenAll still receives two tasks.
        var activationStates = await Task.WhenAll(
        [
            primaryProduct.Uwb.GetUwbEnabledAsync(),
            secondaryProduct.Uwb.GetUwbEnabledAsync() ?? Task.FromResult(null as bool?)]);

        // Only true counts as enabled. For readings [true, null], the pair is reported NotEnabled
        // and the log shows "True, ".
        if (activationStates.Any(r => r is not true))
        {
            _logger.Warn("UWB Is not enabled on one or both speakers: " + string.Join(", ", activationStates));
            return SweetSpotResult.NotEnabled;
        }

        return SweetSpotResult.Success;
    }

    /// <summary>
    /// Runs the checks in a fixed order and returns the first failure: hardware, stereo pairing,
    /// link-group intactness, then optionally permissions. checkPermissions is false right after
    /// permissions were granted and for resets.
    /// </summary>
    private async Task<SweetSpotResult> CanBringSoundToMeAsync(IProduct primaryProduct, IProduct secondaryProduct, bool checkPermissions)
    {
        if (!IsUwbSupported(primaryProduct, secondaryProduct))
        {
            _logger.Warn("UWB is not supported");
            return SweetSpotResult.UnsupportedHardware;
        }

        if (!primaryProduct.IsStereoPairedWith(secondaryProduct))
        {
            _logger.Warn("Speaker is not in a stereo pair");
            return SweetSpotResult.NotPairedInStereo;
        }

        if (!_speakerLinkGroupManager.HasIntactStereoPair(primaryProduct))
        {
            _logger.Warn("Speakers does not seem to be online");
            return SweetSpotResult.NotInStereoConfig;
        }

        if (checkPermissions)
        {
            // Account for user deny: request permissions if needed
            var uwbPermissions = await _uwbPermissionManager.HasPermissionsAsync();
            // A null answer counts as not granted.
            if (uwbPermissions is not true)
            {
                _logger.Warn("UWB permissions are not granted at this point");
                return SweetSpotResult.GrantPermissions;
            }
        }

        return SweetSpotResult.Success;
    }

    /// <summary>
    /// Runs under the sessions lock, so two concurrent starts for the same pair share one session.
    /// A new session gets its own CancellationTokenSource whose cancellation starts
    /// RemoveSweetSpotSessionAsync without waiting, so the cancelling thread is not held on the
    /// lock.
    /// </summary>
    private async Task<ISweetSpotSession> GetOrCreateSweetSpotSessionAsync(IProduct primaryProduct, IProduct secondaryProduct, TimeSpan timeout)
    {
        using (await _sweetSpotSessionsLock.LockAsync())
        {
            var sweetSpotSession = FindSweetSpotSession(primaryProduct, secondaryProduct);
            if (sweetSpotSession is null)
            {
                sweetSpotSession = new SweetSpotSession(_uwbManager, primaryProduct, secondaryProduct, SweetSpotTimeout);
                var cts = new CancellationTokenSource();
                cts.Token.Register(() => BackgroundTask.RunNonBlocking(RemoveSweetSpotSessionAsync(sweetSpotSession)));
                _sweetSpotSessions[sweetSpotSession] = cts;
            }

            // CancelAfter restarts the countdown each time. With a 30 s linger, a session started
            // at t=0 and again at t=20 s expires at t=50 s.
            _sweetSpotSessions[sweetSpotSession].CancelAfter(timeout);
            return sweetSpotSession;
        }
    }

    /// <summary>
    /// Dispose runs only when this call actually removed the entry, so a session is disposed at
    /// most once through this path even if removal is scheduled twice.
    /// </summary>
    protected async Task RemoveSweetSpotSessionAsync(SweetSpotSession sweetSpotSession)
    {
        using (await _sweetSpotSessionsLock.LockAsync())
        {
            if (_sweetSpotSessions.Remove(sweetSpotSession))
            {
                sweetSpotSession.Dispose();
            }
        }
    }

    /// <summary>
    /// Matches on membership rather than role, so a session opened for (A, B) is also found for (B,
    /// A). The shown callers hold the sessions lock while calling it.
    /// </summary>
    protected SweetSpotSession? FindSweetSpotSession(IProduct primaryProduct, IProduct secondaryProduct)
    {
        return _sweetSpotSessions.Keys.FirstOrDefault(s => s.Products.Contains(primaryProduct) && s.Products.Contains(secondaryProduct));
    }

    /// <summary>
    /// Limits come from the primary speaker only; failing to read them stops the flow before any
    /// distance is measured.
    /// </summary>
    private async Task<(SweetSpotResult status, SweetSpot sweetSpot, SweetSpotLimits limits)> BringSoundToMeAsync(ISweetSpotSession sweetSpotSession, CancellationToken cancellationToken)
    {
        var limits = await sweetSpotSession.PrimaryProduct.Directivity.GetSweetSpotLimitsAsync(cancellationToken);
        if (limits.Equals(SweetSpotLimits.Error))
        {
            _logger.Error("Failed to get SweetSpot limits from primary speaker");
            return (status: SweetSpotResult.OperationFailed, sweetSpot: SweetSpot.Error, limits);
        }

        var (operationResult, sweetSpot) = await SetSweetSpotAsync(sweetSpotSession, limits, cancellationToken);
        if (operationResult is not SweetSpotResult.Success)
        {
            _logger.Error($"Failed to set {sweetSpot}");
            return (operationResult, sweetSpot, limits);
        }

        _logger.Info($"Successfully set {sweetSpot}");
        return (status: SweetSpotResult.Success, sweetSpot, limits);
    }

    /// <summary>
    /// Returns the first failing check, otherwise Success only when both speakers confirm the
    /// reset.
    /// </summary>
    private async Task<SweetSpotResult> ResetBringSoundToMeAsync(IProduct primaryProduct, IProduct secondaryProduct, CancellationToken cancellationToken)
    {
        var status = await CanBringSoundToMeAsync(primaryProduct, secondaryProduct, false);
        if (status is not SweetSpotResult.Success)
        {
            return status;
        }

        return await ResetSweetSpot(primaryProduct, secondaryProduct, cancellationToken) ? SweetSpotResult.Success : SweetSpotResult.OperationFailed;
    }

    /// <summary>
    /// Three stages, each able to end the call. First it waits for distances (UwbError on timeout).
    /// Then it validates them against the limits, returning whatever result the validation maps to.
    /// Finally it sends the sweet spot to every product in the session.
    /// </summary>
    private async Task<(SweetSpotResult operationResult, SweetSpot sweetSpot)> SetSweetSpotAsync(ISweetSpotSession sweetSpotSession, SweetSpotLimits limits, CancellationToken cancellationToken)
    {
        var sweetSpot = await sweetSpotSession.GetSweetSpotAsync(cancellationToken);
        if (sweetSpot == SweetSpot.Error)
        {
            _logger.Warn($"Did not get good UWB readings within {sweetSpotSession.Timeout.TotalSeconds}s");
            return (operationResult: SweetSpotResult.UwbError, sweetSpot);
        }

        var status = limits.Validate(sweetSpot).ToSweetSpotResult();
        if (status is not SweetSpotResult.Success)
        {
            _logger.Warn($"{sweetSpot}) distances excceeds {limits}");
            return (operationResult: status, sweetSpot);
        }

        Unfinished.SweetSpot.TODO("TELNEMEX-678: When Mozart supports it, we should only send the SweetSpot request to the primary product");
        // Set SweetSpot on all stereo paired products
        var isSuccessful = (await Task.WhenAll(sweetSpotSession.Products.Select(p => p.Directivity.SetSweetSpotAsync(sweetSpot, cancellationToken)))).Any(isSuccessful => !isSuccessful);
        if (isSuccessful)
        {
            _logger.Error($"Failed to set sweetspot: {sweetSpot}");
            return (operationResult: SweetSpotResult.OperationFailed, sweetSpot);
        }

        return (operationResult: SweetSpotResult.Success, sweetSpot);
    }

    /// <summary>
    /// Both resets run concurrently, and the result is true only if every speaker reports success.
    /// </summary>
    private async Task<bool> ResetSweetSpot(IProduct primaryProduct, IProduct secondaryProduct, CancellationToken cancellationToken)
    {
        Unfinished.SweetSpot.TODO("TELNEMEX-678: When Mozart supports it, we should only send the SweetSpot request to the primary product");
        // Reset SweetSpot on all stereo paired products
        var isSuccessful = await Task.WhenAll(
        [
            primaryProduct.Directivity.ResetSweetSpotAsync(cancellationToken),
            secondaryProduct.Directivity.ResetSweetSpotAsync(cancellationToken)
        ]);

        return isSuccessful.All(isSuccessful => isSuccessful);
    }

    /// <summary>
    /// The UWB manager must report support, and SupportsUwb must be exactly true on both products.
    /// A missing product type or capability value counts as unsupported.
    /// </summary>
    private bool IsUwbSupported(IProduct primaryProduct, IProduct secondaryProduct) =>
        _uwbManager.IsUwbSupported && primaryProduct.ProductType?.Capabilities.TypeCapabilities.SupportsUwb is not false and not null && secondaryProduct.ProductType?.Capabilities.TypeCapabilities.SupportsUwb is not false and not null;

    /// <summary>
    /// Holds one measurement run for a stereo pair. It connects to both speakers over UWB, collects
    /// their distance events and signals readiness once both sides have a value. Disposal unhooks
    /// the events and deletes the UWB sessions.
    /// </summary>
    protected sealed class SweetSpotSession : ISweetSpotSession, IDisposable
    {
        private readonly IUltraWideBandManager _uwbManager;
        private readonly bool _isPrimaryLeft;
        /// <summary>
        /// Completed once and never reset. After the first moment both processors have values,
        /// later GetSweetSpotAsync calls return at once with the current values.
        /// </summary>
        private readonly TaskCompletionSource _tcsSweetSpot = new();

        public SweetSpotSession(IUltraWideBandManager uwbManager, IProduct primaryProduct, IProduct secondaryProduct, TimeSpan timeout)
        {
            _uwbManager = uwbManager;
            PrimaryProduct = primaryProduct;
            SecondaryProduct = secondaryProduct;
            Timeout = timeout;

            // Each side keeps its own processor built with Enumerable.Average as its aggregate, so
            // readings are combined per speaker.
            PrimaryUwbValueProcessor = new UwbValueRingBuffer<float>(0.0f, Enumerable.Average);
            SecondaryUwbValueProcessor = new UwbValueRingBuffer<float>(0.0f, Enumerable.Average);

            // Handlers are attached before the connection is started, so no event from that
            // connection can arrive before a handler exists.
            PrimaryProduct.Uwb.DistanceChanged += PrimaryDistanceChangedHandler;
            SecondaryProduct.Uwb.DistanceChanged += SecondaryDistanceChangedHandler;

            // The channel side is read once here and decides the argument order of every SweetSpot
            // this session creates.
            _isPrimaryLeft = PrimaryProduct.ProductInfo.IsLeftChannel;

            // Connecting is started without awaiting, so the constructor returns immediately and
            // readiness is seen only through the completion source.
            BackgroundTask.RunNonBlocking(_uwbManager.ConnectToUwbProductsAsync(Products));
        }

        public IProduct PrimaryProduct { get; }
        public IProduct SecondaryProduct { get; }
        /// <summary>
        /// Yields primary then secondary, recomputed on each enumeration.
        /// </summary>
        public IEnumerable<IProduct> Products
        {
            get
            {
                yield return PrimaryProduct;
                yield return SecondaryProduct;
            }
        }

        public IUwbValueProcessor<float> PrimaryUwbValueProcessor { get; }
        public IUwbValueProcessor<float> SecondaryUwbValueProcessor { get; }
        public TimeSpan Timeout { get; }

        public void Dispose()
        {
            PrimaryProduct.Uwb.DistanceChanged -= PrimaryDistanceChangedHandler;
            SecondaryProduct.Uwb.DistanceChanged -= SecondaryDistanceChangedHandler;

            // UWB sessions are deleted in the background, so Dispose does not wait for the
            // speakers.
            BackgroundTask.RunNonBlocking(_uwbManager.DeleteActiveSessionsAsync(Products));
        }

        public async Task<SweetSpot> GetSweetSpotAsync(CancellationToken cancellationToken)
        {
            // Waits up to Timeout for both sides to report; a false result from the wait gives
            // SweetSpot.Error.
            if (await BackgroundTask.WaitWithTimeoutAsync(_tcsSweetSpot.Task, Timeout, cancellationToken))
            {
                // SweetSpot takes the left channel's distance first. With the primary on the
                // right, primary 2.1 and secondary 1.8 give SweetSpot(1.8, 2.1).
                return _isPrimaryLeft ?
                    new SweetSpot(PrimaryUwbValueProcessor.Value, SecondaryUwbValueProcessor.Value) :
                    new SweetSpot(SecondaryUwbValueProcessor.Value, PrimaryUwbValueProcessor.Value);
            }

            return SweetSpot.Error;
        }

        private void PrimaryDistanceChangedHandler(object? s, Core.Models.Product.Uwb.UwbValueChangedEventArgs<float> e) =>
            UpdateValueProcessor(PrimaryUwbValueProcessor, e.Value);

        private void SecondaryDistanceChangedHandler(object? s, Core.Models.Product.Uwb.UwbValueChangedEventArgs<float> e) =>
            UpdateValueProcessor(SecondaryUwbValueProcessor, e.Value);

        /// <summary>
        /// After each update, the completion source is set once both processors report HasValue;
        /// TrySetResult ignores later repeats.
        /// </summary>
        private void UpdateValueProcessor(IUwbValueProcessor<float> valueProcessor, float value)
        {
            valueProcessor.Update(value);
            if (PrimaryUwbValueProcessor.HasValue && SecondaryUwbValueProcessor.HasValue)
            {
                _tcsSweetSpot.TrySetResult();
            }
        }
    }
}
