/*
 * Converts speaker-type DTOs into core models, either as a list or one at a time. A null list or a
 * null element gives null in its place. The DTO id and type numbers are carried over under
 * different shapes in the core model.
 */
namespace OneApp.Cloud.Extensions;

using OneApp.Cloud.DTO.Product;
using OneApp.Core.Models.Product.Powerlink;

internal static class PowerLinkExtensions
{
    /// <summary>
    /// Converts to.
    /// </summary>
    /// <param name="fromDto">From dto.</param>
    internal static List<PowerLinkSpeakerType>? FromDto(this List<PowerLinkSpeakerTypeDto> fromDto)
    {
        return fromDto?.Select(x => x.FromDto()).ToList();
    }

    /// <summary>
    /// Converts to.
    /// </summary>
    /// <param name="powerLinkSpeakerTypeDto">From dto.</param>
    internal static PowerLinkSpeakerType? FromDto(this PowerLinkSpeakerTypeDto powerLinkSpeakerTypeDto)
    {
        if (powerLinkSpeakerTypeDto == null)
        {
            return null;
        }

        // Id becomes CloudId; TypeNumbers is copied into a new array, and null stays null; the
        // DTO's Name fills both Name and MozartTypeName.
        return new PowerLinkSpeakerType
        {
            AssetPackageName = powerLinkSpeakerTypeDto.AssetPackageName,
            CloudId = powerLinkSpeakerTypeDto.Id,
            Name = powerLinkSpeakerTypeDto.Name,
            TypeNumbers = powerLinkSpeakerTypeDto.TypeNumbers?.ToArray(),
            MozartTypeName = powerLinkSpeakerTypeDto.Name
        };
    }
}
