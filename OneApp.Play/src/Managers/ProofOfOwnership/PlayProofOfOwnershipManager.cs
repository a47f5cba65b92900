/*
 * Checks and establishes proof of ownership on Play earbuds by comparing the product's ownership
 * property with a code derived from the current user id. TryPerformProofOfOwnershipIfNeededAsync
 * reads the property and, if the user code is not authenticated, writes it while keeping the
 * device's IsConfigured flag, then reads it back. StartReconfigurationAsync writes the code with
 * IsConfigured false and polls on a countdown timer until the device reports the user code or the
 * timer finishes. The outcome is cached in _hasProofedOwnership, which short-circuits later calls
 * and is cleared in CleanUp. Only internal or debug builds publish notifications about the
 * outcome.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Play.Api.ProofOfOwnerShip;
using OneApp.Play.Interfaces;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Managers;
using OneApp.SharedPortableAudio.Services;
using OneApp.Strings;
using OneApp.Utilities.Time;

namespace OneApp.Play.Managers.ProofOfOwnership;

public class PlayProofOfOwnershipManager : PortableAudioProductManagerBase, IPlayProofOfOwnershipManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayProofOfOwnershipManager));

    private readonly ProductInfo _productInfo;
    private readonly ProductType _productType;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly string _userId;
    private readonly ProofOfOwnershipCodeRetriever _codeRetriever;
    private readonly CountDownTimer _countDownTimer;
    /// <summary>
    /// A new source is created for each poll. The timer callback completes it to end
    /// PollForProofOfOwnershipAsync.
    /// </summary>
    private TaskCompletionSource<bool> _pollForPOOTaskCompletionSource;
    /// <summary>
    /// Cached result. Once true, both the check and reconfiguration return early without touching
    /// the device.
    /// </summary>
    private bool _hasProofedOwnership;

    public event EventHandler FailedProofOfOwnership;
    public bool IsSupported => _productType.Capabilities.PortableAudioCapabilities.SupportsPlayProofOfOwnership;

    public int ReconfiguringTimeoutInSec => PortableAudioConnectionTimeouts.AwaitPlayPOOAuthenticationTimeOutAsSec;

    private PlayPortableAudioProduct PlayProduct => PortableProduct as PlayPortableAudioProduct;

    public PlayProofOfOwnershipManager(ProductInfo productInfo, ITinyMessengerHub tinyMessengerHub, string userId, ProductType productType)
    {
        _productInfo = productInfo;
        _productType = productType;
        _tinyMessengerHub = tinyMessengerHub;
        _userId = userId;
        _codeRetriever = new ProofOfOwnershipCodeRetriever();
        _countDownTimer = new CountDownTimer(500, ReconfiguringTimeoutInSec * 2);
        // Each elapsed interval runs PollIntervalElapsed, which is what settles the current poll.
        _countDownTimer.IntervalElapsedCallback = PollIntervalElapsed;
    }

    /// <summary>
    /// Read if the earbuds is currently authenticated with the current user's POO code
    /// </summary>
    public async Task<bool> ReadHasProofOfOwnershipAsync(CancellationToken token = default)
    {
        if (!IsSupported)
        {
            // An unsupported product counts as owned, so callers do not have to test the
            // capability first.
            return true;
        }
        var pooData = await ReadCurrentPOOAsync(token);
        var userCode = _codeRetriever.GetUserOwnershipCode(_userId);

        // A null read, from a missing property or a failed read, counts as not proven.
        var hasProof = pooData?.IsAuthenticatedWithUserCode(userCode) ?? false;
        if (!hasProof && pooData?.IsAuthenticated == true)
        {
            _logger.Info($"Device is authenticated, but with a different code");
        }
        return hasProof;
    }

    public async Task<bool> TryPerformProofOfOwnershipIfNeededAsync(CancellationToken token = default)
    {
        if (!IsSupported)
        {
            return true;
        }

        // Skips the device read entirely after an earlier success on this connection.
        if (this._hasProofedOwnership)
        {
            return true;
        }

        var currentData = await ReadCurrentPOOAsync(token);
        if (currentData != null)
        {
            var userCode = _codeRetriever.GetUserOwnershipCode(_userId);
            _hasProofedOwnership = currentData.IsAuthenticatedWithUserCode(userCode);
            if (_hasProofedOwnership)
            {
                _logger.Debug(() => $"POO is already proofed...");
            }
            else
            {
                // PerformProofOfOwnershipAsync sets _hasProofedOwnership itself, which is why the
                // field is tested again right after.
                await PerformProofOfOwnershipAsync(currentData);
                if (_hasProofedOwnership)
                {
                    DisplayPOOSuccess();
                }
                else
                {
                    DisplayPOOUnsuccess();
                    // The failure event fires only after a write-and-verify attempt. A failed
                    // initial read below only logs and returns false.
                    FailedProofOfOwnership?.Invoke(this, new EventArgs());
                }
            }
        }
        else
        {
            _logger.Debug(() => $"Unsuccessful reading of proof of ownership.");
        }

        _logger.Debug(() => $"Finished POO... POO={_hasProofedOwnership}");
        return _hasProofedOwnership;
    }

    public async Task<bool> StartReconfigurationAsync()
    {
        if (!IsSupported)
        {
            return false;
        }

        // Reconfiguration is refused once ownership is proven, so an authenticated device is not
        // rewritten with IsConfigured false.
        if (this._hasProofedOwnership)
        {
            return false;
        }

        try
        {
            // A failed code write throws inside ReconfigureAsync and is caught below as false.
            var reConfigResult = await ReconfigureAsync();
            if (!reConfigResult)
            {
                _logger.Info($"Did not reconfigure");
            }
            return reConfigResult;
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"Exception occured trying to reconfigure earbuds");
            return false;
        }
    }

    protected override Task InitAsync()
    {
        return Task.FromResult(true);
    }

    protected override void CleanUp()
    {
        // Clearing the cache makes the next load read the device again.
        this._hasProofedOwnership = false;
    }

    private async Task PerformProofOfOwnershipAsync(ProofOfOwnershipData currentData)
    {
        try
        {
            // Passes the device's current IsConfigured flag so the write keeps it. If the write
            // fails, the exception skips this assignment and _hasProofedOwnership keeps the false
            // set by the caller.
            _hasProofedOwnership = await ValidatePOOWithUserCodeAsync(currentData.IsConfigured);
            if (_hasProofedOwnership)
            {
                await Task.Delay(200);
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "An exception happened during performing proof of ownership");
        }
    }

    private async Task<bool> ValidatePOOWithUserCodeAsync(bool isConfiguredAlready)
    {
        var didWriteCode = await WriteUserCodeAsync(isConfiguredAlready);
        if (!didWriteCode)
        {
            throw new Exception("Failed writing existing code");
        }
        // Success is decided by reading the device back, not by the write result.
        var proofResult = await ReadHasProofOfOwnershipAsync();
        return proofResult;
    }

    private async Task<bool> ReconfigureAsync()
    {
        // Writing with IsConfigured false starts the reconfiguration, which the poll below then
        // waits on.
        var didWriteCode = await WriteUserCodeAsync(false);
        if (!didWriteCode)
        {
            throw new Exception("Failed writing new POO code when reconfiguring");
        }
        DisplayReconfiguringStarted();
        var didPassOOP = await PollForProofOfOwnershipAsync();
        _hasProofedOwnership = didPassOOP;
        return _hasProofedOwnership;
    }

    private async Task<bool> WriteUserCodeAsync(bool isConfigured)
    {
        _logger.Debug(() => $"Write user POO code to product...");
        // An empty user id yields false, which both callers turn into an exception.
        if (string.IsNullOrEmpty(_userId))
        {
            _logger.Warn($"Cannot create code because user id is null or empty");
            return false;
        }
        // Null when the product is not a Play product or has no ownership property, giving false.
        var property = this.PlayProduct?.ProofOfOwnershipProperty;
        if (property != null)
        {
            var code = _codeRetriever.GetUserOwnershipCode(_userId);
            // The same user-id-derived code is used here and in every comparison, so the read-back
            // matches only this user's code.
            var data = new ProofOfOwnershipData { IsConfigured = isConfigured, OwnershipCode = code };
            // The write does not raise change notifications.
            return await property.WriteAsync(
                data,
                new CancellationToken(),
                raiseValueChangedOnSuccess: false);
        }
        return false;
    }

    private async Task<ProofOfOwnershipData> ReadCurrentPOOAsync(CancellationToken token = default)
    {
        var property = this.PlayProduct?.ProofOfOwnershipProperty;
        if (property != null)
        {
            // The read produces a lazy result whose value is awaited next. An unsuccessful result
            // falls through to null.
            var r = await property.ReadValueAsync(token);
            var data = await r.ValueTask;
            if (data.IsSuccess)
            {
                return data.Value;
            }
        }

        return null;
    }

    private async Task<bool> PollForProofOfOwnershipAsync()
    {
        var success = false;
        _pollForPOOTaskCompletionSource = new TaskCompletionSource<bool>();
        try
        {
            _logger.Debug(() => $"Start polling for POO");
            _countDownTimer.Start();
            // Waits until a timer tick completes the source with true or false.
            success = await _pollForPOOTaskCompletionSource.Task;
        }
        finally
        {
            // Stopped in finally so the timer does not keep ticking if the wait ends abnormally.
            _countDownTimer.Stop();
        }
        return success;
    }

    private async void PollIntervalElapsed()
    {
        _logger.Debug(() => $"Poll remaining {_countDownTimer.RemainingTicks} (max ticks: {_countDownTimer.MaxTicks})");

        // Each tick reads the device. A match completes with true; otherwise the poll completes
        // with false only once the timer reports it has finished. TrySetResult makes a late tick
        // after completion a no-op.
        var isAuthenticated = await ReadHasProofOfOwnershipAsync();
        if (isAuthenticated)
        {
            _pollForPOOTaskCompletionSource?.TrySetResult(true);
        }
        else if (_countDownTimer.HasFinished)
        {
            _pollForPOOTaskCompletionSource?.TrySetResult(false);
        }
    }

    private void DisplayPOOUnsuccess()
    {
        // Notifications are published only in internal or debug builds.
        if (StaticBuildTypeManager.IsInternalOrDebug)
        {
            var notify = new NotificationMessage(DebugStrings.BadPOOMessage, NotificationType.Error);
            _tinyMessengerHub.Publish(notify);
        }
    }

    private void DisplayPOOSuccess()
    {
        if (StaticBuildTypeManager.IsInternalOrDebug)
        {
            var notify = new NotificationMessage(DebugStrings.GoodPOOMessage);
            _tinyMessengerHub.Publish(notify);
        }
    }

    private void DisplayReconfiguringStarted()
    {
        if (StaticBuildTypeManager.IsInternalOrDebug)
        {
            var notify = new NotificationMessage(DebugStrings.ReconfiguringPOOMessage, NotificationType.Warning);
            _tinyMessengerHub.Publish(notify);
        }
    }
}
