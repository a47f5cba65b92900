/*
 * Reads and writes the device name over a BLE characteristic as UTF-8 text. A read is a two-step
 * exchange: ReadAsync first writes the one-byte token through WritePayloadAsync, then reads the
 * characteristic and decodes the reply, so InnerRead is never used. A write goes through
 * InnerWrite, which builds a frame of token, length byte and name bytes.
 */
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPortableAudio.Services;

namespace OneApp.Play.Api.Device
{
    public class DeviceNameProperty : ByteArrayProperty<string, string>
    {
        private readonly Func<Task<ICharacteristic>> _characteristicTask;

        private readonly byte[] _tokenId = { 0x01 };

        public DeviceNameProperty(Func<Task<ICharacteristic>> characteristic, PortableAudioCapabilities productConfiguration) : base(characteristic, productConfiguration, false)
        {
            _characteristicTask = characteristic;
            MaxNameLength = productConfiguration.MaxNameLength;
        }

        private int MaxNameLength { get; set; }
       
        public override async Task<string> ReadAsync(CancellationToken token = default(CancellationToken))
        {
            try
            {
                var characteristic = await _characteristicTask();
                if (characteristic == null)
                {
                    // With no characteristic there is no exchange at all, and the caller gets null
                    // instead of an exception.
                    return await Task.FromResult<string>(null);
                }

                token.ThrowIfCancellationRequested();

                await WritePayloadAsync(_tokenId, characteristic, token);

                var readData = await characteristic.ReadAsync(token);

                // The first two reply bytes are dropped and the rest is decoded up to its null
                // terminator. The result is kept in Data.
                Data = ByteHelper.StringFromNullTerminatedBytes(readData.data.Skip(2).ToArray());

                return Data;
            }
            catch (Exception ex)
            {                
                // Any failure, cancellation included, is logged and becomes a null result.
                Logger.Warn(ex, "Failed reading property");
                return await Task.FromResult<string>(null);
            }
        }

        protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
        {
            return true;
        }

        protected override string InnerRead(byte[] data)
        {
            throw new NotSupportedException();       
        }

        protected override byte[] InnerWrite(string result)
        {
            var value = System.Text.Encoding.UTF8.GetBytes(result);
            var valueLength = new byte[] { (byte)value.Length };

            // The limit counts UTF-8 bytes, not characters, so an accented letter uses two bytes
            // toward MaxNameLength.
            if (value.Length < 1 || value.Length > MaxNameLength)
            {
                throw new ArgumentOutOfRangeException("devicename", $"Device name must be between 1 and {MaxNameLength} characters");
            }

            // For "Bob" the frame is 01 03 42 6F 62.
            return ByteHelper.Combine(_tokenId, valueLength, value);
        }
    }
}
