/*
 * Builds one ICompatibleDeviceManager by passing four device compatibility objects to
 * ConcatenateCompatibility, and exposes it as AllSupportedDevices, which BleDiscovery reads once
 * in its constructor.
 */
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Managers.Ble;

namespace OneApp.SharedPlatforms.Services.Ble
{
    public class SupportedBleDevices : ISupportedBleDevices
    {
        public SupportedBleDevices()
        {
            AllSupportedDevices = new ConcatenateCompatibility(
               new SyrotecAudioCompatibility(),
               new PortableAudioCompatibility(),
               new ConnectedAudioCompatibility(),
               new CaseCompatibility());
        }

        public ICompatibleDeviceManager AllSupportedDevices { get; }
    }
}
