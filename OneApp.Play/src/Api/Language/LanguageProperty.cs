using Plugin.BLE.Abstractions.Contracts;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Services;
using PortableAudioType = OneApp.Core.Models.Product.Configurations.PlayProductTypesEnum;

namespace OneApp.Play.Api.Language
{
    /// <summary>
    /// Reads the device language
    /// </summary>
    public class LanguageProperty : ByteArrayProperty<SupportedLanguageEnum, SupportedLanguageEnum>
    {
        public LanguageProperty(Func<Task<ICharacteristic>> characteristicTask,
            PortableAudioCapabilities productConfiguration,
            bool notifyPropertyChanged = true) : base(characteristicTask, productConfiguration, notifyPropertyChanged)
        {

        }

        /// <summary>
        /// Only Play20/40 supports language
        /// </summary>
        /// <param name="productConfiguration"></param>
        /// <returns></returns>
        protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
        {
            // Only the Play4020 type reports language; a null configuration returns false instead
            // of throwing.
            return productConfiguration?.PlayType == PortableAudioType.Play4020;
        }

        /// <summary>
        /// For 20HZ and 40HZ device, the value is received in bytes and needs to call method to convert to 
        /// supported language enum
        /// </summary>
        /// <param name="data"></param>
        /// <returns>supported language enum</returns>
        protected override SupportedLanguageEnum InnerRead(byte[] data)
        {
            // An empty payload yields Na; only the first byte is used and any trailing bytes are
            // ignored.
            if (data.Length < 1)
            {
                return SupportedLanguageEnum.Na;
            }

            return LanguageHelper.ConvertByteToLanguage(data[0]);
        }

        protected override byte[] InnerWrite(SupportedLanguageEnum result)
        {
            // Language is read-only here; writing always throws.
            throw new NotSupportedException();
        }
    }
}
