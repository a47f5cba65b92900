/*
 * Maps the gesture customisation characteristic to HardwareUIData as three raw bytes, state,
 * function and gesture in that order. Reading and writing use this same layout.
 */
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Services;

namespace OneApp.Play.Api.Gestures
{
    public class HardwareUIProperty : ByteArrayProperty<HardwareUIData, HardwareUIData>
    {
        public HardwareUIProperty(Func<Task<ICharacteristic>> characteristicTask,
            PortableAudioCapabilities productConfiguration,
            bool notifyPropertyChanged = true) : base(characteristicTask, productConfiguration, notifyPropertyChanged)
        {
        }

        protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
        {
            return productConfiguration.SupportsGestureCustomisation;
        }

        protected override HardwareUIData InnerRead(byte[] data)
        {
            // Bytes are cast to the enums without range checks. A reply of any other length gives
            // an all-default HardwareUIData.
            if (data.Length == 3)
            {
                var state = (HardwareUIPlayStatesEnum)data[0];
                var function = (HardwareUIPlayFunctionsEnum)data[1];
                var gesture = (HardwareUIPlayGesturesEnum)data[2];
                return new HardwareUIData(state, function, gesture);
            }

            return new HardwareUIData();
        }

        protected override byte[] InnerWrite(HardwareUIData result)
        {
            byte stateByte = (byte)result.State;

            byte functionByte = (byte)result.Function;

            byte gestureByte = (byte)result.Gesture;

            // This byte order must match InnerRead, which takes state from index 0, function from
            // index 1 and gesture from index 2.
            return [stateByte, functionByte, gestureByte];
        }
    }
}
