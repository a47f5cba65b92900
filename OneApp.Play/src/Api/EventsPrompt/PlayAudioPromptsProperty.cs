/*
 * Converts between the play-prompts characteristic and prompt data, with a different shape in each
 * direction. A read yields one audio indicator method per byte. A write sends a single event and
 * method pair.
 */
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.VoicePrompt;
using OneApp.SharedPortableAudio.Services;

namespace OneApp.Play.Api.EventsPrompt
{
    public class PlayAudioPromptsProperty : ByteArrayProperty<PlayAudioPromptsData, AudioIndicatorModel>
    {
        public PlayAudioPromptsProperty(Func<Task<ICharacteristic>> characteristicTask,
            PortableAudioCapabilities productConfiguration,
            bool notifyPropertyChanged = true) : base(characteristicTask, productConfiguration, notifyPropertyChanged)
        {
        }

        protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
        {
            return productConfiguration.SupportsPlayPromptsConfiguration;
        }

        protected override PlayAudioPromptsData InnerRead(byte[] data)
        {
            List<AudioIndicatorMethodsEnum> methods = new List<AudioIndicatorMethodsEnum>();
            // Each byte becomes one entry, in order, so an empty reply yields an empty list.
            // PlayAudioPromptsHelper converts each byte.
            foreach (byte b in data)
            {
                methods.Add(PlayAudioPromptsHelper.ConvertByteToAudioIndicatorType(b));

            }
            return new PlayAudioPromptsData(
                  methods);
        }

        protected override byte[] InnerWrite(AudioIndicatorModel result)
        {

            byte indicatorByte = PlayAudioPromptsHelper.ConvertEventIndicatorToByte(result.IndicatorEvent);  
            byte typeByte = PlayAudioPromptsHelper.ConvertMethodToByte(result.Method);
            // The event byte comes first and the method byte second, so the payload is always two
            // bytes long.
            return [indicatorByte, typeByte];
        }
    }
}
