/*
 * Converts material and colour DTOs into the core model, one at a time or as a list, copying every
 * field directly.
 */
namespace OneApp.Cloud.Extensions;

using OneApp.Cloud.DTO.Product.ProductColor;
using OneApp.Core.Models.Content.Color;

internal static class MaterialExtensions
{
    /// <summary>
    /// Converts to.
    /// </summary>
    /// <param name="dto">The dto.</param>
    public static List<MaterialInformation> Convert(this List<MaterialInformationDto> dto)
    {
        // A null list returns null; otherwise each element is converted in order by the
        // single-item overload.
        return dto?.Select(s => s.Convert()).ToList();
    }

    /// <summary>
    /// Converts to.
    /// </summary>
    /// <param name="dto">The dto.</param>
    public static MaterialInformation Convert(this MaterialInformationDto dto)
    {
        return new MaterialInformation
        {
            Color = dto.Color,
            ColorDescription = dto.ColorDescription,
            MaterialDescription = dto.MaterialDescription,
            ColorHex = dto.ColorHex,
            ColorLabel = dto.ColorLabel,
            Material = dto.Material,
            Product = dto.Product,
        };
    }
}
