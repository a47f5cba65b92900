/*
 * Drives one BLE product through connect, initialization, optional bonding, manager supply and
 * initial reads, and publishes whether it ended up ready. ConnectedBleProduct and two in-progress
 * flags are the shared state. The product is set only after a successful connect. It is cleared by
 * CleanUp on a finished disconnect or on a lost connection. Every exit of the connect and
 * disconnect flows runs UpdateSubjectFromConnectionFlow or UpdateSubjectFromDisconnectionFlow.
 * Each of these recomputes readiness and clears its flag. PortableConnectionHelper computes
 * readiness, and PortableConnectionInfo combines device state, initialization, bond status and
 * initial reads into one answer.
 */
using OneApp.Syrotec;
using OneApp.Syrotec.Bonding;
using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Managers.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.ErrorCodes;
using OneApp.Core.Models.ErrorCodes.Product;
using OneApp.Logging;
using OneApp.Services.Bluetooth;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Models;
using OneApp.SharedPortableAudio.Services.Bluetooth;
using OneApp.Utilities.Extensions;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.Exceptions;
using System;
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Managers.Connection;

/// <summary>
/// This class is responible for connecting to a portable product
/// - independently of the product type - thereby not suitable for device info
/// - which comprises:
///     - connecting
///     - discovering services and characteristics
///     - discovering additional services and characteristics
///     - supplying those to the managers
///     - performing initial resads
/// </summary>
public class PortableConnection
{
    #region VARIABLES

    private readonly CoreDeviceInformation _deviceInformation;
    private readonly IBluetoothLE _ble;
    private readonly Action _supplyManagersWithBleProductCallback;
    private readonly BondingPrompter _bondingPrompter;
    private readonly ExtendedLogger _extendedLogger;

    #endregion VARIABLES


    #region CONSTRUCTOR


    public PortableConnection(

        CoreDeviceInformation deviceInformation,
        IBluetoothLE ble,
        Action supplyManagersWithBleProductCallback,
        string ownerName = ""
    )


    {
        // With the default empty owner the logger name becomes "PortableConnection[owner=]".
        _extendedLogger = new ExtendedLogger("PortableConnection[owner=" + ownerName + "]");

        _deviceInformation = deviceInformation;
        _ble = ble;
        _supplyManagersWithBleProductCallback = supplyManagersWithBleProductCallback;
        _bondingPrompter = new BondingPrompter(deviceInformation);
        Unfinished.DE16.REFACTOR("Use IInitializeBlsolleDex with the two func<task> instead of parsing it as a parameter");

        // Starts at false; UpdateSubject pushes a value only when readiness actually changes, so
        // subscribers see transitions rather than repeats.
        IsConnectedAndReadySubject = new BehaviorSubject<bool>(false);
    }


    #endregion CONSTRUCTOR


    #region PROPERTIES

    public BehaviorSubject<bool> IsConnectedAndReadySubject { get; }
    /// <summary>
    /// Set only in ConnectToDeviceAsync after the device reports Connected; set back to null only
    /// by CleanUp.
    /// </summary>
    public IBleProduct ConnectedBleProduct { get; private set; }

    #endregion PROPERTIES

    #region PROPERTIES

    /// <summary>
    /// Recomputed on every read from ConnectedBleProduct, so it is false whenever no product is
    /// held.
    /// </summary>
    public bool IsConnectedAndReady => PortableConnectionHelper.IsConnectedAndBondedAndSetup(ConnectedBleProduct).IsConnectedAndReady;

    public AppBleBondStatus BondStatus => PortableConnectionHelper.GetBondStatus(ConnectedBleProduct);

    /// <summary>
    /// Written only when DidPerformActualConnectionProcesses is true for a result; other results
    /// leave the previous value in place.
    /// </summary>
    public ConnectionResultsEnum LatestConnectionResult { get; private set; }

    public bool IsInProgressOfConnecting { get; private set; } = false;
    public bool IsInProgressOfDisconnecting { get; private set; } = false;

    #endregion PROPERTIES

    #region OVERRIDE

    /// <summary>
    /// Disposes and drops the product even if a connection attempt is still running. It leaves
    /// IsInProgressOfConnecting for that attempt to clear, and clears only the disconnecting flag.
    /// </summary>
    public void HandleLostConnection()
    {
        _extendedLogger.Info(
            $"Handling lost connection; name={ConnectedBleProduct?.BLEName}, serial={ConnectedBleProduct?.Serial}");

        if (IsInProgressOfConnecting)
        {
            _extendedLogger.Info("Disconnected while performing a connection");
        }

        CleanUp();

        UpdateSubjectFromDisconnectionFlow();
    }

    /// <summary>
    /// Returns the readiness subject straight away. Callers learn the outcome from its next value
    /// rather than from this call.
    /// </summary>
    public IObservable<bool> Disconnect(in CancellationToken token = default, bool force = false)
    {
        _extendedLogger.Info("Disconnect requested");

        if (ConnectedBleProduct == null)
        {
            _extendedLogger.Info("No case to disconnect");
            return IsConnectedAndReadySubject;
        }

        // Starts the disconnection without awaiting it.
        PerformDisconnectionAsync(token).ToObservable().Select(_ => true);

        return IsConnectedAndReadySubject;
    }

    #endregion OVERRIDE

    #region INTERFACE

    public async Task<DisconnectResultsEnum> PerformDisconnectionAsync(CancellationToken token = default)
    {
        _extendedLogger.Info("Disconnection stated!");

        DisconnectResultsEnum result = await PerformDisconnectionProcessesAsync(token);

        _extendedLogger.Info($"Disconnection ended! Result={result}");

        return result;
    }

    /// <summary>
    /// After the processes return, the result is recorded if it counts as an actual attempt. A
    /// failed result also disconnects a device that is still connected.
    /// </summary>
    public async Task<ConnectionResultsEnum> PerformConnectionAsync(IBleProduct bleProduct, bool isBondingRequired = false, CancellationToken token = default)
    {
        _extendedLogger.Info("Connection started!");

        ConnectionResultsEnum result = await PerformConnectionProcessesAsync(bleProduct, isBondingRequired, token);

        _extendedLogger.Info($"Connection ended! Result={result} (currentProgress={_extendedLogger.StateInfo})");

        if (result.DidPerformActualConnectionProcesses())
        {
            LatestConnectionResult = result;
        }

        if (result.DidFail())
        {
            await CleanUpAfterFailAsync();
        }

        return result;
    }

    #endregion INTERFACE

    /// <summary>
    /// Only disconnects a device that is still Connected. ConnectedBleProduct itself is kept, and
    /// the logged reason is LatestConnectionResult, which may belong to an earlier attempt if this
    /// one was not recorded.
    /// </summary>
    private async Task CleanUpAfterFailAsync()
    {
        _extendedLogger.Info($"Cleaning up after failed connection attempt; reason={LatestConnectionResult}, currentDeviceState={ConnectedBleProduct?.DeviceState}");

        if (ConnectedBleProduct?.DeviceState == DeviceConnectionState.Connected)
        {
            await ConnectedBleProduct.DisconnectAsync();
        }
    }

    #region PROCESSES

    /// <summary>
    /// The order of checks matters. A running connect is only logged. A running disconnect returns
    /// at once without touching the subject. A missing product clears the disconnecting flag
    /// through the subject update. An already disconnected product returns without CleanUp, so
    /// ConnectedBleProduct stays set.
    /// </summary>
    private async Task<DisconnectResultsEnum> PerformDisconnectionProcessesAsync(CancellationToken token)
    {
        if (IsInProgressOfConnecting)
        {
            _extendedLogger.Info("We are trying to disconnect, while trying to connect.");
        }

        if (IsInProgressOfDisconnecting)
        {
            _extendedLogger.Info("Already disconnecting");

            return DisconnectResultsEnum.AlreadyDonnnecting;
        }

        if (ConnectedBleProduct == null)
        {
            _extendedLogger.Info("No ble product to disconnect");
            UpdateSubjectFromDisconnectionFlow();

            return DisconnectResultsEnum.MissingCoreBleProduct;
        }

        if (ConnectedBleProduct.DeviceState == DeviceConnectionState.Disconnected)
        {
            _extendedLogger.Info("Ble product is already disconnected");

            return DisconnectResultsEnum.AlreadyDisconnected;
        }

        try
        {
            // From here on every exit goes through UpdateSubjectFromDisconnectionFlow, which
            // clears this flag again.
            IsInProgressOfDisconnecting = true;

            await ConnectedBleProduct.DisconnectAsync(token);

            // The product is re-read after the await, since CleanUp may have run meanwhile. If it
            // is null the flow falls through to the normal clean-up.
            if (ConnectedBleProduct != null && ConnectedBleProduct.DeviceState != DeviceConnectionState.Disconnected)
            {
                _extendedLogger.Warn($"Product is not actually disconnected; deviceState={ConnectedBleProduct.DeviceState}");

                UpdateSubjectFromDisconnectionFlow();

                return DisconnectResultsEnum.ActualDisconnectionOfProductNotPerformed;
            }

            // CLEAN UP
            _extendedLogger.Info("Disconnecting product finished");

            // CleanUp disposes the product before dropping the reference.
            CleanUp();

            UpdateSubjectFromDisconnectionFlow();

            return DisconnectResultsEnum.DisconnectionHandled;
        }
        catch (Exception e)
        {
            // The product is kept after a failed disconnect, so a later call can try again.
            _extendedLogger.Error(e, "Disconnected product failed");

            UpdateSubjectFromDisconnectionFlow();

            return DisconnectResultsEnum.DisconnectionFailed;
        }
    }

    /// <summary>
    /// Steps run in a fixed order: connect, initialize, bond if required, supply the managers, then
    /// initial reads. Each later step relies on ConnectedBleProduct, which only the connect step
    /// sets. Every early return first calls UpdateSubjectFromConnectionFlow to publish readiness
    /// and clear IsInProgressOfConnecting.
    /// </summary>
    private async Task<ConnectionResultsEnum> PerformConnectionProcessesAsync(IBleProduct bleProduct, bool isBondingRequired, CancellationToken token)
    {
        // GENERAL CHECK RESPECTIVELY CONNECTION STATUS
        if (bleProduct.DeviceState == DeviceConnectionState.Limited)
        {
            _extendedLogger.Warn($"Connectivity is limited, and there we might see issues connecting");
        }


        // Readiness is checked before the in-progress guard. A fully ready product returns
        // AlreadyConnected even while another attempt is marked as running.
        if (IsConnectedAndReady)
        {
            _extendedLogger.Debug($"Already connected and ready; {bleProduct.DeviceState}");

            return ConnectionResultsEnum.AlreadyConnected;
        }

        if (IsInProgressOfDisconnecting)
        {
            _extendedLogger.Info("We are trying to connect, while trying to disconnect.");
        }

        if (IsInProgressOfConnecting)
        {
            _extendedLogger.Info("Is in a connection progress - we do not make another");

            return ConnectionResultsEnum.AlreadyInProcess;
        }

        // Set only after all early returns, so those returns never need to clear it.
        IsInProgressOfConnecting = true;

        try
        {
            // CONNECT
            _extendedLogger.ResetState();
            // Failures return the specific ConnectionResultsEnum chosen in ConnectToDeviceAsync,
            // such as a timeout or Bluetooth being off.
            var result = await ConnectToDeviceAsync(bleProduct, token);
            if (!result.IsSuccess)
            {
                UpdateSubjectFromConnectionFlow();

                return result.Error;
            }

            // EXTENSIONS - AUDIO FOR INSTANCE MISSING
            var initiationResult = await InitializeBleProductAsync();
            if (!initiationResult.IsSuccess)
            {
                UpdateSubjectFromConnectionFlow();

                // The exception is only kept for MissingControlServiceException; every other
                // initialization failure becomes SyrotecCouldNotBeSetUp.
                if (initiationResult.Exception is MissingControlServiceException)
                    return ConnectionResultsEnum.SyrotecMissingControlService;
                else
                    return ConnectionResultsEnum.SyrotecCouldNotBeSetUp;
            }

            // BONDING
            if (isBondingRequired)
            {
                // Skipped entirely when isBondingRequired is false. Readiness still requires a
                // BondedOsBond or NotRequired bond status.
                var bondingResult = await KickOffBondingAsync();
                if (!bondingResult.IsSuccess)
                {
                    UpdateSubjectFromConnectionFlow();

                    return bondingResult.Error;
                }
            }

            // SUPPLY MANAGERS
            _supplyManagersWithBleProductCallback();


            // PERFORM INITIAL READS
            bool hasReadsBeenPerformed = await PerformInitialReadsAsync();
            // The managers have already been supplied at this point, so a failed read returns with
            // the managers holding the product.
            if (!hasReadsBeenPerformed)
            {
                UpdateSubjectFromConnectionFlow();

                return ConnectionResultsEnum.CouldNotReadInitialCharacteristics;
            }


            // RESULT: SUCCESS
            _extendedLogger.UpdateState("Connection success!");

            UpdateSubjectFromConnectionFlow();

            return ConnectionResultsEnum.Success;
        }
        catch
        {
            // A step that throws (initial reads, bonding, the managers callback) must still
            // clear the flag, or every later attempt returns AlreadyInProcess.
            UpdateSubjectFromConnectionFlow();

            // Because the exception propagates, PerformConnectionAsync neither records
            // LatestConnectionResult nor runs CleanUpAfterFailAsync for it.
            throw;
        }
    }




    /// <summary>
    /// Connects with a one-minute limit linked to the caller's token, so whichever fires first
    /// cancels the attempt. A connect call that returns is still checked against DeviceState before
    /// the product is stored.
    /// </summary>
    private async Task<ResultBlockWithError<bool, ConnectionResultsEnum>> ConnectToDeviceAsync(IBleProduct bleProduct, CancellationToken token = default)
    {
        _extendedLogger.UpdateState("Connecting to device");

        /* remember that some android devices might finish connecting before updating
           device status - so status is not a good indicaton of a bad connection 
           attempt and vice versa.
           https://github.com/dotnet-bluetooth-le/dotnet-bluetooth-le/wiki/Connect
        */

        TimeSpan connectionTimeout = TimeSpan.FromMinutes(1);
        using var timeoutCts = new CancellationTokenSource(connectionTimeout);

        try
        {
            var combinedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(token, timeoutCts.Token);

            // IF ALREADY CONNECTED
            if (bleProduct.Device?.State == DeviceState.Connected)
            {
                // The connect call below is still made for a device that is already connected.
                _extendedLogger.Info("The device is already connected - consider if we are doing something wrong.");
            }

            // In Plugin.BLE the two flags are autoConnect off and forceBleTransport on.
            await _ble.Adapter.ConnectToDeviceAsync(bleProduct.Device, new ConnectParameters(false, true), combinedTokenSource.Token);

            _extendedLogger.Info($"Connect to device ended; {bleProduct.Device?.GetProductInfoForLogging()}");

            if (bleProduct.DeviceState != DeviceConnectionState.Connected)
            {
                return ResultBlockWithError<bool, ConnectionResultsEnum>.Failed(ConnectionResultsEnum.CouldNotConnectDevice);
            }

            // CONNECT SUCCESS - WIHH OR WITHOUT TIMEOUT


            this.ConnectedBleProduct = bleProduct;

            return ResultBlockWithError<bool, ConnectionResultsEnum>.Success(true);
        }
        catch (Exception e)
        {
            _extendedLogger.Error(e, "Exception occured while connecting to the device");

            // Mapping order matters. "Could not connect" on a bonded device gives UnknownError
            // first, then Bluetooth off gives BluetoothIsTurnedOff, and only then is the timeout
            // checked. Example: the caller cancels after 10 seconds and the interpreter returns
            // neither case. The timeout token is not yet cancelled, so the result is
            // CouldNotConnectDevice. The same failure after 60 seconds with the timer fired gives
            // TimeOutConnectingDevice.
            BleErrorsEnum bleError = BleErrorInterpreter.InterpretBleError(_deviceInformation.PlatformType, e);

            if (bleError == BleErrorsEnum.CouldNotConnectToDevice && bleProduct.Device?.BondState == DeviceBondState.Bonded)
            {// REFER TO BT113
                return ResultBlockWithError<bool, ConnectionResultsEnum>.Failed(ConnectionResultsEnum.UnknownError);
            }
            else if (bleError == BleErrorsEnum.BluetoothNotAvailable)
            {
                return ResultBlockWithError<bool, ConnectionResultsEnum>.Failed(ConnectionResultsEnum.BluetoothIsTurnedOff);
            }
            else if (timeoutCts.Token.IsCancellationRequested)
            {
                return ResultBlockWithError<bool, ConnectionResultsEnum>.Failed(ConnectionResultsEnum.TimeOutConnectingDevice);
            }

            return ResultBlockWithError<bool, ConnectionResultsEnum>.Failed(ConnectionResultsEnum.CouldNotConnectDevice);
        }
        finally
        {
            // Runs on every exit, including success, so a timeout that fired after a late return
            // is still logged.
            if (timeoutCts.Token.IsCancellationRequested)
            {
                _extendedLogger.Info("Cancelled connection due to timeout");
            }
        }
    }

    /// <summary>
    /// Only products that implement IInitializationBleProduct can be initialized; a missing product
    /// or any other type fails without an exception attached.
    /// </summary>
    private async Task<ResultBlockWithException<bool>> InitializeBleProductAsync()
    {
        _extendedLogger.UpdateState("Initializing ble product");

        try
        {
            if (ConnectedBleProduct == null)
            {
                _extendedLogger.Info("Product is null for initialize ble product");
                return ResultBlockWithException<bool>.Failed();
            }

            var bleProduct = ConnectedBleProduct as IInitializationBleProduct;
            if (bleProduct == null)
            {
                _extendedLogger.Info("Not a IInitializationBleProduct bleProduct for initialize ble product");
                return ResultBlockWithException<bool>.Failed();
            }

            _extendedLogger.Info("Perform initial product setup task");

            await bleProduct.PerformInitiationAsync();

            _extendedLogger.Info("Finished initial product setup task");

            return ResultBlockWithException<bool>.Success(true);
        }
        catch (MissingControlServiceException e)
        {
            // Marked as not needing disconnection; the caller maps this exception to
            // SyrotecMissingControlService.
            return ResultBlockWithException<bool>.Failed(e, defaultValue: false);
        }
        catch (Exception e)
        {
            // Any other exception is logged here and turned into a plain failure by the return
            // below.
            _extendedLogger.Error(e, "Exception occured while performing standard setup");
        }

        return ResultBlockWithException<bool>.Failed();
    }


    private async Task<ResultBlockWithError<bool, ConnectionResultsEnum>> KickOffBondingAsync()
    {
        _extendedLogger.UpdateState("Kick off bonding");


        // Prompts bonding on the product stored by ConnectToDeviceAsync.
        var result = await _bondingPrompter.KickOffBondingPromptAsync(ConnectedBleProduct);

        _extendedLogger.Info("Kick off bonding ended");

        if (!result.IsSuccess)
        {
            // A prompt with missing peer pairing information is reported as BluetoothIsTurnedOff.
            // Any error not listed becomes BondingFailed.
            ConnectionResultsEnum error = result.Error switch
            {
                BondingPromptErrorsEnum.MissingPeerPairingInformation => ConnectionResultsEnum.BluetoothIsTurnedOff,
                BondingPromptErrorsEnum.BondingNeverStartedError => ConnectionResultsEnum.BondingCouldNotStarted,
                BondingPromptErrorsEnum.BondingNeverFinishedError => ConnectionResultsEnum.BondingNeverFinished,
                _ => ConnectionResultsEnum.BondingFailed,
            };

            return ResultBlockWithError<bool, ConnectionResultsEnum>.Failed(error);
        }

        // IS BONDING STILL VALID
        _extendedLogger.UpdateState("Validating bonding");
        // A bond that was prompted successfully is still checked, and an invalid one fails with
        // BondingIsCurrentlyInvalid.
        var isBondingValid = await _bondingPrompter.IsBondingValidAsync(ConnectedBleProduct);

        _extendedLogger.Info("Validate bonding ended");

        if (!isBondingValid)
        {
            return ResultBlockWithError<bool, ConnectionResultsEnum>.Failed(ConnectionResultsEnum.BondingIsCurrentlyInvalid);
        }

        return ResultBlockWithError<bool, ConnectionResultsEnum>.Success(true);
    }




    /// <summary>
    /// Success is judged by the product's HasInitialReadsBeenPerformedSuccessfully flag after the
    /// reads, not by the await finishing. An exception from the reads reaches the catch in
    /// PerformConnectionProcessesAsync.
    /// </summary>
    private async Task<bool> PerformInitialReadsAsync()
    {
        _extendedLogger.UpdateState("Initial reads");

        if (ConnectedBleProduct == null)
        {
            _extendedLogger.Info("Product is null for initials reads");
            return false;
        }

        // Read once into a local so the cast and the later calls use the same product, even if the
        // property changes during the await.
        var connectedProduct = ConnectedBleProduct;
        IInitializationBleProduct bleProduct = connectedProduct as IInitializationBleProduct;
        if (bleProduct == null)
        {
            _extendedLogger.Info("Not a IInitializationBleProduct bleProduct for initial reads");
            return false;
        }

        _extendedLogger.Info("Perform initial reads");

        // perform initial reads
        await bleProduct.PerformInitialCharacteristicReadsAsync();

        _extendedLogger.Info("Perform initial reads ended");

        return bleProduct.HasInitialReadsBeenPerformedSuccessfully;
    }

    #endregion PROCESSES

    #region HELPER METHODS

    private void CleanUp()
    {
        _extendedLogger.Info("Clean up");

        // DISPOSE
        (ConnectedBleProduct as IDisposable)?.Dispose();

        // NULL
        ConnectedBleProduct = null;
    }

    private void UpdateSubjectFromConnectionFlow()
    {
        // The subject is published before the flag is cleared, so subscribers reacting to the new
        // value still see IsInProgressOfConnecting as true.
        UpdateSubject();
        IsInProgressOfConnecting = false;
    }

    private void UpdateSubjectFromDisconnectionFlow()
    {
        UpdateSubject();
        IsInProgressOfDisconnecting = false;
    }

    private void UpdateSubject()
    {
        // Uses the same helper as IsConnectedAndReady, so the pushed value always agrees with that
        // property at this moment.
        var info = PortableConnectionHelper.IsConnectedAndBondedAndSetup(ConnectedBleProduct);

        if (IsConnectedAndReadySubject.Value != info.IsConnectedAndReady)
        {
            IsConnectedAndReadySubject.OnNext(info.IsConnectedAndReady);
        }
    }

    #endregion HELPER METHODS
}


/// <summary>
/// Single source for readiness and bond status of a product. A null product yields all-false with
/// Unknown bond status, so callers need no null checks.
/// </summary>
public static class PortableConnectionHelper
{
    /// <summary>
    /// This is the only place that should maintain the logic responsible for the following output.
    /// </summary>
    public static PortableConnectionInfo IsConnectedAndBondedAndSetup(IBleProduct bleProduct)
    {
        if (bleProduct == null)
        {
            return new PortableConnectionInfo(
                                   isDeviceConnected: false,
                                   isInitialized: false,
                                   bondStatus: AppBleBondStatus.Unknown,
                                   hasPerformedInitialReads: false
                               );
        }

        var isDeviceConnected = bleProduct.DeviceState == DeviceConnectionState.Connected;
        var isInitialized = IsInitialized(bleProduct);
        // Bond status is taken for every product, so readiness currently always depends on it.
        Unfinished.DE16.FUTURE("No all product might required valid BondStatus - so have a check here, to determine if Bonding is required.");
        var bondStatus = GetBondStatus(bleProduct);
        var hasPerformedInitialReads = HasPerformedInitialReads(bleProduct);

        return new PortableConnectionInfo(
            isDeviceConnected: isDeviceConnected,
            isInitialized: isInitialized,
            bondStatus,
            hasPerformedInitialReads
            );
    }

    public static AppBleBondStatus GetBondStatus(IBleProduct bleProduct)
    {

        if (bleProduct == null)
        {
            // UNKNOWN IS IGNORED
            return AppBleBondStatus.Unknown;
        }

        // BondingChecker works on the underlying device, not on the product wrapper.
        return BondingChecker.GetDeviceBondStatus(bleProduct.Device);
    }


    /// <summary>
    /// Products that do not implement IInitializationBleProduct count as neither initialized nor
    /// read.
    /// </summary>
    static bool IsInitialized(IBleProduct bleProduct) => (bleProduct as IInitializationBleProduct)?.HasBeenInitiated ?? false;
    static bool HasPerformedInitialReads(IBleProduct bleProduct) => (bleProduct as IInitializationBleProduct)?.HasInitialReadsBeenPerformedSuccessfully ?? false;
}

/// <summary>
/// Immutable snapshot of the four readiness inputs.
/// </summary>
public class PortableConnectionInfo
{
    public PortableConnectionInfo(bool isDeviceConnected, bool isInitialized, AppBleBondStatus bondStatus, bool hasPerformedInitialReads)
    {
        IsDeviceConnected = isDeviceConnected;
        IsInitialized = isInitialized;
        BondStatus = bondStatus;
        HasPerformedInitialReads = hasPerformedInitialReads;
    }

    bool IsBondStatusValidForPlatform
    {
        get
        {
            // Only BondedOsBond and NotRequired pass. Unknown, which a null product always gets,
            // makes IsConnectedAndReady false.
            return BondStatus == AppBleBondStatus.BondedOsBond || BondStatus == AppBleBondStatus.NotRequired;
        }
    }

    /// <summary>
    /// All four must hold. Example: connected, initialized and bonded but with initial reads not
    /// done gives false.
    /// </summary>
    public bool IsConnectedAndReady => IsDeviceConnected && IsInitialized && IsBondStatusValidForPlatform && HasPerformedInitialReads;
    public bool IsDeviceConnected { get; }
    public bool IsInitialized { get; }
    public AppBleBondStatus BondStatus { get; }
    public bool HasPerformedInitialReads { get; }
}
