/*
 * Decodes and encodes the function configuration characteristic, a four-byte value. Its first two
 * bytes are unused here, its third byte is the always-on flag and its fourth byte is the connect
 * mode. A read requires exactly that length and throws otherwise. A write always emits four bytes,
 * with zeros in the unused positions.
 */
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.FunctionConfiguration;
using OneApp.SharedPortableAudio.Services;

namespace OneApp.Play.Api.FunctionConfiguration
{
    public class FunctionConfigurationProperty : ByteArrayProperty<Core.Models.Product.FunctionConfiguration.FunctionConfiguration, Core.Models.Product.FunctionConfiguration.FunctionConfiguration>
    {
        private const int LengthOfBytesFromProduct = 4;

        private const int AlwaysEnabledByteIndex = 2;

        private const int ConnectModeByteIndex = 3;

        public FunctionConfigurationProperty(Func<Task<ICharacteristic>> characteristicTask,
            PortableAudioCapabilities productConfiguration,
            bool notifyPropertyChanged = true) : base(characteristicTask, productConfiguration, notifyPropertyChanged)
        {
        }

        protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
        {
            // Either feature is enough, and a null configuration yields false instead of throwing.
            return productConfiguration?.SupportsAlwaysOn == true || productConfiguration?.SupportsConnectFeatures == true;
        }

        protected override Core.Models.Product.FunctionConfiguration.FunctionConfiguration InnerRead(byte[] data)
        {
            if (data == null || data.Length != LengthOfBytesFromProduct)
            {
                // In the error message, -1 marks a null array, as distinct from a wrong length.
                var inputLength = -1; 
                if (data != null)
                {
                    inputLength = data.Length;
                }

                throw new ArgumentException($"The value must be a byte array of length " +
                    $"{LengthOfBytesFromProduct}. The length was {inputLength}.", nameof(data));
            }

            // Any nonzero third byte counts as enabled. The fourth byte is cast to ConnectMode
            // without a check, and bytes 0 and 1 are ignored.
            return new Core.Models.Product.FunctionConfiguration.FunctionConfiguration
            {
                AlwaysOnEnabled = data[AlwaysEnabledByteIndex] != 0,
                ConnectMode = (Core.Models.Product.Sound.ToneTouch.ConnectMode)data[ConnectModeByteIndex]
            };
        }

        /// <summary>
        /// Example: always-on enabled with a connect mode of value 2 encodes as [0, 0, 1, 2].
        /// </summary>
        protected override byte[] InnerWrite(Core.Models.Product.FunctionConfiguration.FunctionConfiguration result)
        {
            //1 and 2 bytes are reserved for future use
            return [.. new byte[2], result.AlwaysOnEnabled ? (byte)1 : (byte)0, (byte)result.ConnectMode];
        }
    }
}
