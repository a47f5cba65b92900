using OneApp.Syrotec;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product.Capability;
using OneApp.Play;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio.Interfaces;
using Plugin.BLE.Abstractions.Contracts;
using System;
using OneApp.Core.Models.Product;

namespace OneApp.Application.Factories
{
    /// <summary>
    /// Builds the Syrotec or Play wrapper for a scanned product or case.
    /// </summary>
    public class BlePortableAudioFactory : OneApp.SharedPortableAudio.Interfaces.IBlePortableAudioFactory
    {
        private readonly ITinyMessengerHub _messengerHub;
        private readonly CoreDeviceInformation _deviceInformation;
        private readonly Func<ICharacteristic, OneApp.Core.Interfaces.DFU.IBleDataSender> _characteristicDataSenderFactory;
        private readonly IRalvinexBleAdapter _ralvinexBleAdapter;

        public BlePortableAudioFactory(ITinyMessengerHub messengerHub,
                                       CoreDeviceInformation deviceInformation,
                                       Func<ICharacteristic, OneApp.Core.Interfaces.DFU.IBleDataSender> characteristicDataSenderFactory,
                                       IRalvinexBleAdapter ralvinexBleAdapter)
        {
            _messengerHub = messengerHub;
            _deviceInformation = deviceInformation;
            _characteristicDataSenderFactory = characteristicDataSenderFactory;
            _ralvinexBleAdapter = ralvinexBleAdapter;
        }

        public IRalvinexCaseBleProduct CreateCase(IBleProduct bleProduct)
        {
            // Only Syrotec cases receive the device information and the characteristic data sender
            // factory.
            if (bleProduct.IsSyrotecCase())
                return new OneApp.Syrotec.SyrotecCaseBleProduct(bleProduct, _messengerHub, _deviceInformation, _characteristicDataSenderFactory, _ralvinexBleAdapter);
            return new OneApp.Play.PlayCaseBleProduct(bleProduct, _messengerHub, _ralvinexBleAdapter);
        }

        public IBlePortableAudioProduct Create(IBleProduct portAudioBle)
        {
            var capabilities = ProductTypeFactory.GetProductTypeByBleProduct(portAudioBle)?.Capabilities?.TypeCapabilities;
            // Only an explicit SupportsBaldwin of true yields an Syrotec product. An unknown type
            // or missing capabilities yields a Play product.
            // FirmwareUpdateFactory.GetUpdateManager casts Baldwin products to
            // SyrotecPortableAudioProduct, so this choice must agree with it.
            IBlePortableAudioProduct blePortableAudioProduct = capabilities?.SupportsBaldwin != true
                ? new PlayPortableAudioProduct(portAudioBle, _messengerHub, _deviceInformation, _ralvinexBleAdapter)
                : new SyrotecPortableAudioProduct(portAudioBle, _messengerHub, _deviceInformation, _characteristicDataSenderFactory, _ralvinexBleAdapter);

            // The records are read before returning, so callers always receive a product whose
            // advertisement data is already parsed.
            blePortableAudioProduct.ReadAdvertisementRecords();

            return blePortableAudioProduct;
        }
    }
}
