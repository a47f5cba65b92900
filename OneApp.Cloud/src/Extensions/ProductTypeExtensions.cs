/*
 * Builds the core ProductTypeInfo from a cloud product type DTO by copying its five fields
 * unchanged, naming the core model by its full namespace path.
 */
using OneApp.Cloud.DTO.Product;

namespace OneApp.Cloud.Extensions
{
    internal static class ProductTypeExtensions
    {
        internal static Core.Models.Product.ProductTypeInfo FromDto(this ProductTypeDto dto)
        {
            return new Core.Models.Product.ProductTypeInfo
            {   
                AssetPackageName = dto.AssetPackageName,
                Id = dto.Id,
                IsPublic = dto.IsPublic,
                Name = dto.Name,
                TypeNumbers = dto.TypeNumbers
            };
        }
    }
}
