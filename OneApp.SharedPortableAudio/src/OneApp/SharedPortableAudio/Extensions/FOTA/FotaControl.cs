/*
 * Drives a firmware update of a product over BLE. InitializeAsync must run first: it connects,
 * negotiates the MTU and subscribes to the data characteristic. UpdateAsync sends a reset frame
 * directly, then downloads and parses the firmware file. It queues a length header and 160-byte
 * slices of the application image on HdlcControl. Queued packages reach the device through
 * HdlcControl's PackageToSend event, where they are COBS-framed and written in MTU-sized chunks.
 * Device notifications are unframed and handed back to HdlcControl, and its events become
 * FotaStatus reports on StatusChanged.
 */
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Exceptions;
using OneApp.Logging;
using OneApp.SharedPlatforms.Ble;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio.Models;
using OneApp.Utilities.Exceptions;
using OneApp.Utilities.Threading;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.SharedPortableAudio.Extensions.FOTA
{
    public class FotaControl : IFotaControl
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(FotaControl));
        private readonly IBleDiscoveryManager _bleDiscoveryManager;
        private IFotaBleProduct _fotaProduct;
        private ICharacteristic _dataCharacteristic;
        private HdlcControl _hdlc = new HdlcControl();
        private CobsFraming _cobs = new CobsFraming();
        /// <summary>
        /// Shared by every TransmitAsync call. Once a write fails, the token is cancelled, and
        /// later writes fail at once until UpdateAsync replaces it.
        /// </summary>
        private CancellationTokenSource _cancellationToken = new CancellationTokenSource();
        /// <summary>
        /// Largest chunk per BLE write. It stays 60 until InitializeAsync sets it from the
        /// negotiated MTU.
        /// </summary>
        private int _maxSendSize = 60;

        public FotaControl(IFotaBleProduct fotaProduct, IBleDiscoveryManager bleDiscoveryManager)
        {
            _bleDiscoveryManager = bleDiscoveryManager;

            // With the null-conditional calls, a null Name or FriendlyName does not compare equal
            // to false. The constructor therefore throws only when both names are present and
            // neither contains the FOTA marker.
            if (fotaProduct.Device.Name?.Contains(BleCommonConstants.FotaMode) == false
                && fotaProduct.FriendlyName?.Contains(BleCommonConstants.FotaMode) == false)
            {

                _logger.Error("Product should have FOTA in it's name");
                throw new OneApp.Utilities.Exceptions.FotaException();
            }

            _fotaProduct = fotaProduct;
            // The handlers are attached once here and detached in DisposeAsync. These events are
            // the only path by which queued packages are transmitted and progress is reported.
            _hdlc.Completed += OnCompleted;
            _hdlc.PackageSent += OnPackageSent;
            _hdlc.PackageToSend += OnPackageToSend;
            _hdlc.SomethingWentWrong += OnSomethingWentWrong;

            _logger.Info("created fota object");
        }

        public event EventHandler<FotaStatus> StatusChanged;

        public async Task<bool> InitializeAsync()
        {
            // One 25-second budget covers the connect, the MTU request and the characteristic
            // lookup together, not each step separately.
            var cancellationTokenSourceForInitialize = new CancellationTokenSource(PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);

            if (_fotaProduct.DeviceState != DeviceConnectionState.Connected)
            {
                _logger.Warn("case in fota mode is Not Connected or is Limited");

                await _fotaProduct.ConnectAsync((d) =>
                {
                    return true;
                }, cancellationTokenSourceForInitialize.Token);
            }

            if (_fotaProduct.DeviceState == DeviceConnectionState.Connected)
            {
                int mtu = await _fotaProduct.Device.RequestMtuAsync(244, default(CancellationToken)).WaitWithTimeoutAsync(cancellationTokenSourceForInitialize.Token);

                // A BLE write carries the MTU minus the 3-byte ATT header, e.g. 244 gives 241
                // bytes per chunk.
                _maxSendSize = mtu - 3;

                _dataCharacteristic = await _fotaProduct.GetDataCharacteristicAsync().WaitWithTimeoutAsync(cancellationTokenSourceForInitialize.Token);

                if (_dataCharacteristic != null)
                {
                    // Without notifications no replies reach ValueUpdated. The method can still
                    // return true if the characteristic is writable.
                    if (_dataCharacteristic.CanUpdate)
                    {
                        _dataCharacteristic.ValueUpdated += ValueUpdated;
                        await _dataCharacteristic.StartUpdatesAsync(default(CancellationToken));
                        _logger.Info("inited fota object");
                    }

                    if (!_dataCharacteristic.CanWrite)
                    {
                        _logger.Error("Can't write to case characteristic in FOTA mode");
                        return false;
                    }

                    return true;
                }
                else
                {
                    _logger.Error("Can't find FOTA data characteristic");
                }
            }

            _logger.Error("Error initializing FOTA product");
            return false;
        }

        public async Task UpdateAsync(string softwareUri)
        {
            byte[] sentBuffer;

            try
            {
                // UpdateAsync must follow a successful InitializeAsync. This exception is not a
                // FotaException, so it leaves the method as a SetupTaskException.
                if (_dataCharacteristic == null)
                {
                    throw new Exception("Data characteristic is not found");
                }

                // A failed write in an earlier run leaves the token cancelled; replacing it lets
                // this run transmit.
                if (_cancellationToken.IsCancellationRequested)
                {
                    _cancellationToken = new CancellationTokenSource();
                }

                _logger.Info("Telling FOTA product to expect update");
                // The reset frame is written as one piece, without the _maxSendSize splitting that
                // OnPackageToSend applies.
                byte[] pkt = _hdlc.CreateResetFrame();
                byte[] preppedPkt = _cobs.PrepareData(pkt);
                await TransmitAsync(preppedPkt);

                _logger.Info("Downloading FOTA data from URL");
                System.Net.Http.HttpClient httpDown = new System.Net.Http.HttpClient();
                byte[] fileData = await httpDown.GetByteArrayAsync(softwareUri);

                _logger.Info("Converting bytes to FOTA file object");
                FotaFile fotaFile = new FotaFile(fileData);
                // Only the second image in the file is sent, and its data includes the trailing
                // signature.
                sentBuffer = fotaFile.AppImage.ImageData;

                await SendHeaderAsync(sentBuffer.Length);
                await Task.Run(() => SendFramesAsync(sentBuffer));
                // The header and every slice are queued before ProcessSendQueue is called.
                _hdlc.ProcessSendQueue();
            }
            catch (OneApp.Utilities.Exceptions.FotaException exception)
            {
                // FotaExceptions end here and are reported through StatusChanged with Complete set
                // to false. Any other failure is logged and rethrown wrapped in
                // SetupTaskException.
                _logger.Warn(exception, "exception in UpdateAsync");

                StatusChanged?.Invoke(this, new FotaStatus(_hdlc.TotalPackages, _hdlc.SentPackages, false, exception));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "something else went wrong");
                throw new SetupTaskException("something else went wrong", ex);
            }
        }

        public async Task DisposeAsync()
        {
            // The 10-second token bounds only the disconnect.
            var cancelTokenForDispose = new CancellationTokenSource(10000);

            _hdlc.Completed -= OnCompleted;
            _hdlc.PackageSent -= OnPackageSent;
            _hdlc.PackageToSend -= OnPackageToSend;
            _hdlc.SomethingWentWrong -= OnSomethingWentWrong;

            // Because the handlers are detached first, no further HdlcControl events reach this
            // object.
            _hdlc.Dispose();

            if (_dataCharacteristic != null)
            {
                // A failure to stop notifications is logged and does not prevent the disconnect
                // below.
                try
                {
                    _dataCharacteristic.ValueUpdated -= ValueUpdated;
                    await _dataCharacteristic.StopUpdatesAsync(default(CancellationToken));
                }
                catch (Exception x)
                {
                    _logger.Error(x, "Error disposing fota control");
                }
            }

            _logger.Info("disconnecting from FOTA case");
            await _fotaProduct.DisconnectAsync(cancelTokenForDispose.Token);

            _logger.Debug(() => $"remove fota case from blediscovery manager DisposeAsync");
            _bleDiscoveryManager.RemoveCase(_fotaProduct.Serial);

            await Task.Delay(2000);

            _logger.Info($"fota DeviceState is {_fotaProduct.DeviceState}");

            _logger.Info("Disconnected from FOTA case " + _fotaProduct.Serial);
        }

        /// <summary>
        /// Each package from HdlcControl gets its CRC and COBS framing here. The chunked write
        /// starts without being awaited, so this handler returns before the data is written.
        /// </summary>
        private void OnPackageToSend(object sender, byte[] e)
        {
            byte[] preppedPkt = _cobs.PrepareData(e);
            SendPackagedDataAsync(preppedPkt);
        }

        private void OnPackageSent(object sender, EventArgs e)
        {
            StatusChanged?.Invoke(this, new FotaStatus(_hdlc.TotalPackages, _hdlc.SentPackages, false, null));
        }

        private void OnSomethingWentWrong(object sender, OneApp.Utilities.Exceptions.FotaException exception)
        {
            if (exception != null)
            {
                StatusChanged?.Invoke(this, new FotaStatus(_hdlc.TotalPackages, _hdlc.SentPackages, false, exception));
            }
        }

        private void OnCompleted(object sender, EventArgs e)
        {
            // Completion is reported first and HdlcControl is reset after, so the counts in the
            // final status are read before the reset.
            StatusChanged?.Invoke(this, new FotaStatus(_hdlc.TotalPackages, _hdlc.SentPackages, true, null));

            _hdlc.Reset();
        }

        private void ValueUpdated(object sender, CharacteristicUpdatedEventArgs e)
        {
            // An empty result means a malformed frame or a checksum mismatch, and the data is
            // dropped. A corrupt COBS body throws from DecodeData instead.
            byte[] rcvFotaData = _cobs.DecodeData(e.Characteristic.Value);
            if (rcvFotaData.Length != 0)
            {
                _hdlc.DataReceived(rcvFotaData);
            }
            else
            {
                _logger.Warn("Received data from FOTA product is empty.");
            }
        }

        private async Task SendHeaderAsync(long length)
        {
            _logger.Info("Sending header data to FOTA product");
            // Builds an 8-byte header: 01, three zero bytes, then the image length as 32 bits in
            // little-endian order. For example, 0x00012345 gives 45 23 01 00. The header is queued
            // like any other package.
            byte[] pkt = new byte[8];
            pkt[0] = 0x01;
            pkt[1] = 0x00;
            pkt[2] = 0x00;
            pkt[3] = 0x00;
            pkt[4] = (byte)(length & 0xff);
            pkt[5] = (byte)((length >> 8) & 0xff);
            pkt[6] = (byte)((length >> 16) & 0xff);
            pkt[7] = (byte)((length >> 24) & 0xff);

            _hdlc.QueuePackage(pkt.ToArray());
        }

        private async Task SendFramesAsync(byte[] buffer)
        {
            _logger.Info("Creating packages from FOTA update");

            // Slices the image into 160-byte packages, e.g. 400 bytes give 160, 160 and 80. This
            // size does not depend on _maxSendSize, which splits the framed packages later.
            int sizeLimit = 160;
            long start = 0;
            long dataLeft = buffer.Length;
            int packages = 0;

            while (dataLeft > start)
            {
                var payload = buffer.Skip((int)start).Take(sizeLimit);

                _logger.Debug(() => $"Creating package {packages++}");
                _hdlc.QueuePackage(payload.ToArray());
                start += payload.Count();
            }

            _logger.Info("Done creating packages from FOTA update");
        }

        private async Task TransmitAsync(byte[] data)
        {
            try
            {
                bool result = false;

                // A token cancelled by an earlier failure throws OperationCanceledException here.
                // The general catch logs it without reporting a status.
                _cancellationToken.Token.ThrowIfCancellationRequested();
                if (_dataCharacteristic?.CanWrite == true && !_cancellationToken.IsCancellationRequested)
                {
                    // Writes are handed to BleScheduler.Instance.EnqueueAsync, and only a result
                    // of 0 counts as success.
                    var writeResult = await BleScheduler.Instance.EnqueueAsync(() => _dataCharacteristic.WriteAsync(data, _cancellationToken.Token));

                    result = writeResult == 0;
                }

                if (!result)
                {
                    // Cancelling here makes every later TransmitAsync fail immediately, which
                    // stops the rest of the transfer.
                    _cancellationToken.Cancel();
                    throw new OneApp.Utilities.Exceptions.FotaException();
                }
            }
            catch (OneApp.Utilities.Exceptions.FotaException fotaException)
            {
                _logger.Warn(fotaException, "Trouble TransmitAsync");
                StatusChanged?.Invoke(this, new FotaStatus(_hdlc.TotalPackages, _hdlc.SentPackages, false, fotaException));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "something else went wrong Trouble TransmitAsync");
            }
        }

        private async void SendPackagedDataAsync(byte[] data)
        {
            int offset = 0;

            while (data.Length > offset)
            {
                // Chunks are at most _maxSendSize bytes, and Take returns the shorter remainder
                // for the last one. For example, a 100-byte frame with a limit of 60 goes out as
                // 60 then 40.
                int size = data.Length > _maxSendSize ? _maxSendSize : data.Length;

                if (size > 0)
                {
                    var payload = data.Skip(offset).Take(size);

                    await TransmitAsync(payload.ToArray());

                    offset += size;
                }
            }
        }
    }
}
