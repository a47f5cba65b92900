/*
 * Turns a cloud DTO describing a Reloved product's model, color, production year, certification
 * and warranty years into the core RelovedResult. All seven fields are copied one to one with no
 * checks, and a null DTO throws.
 */
using OneApp.Cloud.DTO.Reloved;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Reloved;

namespace OneApp.Cloud.Extensions
{
    internal static class RelovedExtensions
    {
        internal static RelovedResult FromDto(this RelovedDto dto)
        {
            return new RelovedResult
            {
                ProductModelDescription = dto.ProductModelDescription,
                ProductColor = dto.ProductColor,
                ProductionYear = dto.ProductionYear,
                CertifiedBy = dto.CertifiedBy,
                CertifiedDate = dto.CertifiedDate,
                WarrantyYears = dto.WarrantyYears,
                ConditionLevel = dto.ConditionLevel
            };
        }
    }
}
