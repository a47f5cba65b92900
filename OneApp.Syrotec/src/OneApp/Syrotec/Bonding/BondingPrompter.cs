using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Models.Connection;
using OneApp.Core.Models;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Logging;
using OneApp.Services.Bluetooth;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Services.Bluetooth;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Time;

namespace OneApp.Syrotec.Bonding;

/// <summary>
/// Prompts for bonding for an app.
/// </summary>
internal class BondingPrompter
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("BondingPrompter");

    private readonly CoreDeviceInformation _deviceInformation;
    private readonly ResultPoller<bool> _bondingCheckerResultPoller;
    /// <summary>
    /// Every bond status seen during the current poll is kept, so a failure can be told apart
    /// afterwards: any Bonding entry means a prompt was shown and not completed.
    /// </summary>
    private readonly List<SharedPortableAudio.Models.AppBleBondStatus> _developerLatestBondStatusPollResults = new();

    private IBleProduct _bleProduct;

    public BondingPrompter(CoreDeviceInformation deviceInformation)
    {
        _deviceInformation = deviceInformation;
        // Polls once a second for at most 30 ticks, so the Android bond check gives up after about
        // 30 seconds unless CheckForBonding sets a result earlier.
        _bondingCheckerResultPoller = new(pollIntervalInMilliseconds: 1000, pollCountMax: 30, CheckForBonding);
    }

    /// <summary>
    /// Checks the bonding status of the device, by checking if the device is able to
    /// read an encrypted characteristic on the device.
    /// </summary>
    /// <remarks>Reading an encrypted characteristic requires bonding to be established and
    /// is only valid on iOS. On Android we need to check the CCC descriptor value.</remarks>
    internal async Task<bool> IsBondingValidAsync(IBleProduct bleProduct)
    {
        try
        {
            if (bleProduct == null)
            {
                _logger.Info("Product is null");
                return false;
            }

            if (bleProduct is not IInitializationBleProduct iniProduct)
            {
                _logger.Info("Not an IInitializationBleProduct bleProduct");
                return false;
            }

            // The read is capped at 10 seconds because an unbonded link can leave the encrypted
            // read hanging rather than failing.
            var readCccDescriptorResult = await iniProduct.ReadCccDescriptorForBondingAsync()
                                                          .WaitWithTimeoutAsync(TimeSpan.FromSeconds(10));

            if (readCccDescriptorResult.DidTimeOut)
            {
                _logger.Info("Did timeout, indicating we cannot read anything from the encrypted characteristic, even though we think we are bonded.");
                return false;
            }

            var readCccDescriptorBlock = readCccDescriptorResult.Data;
            if (!readCccDescriptorBlock.IsSuccess)
            {
                _logger.Info("Did not succeed in reading CCCD, indicating we cannot read anything from encrypted characteristic, even though we are bonded.");
                return false;
            }

            // On Android a successful read with no value is still treated as unbonded; on iOS
            // success alone is enough.
            if (_deviceInformation.PlatformType == PlatformType.Android && readCccDescriptorBlock.Value == null)
            {
                _logger.Info("Did not get valid data from reading CCCD, indicating we cannot read anything from encrypted characteristic, even though we are bonded.");
                return false;
            }

            _logger.Info("We seem to be bonded successfully");
            return true;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failed reading CCCD for verifying bonding");
        }

        return false;
    }

    /// <summary>
    /// This will prompt for bonding by writing and reading from a characteristic that requires encryption.
    /// For Android, on top of triggering bonding, this will also poll the bonding status duration application lifetime.
    /// Polling bonding status (something Apple does not support) is needed, because there are two cases when writing on
    /// encryption required on Android, depending on if the other end has been bonded before previously.
    /// First time will show the pairing with pin code dialog, while the second time [while the other device has saved paired information]
    /// will omit the pairing pin code dialog.
    /// </summary>
    internal async Task<ResultBlockWithError<bool, BondingPromptErrorsEnum>> KickOffBondingPromptAsync(IBleProduct bleProduct)
    {
        _bleProduct = bleProduct;
        // _bleProduct is stored before this type check, so the poller callback sees the product
        // even when the check fails.
        if (bleProduct is not IInitializationBleProduct iniProduct)
        {
            return ResultBlockWithError<bool, BondingPromptErrorsEnum>.Failed(BondingPromptErrorsEnum.General);
        }

        if (_deviceInformation.PlatformType == PlatformType.Ios)
        {
            return await KickOffPromptForIosAsync(iniProduct);
        }

        return await KickOffPromptForAndroidAsync(iniProduct);
    }

    private async Task<ResultBlockWithError<bool, BondingPromptErrorsEnum>> KickOffPromptForIosAsync(IInitializationBleProduct bleProduct)
    {
        // On iOS the encrypted read itself triggers the system pairing dialog, and there is no
        // bond state to poll, so the read result is the only signal.
        var readBlock = await bleProduct.ReadCccDescriptorForBondingAsync();
        if (readBlock.IsSuccess)
        {
            return ResultBlockWithError<bool, BondingPromptErrorsEnum>.Success(true);
        }

        if (readBlock.Exception is null)
        {
            return ResultBlockWithError<bool, BondingPromptErrorsEnum>.Failed(BondingPromptErrorsEnum.General);
        }

        // Only an error the interpreter maps to missing peer pairing information gets its own
        // code; every other failure, including a failure with no exception, is General.
        if (BleErrorInterpreter.InterpretBleError(_deviceInformation.PlatformType, readBlock.Exception) == BleErrorsEnum.MissingPeerPairingInformation)
        {
            return ResultBlockWithError<bool, BondingPromptErrorsEnum>.Failed(BondingPromptErrorsEnum.MissingPeerPairingInformation);
        }

        return ResultBlockWithError<bool, BondingPromptErrorsEnum>.Failed(BondingPromptErrorsEnum.General);
    }

    private async Task<ResultBlockWithError<bool, BondingPromptErrorsEnum>> KickOffPromptForAndroidAsync(IInitializationBleProduct bleProduct)
    {
        try
        {
            // This read only triggers pairing; its outcome is logged and ignored, because the bond
            // state is decided by polling afterwards.
            var readBlock = await bleProduct.ReadCccDescriptorForBondingAsync()
                                            .WaitWithTimeoutAsync(TimeSpan.FromSeconds(10));
            if (!readBlock.IsSuccess)
            {
                _logger.Warn("Timed out waiting for a response for CCC descriptor");
            }
            else
            {
                _logger.Info($"Successfully reading the descriptor; result={readBlock.Data}");
            }

            // Polling is needed because a device that already holds pairing information bonds
            // without showing the PIN dialog, so no user action marks completion.
            if (await PollForConnectedDeviceGetsBondedAsync())
            {
                return ResultBlockWithError<bool, BondingPromptErrorsEnum>.Success(true);
            }

            // If Bonding was ever seen, the dialog appeared and the user did not finish it;
            // otherwise bonding never started, which points to the peer lacking pairing
            // information.
            return ResultBlockWithError<bool, BondingPromptErrorsEnum>
                .Failed(_developerLatestBondStatusPollResults.Any(x => x == SharedPortableAudio.Models.AppBleBondStatus.Bonding)
                    ? BondingPromptErrorsEnum.UserCancelledPrompt
                    : BondingPromptErrorsEnum.MissingPeerPairingInformation);
        }
        catch (Exception exception)
        {
            _logger.Info(exception, "Failed reading CCC descriptor for Android");
            return ResultBlockWithError<bool, BondingPromptErrorsEnum>.Failed(BondingPromptErrorsEnum.General);
        }
    }

    private async Task<bool> PollForConnectedDeviceGetsBondedAsync()
    {
        if (_deviceInformation.PlatformType == PlatformType.Ios)
        {
            _logger.Info("IOS does not support bonded state - hence we cannot poll");
            return true;
        }

        try
        {
            _logger.Info("Start polling for bond state.");
            // Cleared before each poll so the cancel-versus-missing decision only reflects this
            // attempt.
            _developerLatestBondStatusPollResults.Clear();
            var bondState = await _bondingCheckerResultPoller.StartPollForResultAsync();
            _logger.Info($"Polling finished; isBonded={bondState}");
            return bondState;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Exception occured while polling for bonding");
        }

        return false;
    }

    private void CheckForBonding()
    {
        // Ends the poll at once with false when no product has been set, instead of ticking for
        // the full 30 seconds.
        if (_bleProduct is not IBleProduct bleProduct)
        {
            _logger.Warn("Product is not IBleProduct; type=" + _bleProduct?.GetType().Name);
            _bondingCheckerResultPoller.SetResult(false);
            return;
        }

        var currentState = BondingChecker.GetDeviceBondStatus(bleProduct);
        _developerLatestBondStatusPollResults.Add(currentState);
        // Statuses other than NoneButBondable and Bonded leave the poll running until a later tick
        // or the tick limit.
        switch (currentState)
        {
            case SharedPortableAudio.Models.AppBleBondStatus.NoneButBondable:
            {
                // The first three ticks are allowed to stay in None, since the transition to
                // Bonding can take a moment after the write.
                if (_bondingCheckerResultPoller.CurrentTick > 3)
                {
                    _logger.Info("BondStatus is 'None' but was expecting 'Bonding'");

                    // Since the bonding status is not able to transition into 'Bonding', it will likely stand still
                    // for the remaining ticks. Hence short-circuit polling and return false.
                    _bondingCheckerResultPoller.SetResult(false);
                }

                break;
            }
            case SharedPortableAudio.Models.AppBleBondStatus.Bonded:
            {
                _bondingCheckerResultPoller.SetResult(true);
                break;
            }
        }
    }
}
