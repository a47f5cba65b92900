/*
 * Translates device data in both directions between the cloud's account device DTO and the core
 * ProductInfo model, and builds the registration DTO used for brand protection. ToProductInfo
 * copies the scalar fields and hands the nested relation, warranty, cloud configuration and linked
 * products to their own FromDto or factory methods, filling gaps with defaults. The two outgoing
 * mappings read the same ProductInfo but copy different sets of fields. A field added to the model
 * must therefore be added to each mapping that should carry it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Cloud.DTO.Accounts;
using OneApp.Cloud.Models.DTO.Accounts;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Warrenty;

namespace OneApp.Cloud.Extensions
{
    internal static class ProductInfoExtensions
    {
        internal static ProductInfo ToProductInfo(this AccountDeviceDto accountDeviceDto)
        {
            // LocalIp goes into the constructor rather than an initializer, and the outgoing
            // mappings fill LocalIp back from IpAddress. A missing LastUpdated becomes
            // DateTime.MinValue. ProductType is read from DeviceTypeName, while ToAccountDeviceDto
            // writes it to DeviceType. IsReloved is read here, but neither outgoing mapping writes
            // it.
            var productInfo = new ProductInfo(accountDeviceDto.LocalIp)
            {
                LastUpdated = accountDeviceDto.LastUpdated ?? DateTime.MinValue,
                Serial = accountDeviceDto.Serial,
                JabberId = accountDeviceDto.JabberId,
                BrandProtection = accountDeviceDto.BrandProtection,
                ServiceName = accountDeviceDto.ServiceName,
                CoapPort = accountDeviceDto.CoapPort,
                HttpPort = accountDeviceDto.HttpPort,
                FriendlyName = accountDeviceDto.FriendlyName,
                ProductType = accountDeviceDto.DeviceTypeName,
                ItemNumber = accountDeviceDto.ItemNumber,
                TypeNumber = accountDeviceDto.TypeNumber,
                ProxyLinkType = accountDeviceDto.ProxyLinkType,
                PhysicalAddress = accountDeviceDto.MacAddress,
                SoftwareVersion = accountDeviceDto.SoftwareVersion,
                PreviousSoftwareVersion = accountDeviceDto.PreviousSoftwareVersion,
                BleUuid = accountDeviceDto.BleUuid,
                ColorMap = accountDeviceDto.ColorMap,
                Relation = accountDeviceDto.Relation.FromDto(),
                ExtendedWarrantyStatus = accountDeviceDto.ExtendedWarrantyStatus.FromDto() ?? default(ExtendedWarrantyStatus),
                Tags = accountDeviceDto.Tags,
                IsReloved = accountDeviceDto.IsReloved
            };
            
            // The cloud configuration is applied through UpdateDeviceCloudConfiguration only when
            // the converted value is non-null, so a DTO without one leaves the product's existing
            // configuration untouched.
            var deviceCloudConfiguration = accountDeviceDto.DeviceCloudConfiguration.FromDto();
            if(deviceCloudConfiguration != null)
            {
                productInfo.UpdateDeviceCloudConfiguration(deviceCloudConfiguration);
            }
            // A missing linked-product list becomes an empty list, so callers can enumerate
            // LinkedProducts without a null check. Each entry is converted in order.
            productInfo.LinkedProducts = accountDeviceDto?.LinkedProducts?.Select(lp => lp.CreateLinkedProductInfo()).ToList() ?? new List<LinkedProductInfo>();
            return productInfo;
        }

        internal static RegisteredDeviceDto ToBrandProtectionDeviceDto(this ProductInfo productInfo)
        {
            // Leaves out LastUpdated, ProductType, Relation and IsReloved, and writes Serial into
            // SerialNumber. Warranty and cloud configuration go through their ToDto conversions.
            return new RegisteredDeviceDto
            {
                SerialNumber = productInfo.Serial,
                BrandProtection = productInfo.BrandProtection,
                JabberId = productInfo.JabberId,
                HttpPort = productInfo.HttpPort,
                CoapPort = productInfo.CoapPort,
                FriendlyName = productInfo.FriendlyName,
                ItemNumber = productInfo.ItemNumber,
                ProxyLinkType = productInfo.ProxyLinkType,
                TypeNumber = productInfo.TypeNumber,
                LocalIp = productInfo.IpAddress,
                MacAddress = productInfo.PhysicalAddress,
                ServiceName = productInfo.ServiceName,
                SoftwareVersion = productInfo.SoftwareVersion,
                PreviousSoftwareVersion = productInfo.PreviousSoftwareVersion,
                BleUuid = productInfo.BleUuid,
                ColorMap = productInfo.ColorMap,
                Tags = productInfo.Tags,
                DeviceCloudConfiguration = productInfo.DeviceCloudConfiguration.ToDto(),
                ExtendedWarrantyStatus = productInfo.ExtendedWarrantyStatus.ToDto()
            };
        }        

        internal static AccountDeviceDto ToAccountDeviceDto(this ProductInfo productInfo)
        {
            // Serial is written twice, to Serial and to SerialNumber. BrandProtection and
            // IsReloved are not carried here, while LastUpdated and Relation, which the
            // brand-protection mapping leaves out, are.
            return new AccountDeviceDto
            {
                Serial = productInfo.Serial,
                JabberId = productInfo.JabberId,
                ServiceName = productInfo.ServiceName,
                CoapPort = productInfo.CoapPort,
                HttpPort = productInfo.HttpPort,
                FriendlyName = productInfo.FriendlyName,
                LocalIp = productInfo.IpAddress,
                DeviceType = productInfo.ProductType,
                ItemNumber = productInfo.ItemNumber,
                TypeNumber = productInfo.TypeNumber,
                ProxyLinkType = productInfo.ProxyLinkType,
                MacAddress = productInfo.PhysicalAddress,
                LastUpdated = productInfo.LastUpdated,
                SoftwareVersion = productInfo.SoftwareVersion,
                PreviousSoftwareVersion = productInfo.PreviousSoftwareVersion,
                SerialNumber = productInfo.Serial,
                ColorMap = productInfo.ColorMap,
                BleUuid = productInfo.BleUuid,
                Relation = productInfo.Relation.ToDto(),
                Tags = productInfo.Tags,
                DeviceCloudConfiguration = productInfo.DeviceCloudConfiguration.ToDto(),
                ExtendedWarrantyStatus = productInfo.ExtendedWarrantyStatus.ToDto()
            };
        }
    }
}
