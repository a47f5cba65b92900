/*
 * Enumerates the reasons a device can be ineligible; each EnumMember attribute fixes the
 * serialized string, so renaming a member does not change its text for serializers that honor
 * EnumMember.
 */
using System.Runtime.Serialization;

namespace OneApp.Cloud.DTO.Ixneren
{
    internal enum IxnerenIneligibilityReasonDto
    {
        /// <summary>
        /// Unknown has value 0, so an unset field of this type reads as Unknown.
        /// </summary>
        [EnumMember(Value = "Unknown")]
        Unknown,
        [EnumMember(Value = "ProductInformationNotFound")]
        ProductInformationNotFound,
        [EnumMember(Value = "ProductTypeNotSupported")]
        ProductTypeNotSupported,
        [EnumMember(Value = "SellInDateNotFound")]
        SellInDateNotFound,
        [EnumMember(Value = "SellInDateOutsideThreshold")]
        SellInDateOutsideThreshold,
        [EnumMember(Value = "ImpersonatingCaller")]
        ImpersonatingCaller,
        [EnumMember(Value = "NotValidInMarket")]
        NotValidInMarket
    }
}
