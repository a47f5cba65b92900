/*
 * Reads and writes four boolean device options over the Baldwin control characteristic: Bluetooth
 * auto-connect, do-not-disturb, auto-mute in calls and dongle auto-connect. Each option is exposed
 * as an ApiProperty. Its reader fetches the whole option list and picks one entry with Get, and
 * its writer sends a single option/value pair. GetOptionsAsync fetches the list once and decodes
 * all four values from that one response.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Common;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Api
{
    internal class DualModeApi : BaldwinApi
    {
        public DualModeApi(BaldwinControlCharacteristic characteristic, ITinyMessengerHub messengerHub, Func<bool> isBleConnectedFunc) : base(messengerHub, isBleConnectedFunc)
        {
            _characteristic = characteristic;

            // Every property binds its reader and writer to the same Optionst value. The string
            // argument is only a label passed with the read.
            AutoConnectBluetoothProperty = new ApiProperty<bool>(
                   token => ReadPropertyAsync(Optionst.AutoConnectBt, "Auto connect bluetooth", token),
                   (value, isConnected, token) => WritePropertyAsync(Optionst.AutoConnectBt, value, isConnected, token)
                );

            DoNotDisturbProperty = new ApiProperty<bool>(
                    token => ReadPropertyAsync(Optionst.DoNotDisturbHfp, "Do not disturb", token),
                    (value, isConnected, token) => WritePropertyAsync(Optionst.DoNotDisturbHfp, value, isConnected, token)
                );

            AutoMuteProperty = new ApiProperty<bool>(
                    token => ReadPropertyAsync(Optionst.AutoMuteSoundInCall, "Auto mute", token),
                    (value, isConnected, token) => WritePropertyAsync(Optionst.AutoMuteSoundInCall, value, isConnected, token)
                );

            AutoConnectDongleProperty = new ApiProperty<bool>(
                    token => ReadPropertyAsync(Optionst.AutoConnectDongle, "Auto connect dongle", token),
                    (value, isConnected, token) => WritePropertyAsync(Optionst.AutoConnectDongle, value, isConnected, token)
                );
        }

        public ApiProperty<bool> AutoConnectBluetoothProperty { get; }
        public ApiProperty<bool> DoNotDisturbProperty { get; }
        public ApiProperty<bool> AutoMuteProperty { get; }
        public ApiProperty<bool> AutoConnectDongleProperty { get; }

        /// <summary>
        /// Get all options from product
        /// </summary>
        /// <param name="token">Optional cancellation token</param>
        /// <returns>Parsed properties, if something goes wrong default values are returned</returns>
        public async Task<(bool autoConnectBT, bool dnd, bool autoMute, bool autoConnectDongle)> GetOptionsAsync(CancellationToken token)
        {
            // One round trip serves all four values, whereas reading the four properties
            // separately sends four optionsGetReq requests. (false, false, false, false) is passed
            // as the fallback tuple.
            return await PerformGetSafelyAsync(_characteristic.PerformRequestResponseAsync(
                    msg => msg.optionsGetReq = new optionsGetReqt(),
                    msg => msg.optionsGetRsp,
                    token: token), data => Convert(data), (false, false, false, false), "Get options");
        }

        // --- [ READ ]

        private async Task<bool> ReadPropertyAsync(Optionst option, string debugName, CancellationToken token)
        {
            // false is the fallback value passed in, which matches what Get returns for an option
            // missing from the response.
            return await PerformGetSafelyAsync(_characteristic.PerformRequestResponseAsync(
                            msg => msg.optionsGetReq = new optionsGetReqt(),
                            msg => msg.optionsGetRsp,
                            token: token), (data) => Get(data, option), false, debugName);
        }

        private async Task<bool> WritePropertyAsync(Optionst option, bool value, bool isConnected, CancellationToken token)
        {
            // The request names exactly one option and the value to store for it.
            optionsSetReqt request = new optionsSetReqt();
            request.Option = option;
            request.Value = value;

            var result = await PerformWriteSafelyAsync<optionsSetRspt>(() => _characteristic.PerformRequestResponseAsync(
                msg => msg.optionsSetReq = request,
                msg => msg.optionsSetRsp,
                 token: token), null, true, true);

            // Reports true only when the write result's status is Success; any other status gives
            // false.
            return result.Status == BleApiResponseStatus.Success;
        }

        // --- [ CONVERT ]

        private bool Get(optionsGetRspt data, Optionst option)
        {
            // Options and Values are treated as parallel lists. For example, with Options
            // [DoNotDisturbHfp, AutoConnectBt] and Values [true, false], AutoConnectBt gives index
            // 1 and so returns false. AutoConnectDongle gives index -1 and so also returns false.
            var index = data.Options.IndexOf(option);
            return index >= 0 && data.Values[index];
        }

        private (bool autoConnectBT, bool dnd, bool autoMute, bool autoConnectDongle) Convert(optionsGetRspt data)
        {
            // The tuple order is fixed and matches the named elements of GetOptionsAsync's return
            // type.
            return (Get(data, Optionst.AutoConnectBt), Get(data, Optionst.DoNotDisturbHfp), Get(data, Optionst.AutoMuteSoundInCall), Get(data, Optionst.AutoConnectDongle));
        }

        private readonly BaldwinControlCharacteristic _characteristic;
    }
}
