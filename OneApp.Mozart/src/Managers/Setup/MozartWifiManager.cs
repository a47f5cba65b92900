/*
 * Lists the wireless networks the product reports during setup and asks the product to join one of
 * them. To connect, it fetches the device's public key from the info API, RSA-encrypts the UTF-8
 * password with it, Base64-encodes the ciphertext and sends it with the SSID through the unbox
 * API. The result wraps either a status alone or a WifiConnectionFailedException. A closed socket,
 * or any exception thrown by the connect call, is reported as success, while a wrong password gets
 * its own status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Models;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Product.Wifi;
using OneApp.Logging;
using OneApp.Mozart.Api.Info;
using OneApp.Mozart.Api.Setup;
using OneApp.SharedPlatforms.Models;
using OneApp.Utilities.Cryptography;
using OneApp.Utilities.ErrorHandling;
using OneApp.Utilities.Factories;

namespace OneApp.Mozart.Managers.Setup;

internal class MozartWifiManager : IProductWifiManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartWifiManager));

    private readonly MozartInfoApi _infoApi;
    private readonly MozartUnboxApi _unboxApi;

    public MozartWifiManager(MozartInfoApi infoApi, MozartUnboxApi unboxApi)
    {
        _infoApi = infoApi;
        _unboxApi = unboxApi;
    }

    public async Task<IEnumerable<IWirelessNetwork>> GetWifiListAsync()
    {
        MozartResponse<MozartWifiArray> response = await _unboxApi.GetWifiListAsync();
        // Only the SSID and the RSSI level come from the product; Encryption and Quality are set
        // to the fixed string Unknown. The Select is lazy, so items are projected only when the
        // caller enumerates them.
        return response.IsSuccessful
            ? response.Result.Items.Select(wifi => new MozartWirelessNetwork
            {
                Ssid = wifi.Ssid,
                Encryption = "Unknown",
                Rssi = wifi.RssiLevel,
                Quality = "Unknown",
            })
            : Enumerable.Empty<IWirelessNetwork>();
    }

    public async Task<ResultBlockWithException<WifiConnectStatus>> TryConnnectProductAsync(IWirelessNetwork wirelessNetwork, string password, Action<string>? updateProgress)
    {
        MozartResponse<MozartProductInformation> productInformationResponse = await _infoApi.GetDeviceInfo();
        // Without device information there is no key to encrypt with, so the method stops before
        // any password is sent.
        if (!productInformationResponse.IsSuccessful)
        {
            string reason = productInformationResponse.ResponseError?.Message ?? "Unknown error";
            _logger.Warn("Failed to retrieve public key: " + reason);
            return new(
                new WifiConnectionFailedException(reason, SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage()),
                WifiConnectStatus.Success
            );
        }

        string? publicKey = productInformationResponse.Result.EncryptionInfo.PublicKey;
        if (publicKey == null)
        {
            _logger.Warn("Failed to retrieve public key: Deserialized to 'null'");
            return new(
                new WifiConnectionFailedException("PublicKey deserialized to 'null'", SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage()),
                WifiConnectStatus.Success
            );
        }

        // The password is encrypted with the product's public key and then Base64-encoded; for
        // example, a 256-byte ciphertext becomes a 344-character string.
        RsaKey pubKey = new(publicKey);
        string encryptedPassword = Convert.ToBase64String(
            pubKey.Encrypt(Encoding.UTF8.GetBytes(password))
        );

        // Any exception thrown by the connect call is logged and reported as success rather than
        // passed on to the caller.
        try
        {
            MozartResponse<MozartResult> wifiConnectResult = await _unboxApi.ConnectToWifiAsync(wirelessNetwork.Ssid, encryptedPassword);
            if (!wifiConnectResult.IsSuccessful)
            {
                string reason = wifiConnectResult.ResponseError?.Message ?? "Unknown error";
                // SocketClosed is reported as success, and WrongPassword returns the WrongPassword
                // status with the boolean set to true. Any other status code, or a missing error,
                // falls through to a result that carries an exception.
                switch (wifiConnectResult.ResponseError?.StatusCodeType)
                {
                    case StatusCodeType.SocketClosed:
                        _logger.Info("Socket closed, assuing it went well: " + reason);
                        return new(WifiConnectStatus.Success);

                    case StatusCodeType.WrongPassword:
                        _logger.Info("Wrong password while connecting to wifi: " + reason);
                        return new(true, WifiConnectStatus.WrongPassword);
                }

                _logger.Warn("Failed to connect to wifi: " + reason);
                return new(
                    new WifiConnectionFailedException(reason, SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage()),
                    WifiConnectStatus.Success
                );
            }
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"Exception was thrown before returning result. Maybe it rebooted before returning a value? Assuming it went well");
            return new(WifiConnectStatus.Success);
        }

        return new(WifiConnectStatus.Success);
    }

    /// <summary>
    /// Holds the list results returned by GetWifiListAsync; all of its properties are settable.
    /// </summary>
    private class MozartWirelessNetwork : IWirelessNetwork
    {
        public string Ssid { get; set; }
        public string Encryption { get; set; }
        public int? Rssi { get; set; }
        public string Quality { get; set; }
    }
}
