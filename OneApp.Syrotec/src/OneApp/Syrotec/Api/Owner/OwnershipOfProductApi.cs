/*
 * Manages the ownership key stored on the control characteristic and reacts to ownership-related
 * indications. A key is verified by installing it temporarily and sending a battery-level read,
 * and it is kept only if the read returns OK. Unauthorized indications raise Unauthorized at most
 * once while IsCheckingForOwnership is false. Key indications feed KeyPressed, which
 * GetAuthKeyAsync awaits through a TaskCompletionSource. The three public flags are shared state
 * that callers set and that this class reads or updates.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using System;
using System.Threading;
using System.Threading.Tasks;
using static OneApp.Syrotec.Ble.Protocol.keyIndt.keyIndStatust;

namespace OneApp.Syrotec.Api.Owner;

internal class OwnershipOfProductApi : BaldwinApi
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(OwnershipOfProductApi));
    private readonly BaldwinControlCharacteristic _characteristic;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    /// <summary>
    /// This class only sets the flag to true, when Unauthorized fires. Later unauthorized
    /// indications are ignored until a caller resets it.
    /// </summary>
    public bool IsCheckingForOwnership;
    public bool IsMissingProofOfOwnership;
    public bool IsCheckingAllowed;
    /// <summary>
    /// A new source is created on each GetAuthKeyAsync call and completed by OnKeyPressed with the
    /// next key indication's key.
    /// </summary>
    private TaskCompletionSource<uint?>? _completionSource;

    public OwnershipOfProductApi(BaldwinControlCharacteristic controlCharacteristic, ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc) 
        : base(tinyMessengerHub, isBleConnectedFunc)
    {
        _characteristic = controlCharacteristic;
        _tinyMessengerHub = tinyMessengerHub;
    }

    public event EventHandler? Unauthorized;

    public event EventHandler<uint?>? KeyPressed;

    public uint? GetCurrentKey => _characteristic.Key;

    public void InitKey(uint key)
    {
        _characteristic.Key = key;
    }

    public async Task<bool> DoesProductHaveOwnershipKeyMatchingWithAccountAsync(uint key, CancellationToken token = default)
    {
        // A key of 0 is treated as no key: proof is flagged missing without contacting the
        // product.
        if (key == default)
        {
            IsMissingProofOfOwnership = true;
            return false;
        }

        var ownershipIsValid = await CheckIfKeyIsTheSameOnProductAsync(key);
        IsMissingProofOfOwnership = !ownershipIsValid;
        return ownershipIsValid;
    }

    public async Task<bool> ActivateListeningStateForPhysicalVerificationAsync(CancellationToken token = default)
    {
        var taskToExecute = _characteristic.PerformRequestResponseAsync(
                msg => msg.keyGetReq = new keyGetReqt(),
                msg => msg.keyGetRsp, token: token);

        // Success only means the product answered the keyGet request with CmdSuccess. The key
        // itself arrives later as a key indication. The false argument is the result used when no
        // response is obtained.
        return await PerformGetSafelyAsync(taskToExecute, response => response.Status == cmdStatust.CmdSuccess, false, "GetKey");
    }

    public async Task<bool> SetKeyAsync(uint key, uint? oldKey = default, CancellationToken token = default)
    {
        var request = new keySetReqt
        {
            Key = key,
        };

        var taskToExecute = () => _characteristic.PerformRequestResponseAsync(
                msg => msg.keySetReq = request,
                msg => msg.keySetRsp, token: token);

        var result = await PerformWriteSafelyAsync(taskToExecute);
        
        if (result.Status == BleApiResponseStatus.OK)
        {
            // The characteristic's key changes only after an OK response, so a failed set leaves
            // the previous key in place.
            _characteristic.Key = key;
            _logger.Info("Successfully set key on product.");
            return true;
        }

        _logger.Warn("There was an issue setting the ownershipKey for the product.");

        return false;
    }

    public async Task<uint?> GetAuthKeyAsync()
    {
        // The handler is attached and the source created before the command is sent, so a key
        // indication that follows the request completes this wait.
        KeyPressed += OnKeyPressed;
        Unfinished.Maintenance.TODO("This might never get a result as it is atm.?");
        _completionSource = new TaskCompletionSource<uint?>();

        uint? key;

        var isCommandSuccessful = await ActivateListeningStateForPhysicalVerificationAsync();
        if (isCommandSuccessful)
        {
            // Waits for the next key indication. A non-success indication yields null, which
            // leaves the installed key unchanged.
            key = await _completionSource.Task;
        }
        else
        {
            _logger.Error("Couldn't send getKey");
            key = default;
        }

        KeyPressed -= OnKeyPressed;
        if (key is not null)
        {
            InitKey(key.Value);
        }
        return key;
    }

    public async Task<ProductInfo> UpdateKeyOnProductAndLocallyAsync(uint newKey, ProductInfo productInfo)
    {
        var keySetSuccess = await SetKeyAsync(newKey);
        if (keySetSuccess)
        {
            // The same instance is returned either way, modified only when the product accepted
            // the key.
            productInfo.Key = newKey;
        }
        return productInfo;
    }

    private async Task<bool> CheckIfKeyIsTheSameOnProductAsync(uint keyToCheck, CancellationToken token = default)
    {
        // The previous key is restored if the probe fails. Otherwise keyToCheck stays installed;
        // for example, with 5 installed and 7 checked, a failed read puts 5 back.
        var oldKey = _characteristic.Key;
        _characteristic.Key = keyToCheck;

        var response = await PerformWriteSafelyAsync(() => _characteristic.PerformRequestResponseAsync(msg => msg.batteryLevelGetReq = new batteryLevelGetReqt(), msg => msg.batteryLevelGetRsp, token: token));
        if (response.Status != BleApiResponseStatus.OK)
        {
            _characteristic.Key = oldKey;
        }

        return response.Status == BleApiResponseStatus.OK;
    }

    private void OnKeyPressed(object? sender, uint? e)
    {
        _completionSource?.TrySetResult(e);
    }

    protected internal override bool CanHandleIndication(baldwinToHostMsg message)
    {
        // This API claims both unauthorized and key indications, so both reach
        // OnHandleIndicatorMessageAsync.
        return message.unauthorizedInd is not null || message.keyInd is not null;
    }

    protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = default)
    {
        // Unauthorized fires only when proof is missing, checking is allowed, no check is in
        // progress, and a subscriber exists. An unauthorized indication that fails these tests
        // falls through to the keyInd check.
        if (notificationMessage.unauthorizedInd is not null && IsMissingProofOfOwnership && IsCheckingAllowed)
        {
            if (Unauthorized is not null && !IsCheckingForOwnership)
            {
                IsCheckingForOwnership = true;
                Unauthorized(this, EventArgs.Empty);
            }
        }
        else if (notificationMessage.keyInd is not null)
        {
            // Any status other than KEY_IND_SUCCESS is reported as a null key.
            uint? key = notificationMessage.keyInd.Status != KEY_IND_SUCCESS ? default : notificationMessage.keyInd.Key;
            KeyPressed?.Invoke(this, key);
        }
        else
        {
            // Messages carrying neither handled indication return here without calling the base
            // handler.
            return Task.CompletedTask;
        }
        return base.OnHandleIndicatorMessageAsync(notificationMessage);
    }
}
