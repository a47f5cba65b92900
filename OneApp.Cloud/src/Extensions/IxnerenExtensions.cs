/*
 * Maps extended-warranty eligibility data between the cloud DTO and the core model, field by field
 * in both directions. The ineligibility reason is the only field that needs real conversion, and
 * it goes through two private switch methods, one for each direction. A null reason stays null. A
 * value with no matching case throws ArgumentOutOfRangeException, so any member added to either
 * enum needs a case in both switches before data using it passes through. Every other field is
 * copied as it is.
 */
using OneApp.Cloud.DTO.Ixneren;
using OneApp.Core.Models.Ixneren;

namespace OneApp.Cloud.Extensions;

internal static class IxnerenExtensions
{
    /// <summary>
    /// The reason is converted by the private FromDto below; an unmatched reason value makes this
    /// whole conversion throw.
    /// </summary>
    internal static IxnerenEligibilityInfo ToInfo(this IxnerenEligibilityDto dto)
    {
        return new IxnerenEligibilityInfo
        {
            SerialNumber = dto.SerialNumber,
            ExtendedWarrantyAlreadyActive = dto.ExtendedWarrantyAlreadyActive,
            ExtendedWarrantyAlreadyPending = dto.ExtendedWarrantyAlreadyPending,
            IxnerenIneligibilityReason = dto.IxnerenIneligibilityReasonDto.FromDto() ,
            IsEligible = dto.IsEligible,
            RequiresMarketingOptIn = dto.RequiresMarketingOptIn,
            RequiresContactDetails = dto.RequiresContactDetails
        };
    }

    /// <summary>
    /// The reason is converted by the private ToDto overload for the nullable core enum, with the
    /// same throw on an unmatched value.
    /// </summary>
    internal static IxnerenEligibilityDto ToDto(this IxnerenEligibilityInfo info)
    {
        return new IxnerenEligibilityDto
        {
            SerialNumber = info.SerialNumber,
            ExtendedWarrantyAlreadyActive = info.ExtendedWarrantyAlreadyActive,
            ExtendedWarrantyAlreadyPending = info.ExtendedWarrantyAlreadyPending,
            IxnerenIneligibilityReasonDto = info.IxnerenIneligibilityReason.ToDto(),
            IsEligible = info.IsEligible,
            RequiresMarketingOptIn = info.RequiresMarketingOptIn,
            RequiresContactDetails = info.RequiresContactDetails
        };
    }

    /// <summary>
    /// Matches each member by name instead of casting, so the two enums' numeric values do not have
    /// to line up.
    /// </summary>
    private static IxnerenIneligibilityReason? FromDto(this IxnerenIneligibilityReasonDto? dto)
    {
        if (dto == null)
        {
            return default;
        }

        // After the null check, each case compares the nullable value against a single enum
        // constant.
        switch (dto)
        {
            case IxnerenIneligibilityReasonDto.Unknown:
                return IxnerenIneligibilityReason.Unknown;
            case IxnerenIneligibilityReasonDto.ProductInformationNotFound:
                return IxnerenIneligibilityReason.ProductInformationNotFound;
            case IxnerenIneligibilityReasonDto.ProductTypeNotSupported:
                return IxnerenIneligibilityReason.ProductTypeNotSupported;
            case IxnerenIneligibilityReasonDto.SellInDateNotFound:
                return IxnerenIneligibilityReason.SellInDateNotFound;
            case IxnerenIneligibilityReasonDto.SellInDateOutsideThreshold:
                return IxnerenIneligibilityReason.SellInDateOutsideThreshold;
            case IxnerenIneligibilityReasonDto.ImpersonatingCaller:
                return IxnerenIneligibilityReason.ImpersonatingCaller;
            case IxnerenIneligibilityReasonDto.NotValidInMarket:
                return IxnerenIneligibilityReason.NotValidInMarket;
            // A value that is not a declared member, such as an integer cast or deserialized into
            // the enum, ends up here and throws.
            default:
                throw new ArgumentOutOfRangeException(nameof(dto), dto, $"IxnerenIneligibilityReasonDto type not implemented: {dto}");
        }
    }

    /// <summary>
    /// The mirror of FromDto: a null reason returns null, and each core member maps to the DTO
    /// member with the same name.
    /// </summary>
    private static IxnerenIneligibilityReasonDto? ToDto(this IxnerenIneligibilityReason? reason)
    {
        if (reason == null)
        {
            return default;
        }

        switch (reason)
        {
            case IxnerenIneligibilityReason.Unknown:
                return IxnerenIneligibilityReasonDto.Unknown;
            case IxnerenIneligibilityReason.ProductInformationNotFound:
                return IxnerenIneligibilityReasonDto.ProductInformationNotFound;
            case IxnerenIneligibilityReason.ProductTypeNotSupported:
                return IxnerenIneligibilityReasonDto.ProductTypeNotSupported;
            case IxnerenIneligibilityReason.SellInDateNotFound:
                return IxnerenIneligibilityReasonDto.SellInDateNotFound;
            case IxnerenIneligibilityReason.SellInDateOutsideThreshold:
                return IxnerenIneligibilityReasonDto.SellInDateOutsideThreshold;
            case IxnerenIneligibilityReason.ImpersonatingCaller:
                return IxnerenIneligibilityReasonDto.ImpersonatingCaller;
            case IxnerenIneligibilityReason.NotValidInMarket:
                return IxnerenIneligibilityReasonDto.NotValidInMarket;
            // As in FromDto, an undeclared value throws here rather than being passed through.
            default:
                throw new ArgumentOutOfRangeException(nameof(reason), reason, $"IxnerenIneligibilityReasonDto type not implemented: {reason}");
        }
    }
}
