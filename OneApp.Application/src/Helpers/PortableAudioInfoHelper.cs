/*
 * Builds ProductInfo records for Bluetooth LE audio products. CreateInitialProductInfo fills a
 * record from the BLE object and a given product type without checking the connection. The two
 * GetProductInformation overloads return null unless the product reports itself connected, and
 * then look up the type through ProductTypeFactory. The portable overload validates the serial
 * through FixSerialIfNotValid and fills the physical address in one of two ways, depending on
 * SupportsBaldwin. The connected-audio overload takes the serial as given and leaves the address
 * unset.
 */
using System;
using System.Net.NetworkInformation;
using OneApp.Application.Factories;
using OneApp.Core.Models;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Application.Helpers
{
    public static class PortableAudioInfoHelper
    {
        /// <summary>
        /// Serial values that FixSerialIfNotValid rejects. The all-zeros value is also used as the
        /// JabberId serial when a product has no serial.
        /// </summary>
        private const string InvalidSerialNumber_AllZeros = "00000000";
        private const string InvalidSerialNumber_ToongInHardcodedSerial = "02000115";

        /// <summary>
        /// The JabberId is built from the first type number, a fixed "0000000" item number and the
        /// serial. A null or empty serial is replaced by "00000000" only inside the JabberId; the
        /// Serial property keeps the raw value.
        /// </summary>
        public static ProductInfo CreateInitialProductInfo(IBlePortableAudioProduct blePortableAudioProduct, ProductType productType)
        {
            return new ProductInfo
            {        
                Serial = blePortableAudioProduct.Serial,
                TypeNumber = productType.FirstTypeNumber,
                ProductType = productType.TypeName,
                ItemNumber = ProductTypeFactory.PlayProductItemNumber,
                SoftwareVersion = blePortableAudioProduct.SoftwareVersion,
                BleUuid = blePortableAudioProduct.Uuid.ToString(),
                JabberId = new JabberId(
                    productType.FirstTypeNumber,
                    "0000000",
                    string.IsNullOrEmpty(blePortableAudioProduct.Serial) ? InvalidSerialNumber_AllZeros : blePortableAudioProduct.Serial
                ).ToString(),
                FriendlyName = blePortableAudioProduct.FriendlyName
            };
        }

        public static ProductInfo GetProductInformation(IBlePortableAudioProduct blePortableAudioProduct)
        {
            // Only a connected product is read; otherwise the method returns null, which callers
            // must handle.
            if (blePortableAudioProduct.IsBleConnected)
            {
                blePortableAudioProduct.ReadAdvertisementRecords();

                var productType = ProductTypeFactory.GetProductTypeByBleProduct(blePortableAudioProduct);
                var productTypeNumber = productType.FirstTypeNumber;
                var itemNumber = ProductTypeFactory.PlayProductItemNumber;

                var serial = blePortableAudioProduct.Serial ?? "";
                // The result of FixSerialIfNotValid feeds both Serial and the JabberId, so either
                // may hold the colon-free MAC string instead of a serial.
                serial = FixSerialIfNotValid(blePortableAudioProduct);

                var productInformation = new ProductInfo
                {
                    Serial = serial,
                    TypeNumber = productTypeNumber,
                    ItemNumber = itemNumber,
                    SoftwareVersion = blePortableAudioProduct.SoftwareVersion,
                    BleUuid = blePortableAudioProduct.Uuid.ToString(),
                    JabberId = new JabberId(productTypeNumber, itemNumber, serial).ToString(),
                    PhysicalAddress = blePortableAudioProduct?.MacAddressString?.Replace(":", string.Empty),
                    FriendlyName = blePortableAudioProduct?.FriendlyName
                };

                // Baldwin-capable types take the type name from BaldwinProductType and keep the
                // colon-free MAC string. Other types take PlayProductType and rebuild the address
                // from the raw MAC bytes.
                if (productType.Capabilities.TypeCapabilities.SupportsBaldwin)
                {
                    productInformation.ProductType = (blePortableAudioProduct?.BaldwinProductType.ToString()) ?? "";
                    productInformation.PhysicalAddress = blePortableAudioProduct?.MacAddressString?.Replace(":", string.Empty);
                }
                else
                {
                    productInformation.ProductType = (blePortableAudioProduct?.PlayProductType.ToString()) ?? "";
                    var physicalAddressBytes = blePortableAudioProduct?.MACAddress.Result.Value ?? Array.Empty<byte>();
                    // PhysicalAddress.ToString prints the bytes as uppercase hex with no
                    // separators, so six bytes give twelve characters. An empty byte array gives
                    // an empty string.
                    productInformation.PhysicalAddress = new PhysicalAddress(physicalAddressBytes).ToString();
                }

                return productInformation;
            }

            // CC-18085: Added a null check here because the hub will sometime say it's disconnected but send out an event that it's connected.
            return null;
        }

        /// <summary>
        /// Accepts a serial only if it parses as a number, or as a GUID in "N" form (32 hex digits,
        /// no dashes). Anything else, including null or the invalid constants, falls back to the
        /// MAC string without colons, or to an empty string when MacAddressString is null.
        /// </summary>
        private static string FixSerialIfNotValid(IBlePortableAudioProduct blePortableProduct)
        {
            string serial = blePortableProduct.Serial;
            if (blePortableProduct.Serial != null &&
                blePortableProduct.Serial != InvalidSerialNumber_ToongInHardcodedSerial &&
                blePortableProduct.Serial != InvalidSerialNumber_AllZeros)
            {
                // CC-18039: Make sure the serial number don't contain any letters, due to DiscoverResponse error
                bool isValidFloat = float.TryParse(serial, out _);
                // The "N" round-trip accepts only 32 lowercase hex digits with no dashes. A dashed
                // or uppercase GUID parses, but it differs from its "N" form and is rejected.
                bool isValidGuid = Guid.TryParse(serial, out var guid) && guid.ToString("N") == serial;

                if (isValidFloat || isValidGuid)
                {
                    // CC-15112: SERIAL NUMBER - Clean serial number if to many "0" in AdvertisementRecord
                    return blePortableProduct.Serial;
                }
            }

            // CC-17584: Backup option for getting the serial number, because it was missing for Telvero A1 2nd gen
            return blePortableProduct.MacAddressString?.Replace(":", string.Empty) ?? string.Empty;
        }

        public static ProductInfo GetProductInformation(IBleConnectedAudioProduct bleConnectedAudioProduct)
        {
            // Uses DeviceState rather than IsBleConnected. Any state other than Connected yields
            // null.
            if (bleConnectedAudioProduct.DeviceState == DeviceConnectionState.Connected)
            {
                var productType = ProductTypeFactory.GetProductTypeByBleProduct(bleConnectedAudioProduct);
                var productTypeNumber = productType.FirstTypeNumber;
                var itemNumber = ProductTypeFactory.PlayProductItemNumber;
                // Unlike the portable overload, the serial is not validated, so whatever Serial
                // holds, including null, goes into both Serial and the JabberId.
                var serial = bleConnectedAudioProduct.Serial;

                var productInformation = new ProductInfo
                {
                    Serial = serial,
                    TypeNumber = productTypeNumber,
                    ItemNumber = itemNumber,
                    SoftwareVersion = bleConnectedAudioProduct.SoftwareVersion,
                    BleUuid = bleConnectedAudioProduct.Uuid.ToString(),
                    JabberId = new JabberId(productTypeNumber, itemNumber, serial).ToString(),
                    FriendlyName = bleConnectedAudioProduct.FriendlyName
                };

                // ProductType is set only for Baldwin-capable types, from the product type's
                // ToString; otherwise it keeps its default value.
                if (productType.Capabilities.TypeCapabilities.SupportsBaldwin)
                {
                    productInformation.ProductType = productType?.ToString() ?? "";
                }

                return productInformation;
            }

            return null; 
        }
    }
}
