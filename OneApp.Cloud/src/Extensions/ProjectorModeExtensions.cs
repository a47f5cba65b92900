/*
 * Maps a cloud projector mode DTO to the core ProjectorMode by copying Id, Vendor, Model and
 * Version unchanged; a null DTO throws.
 */
using OneApp.Cloud.DTO.Product;
using OneApp.Core.Models.Product.Projector;

namespace OneApp.Cloud.Extensions
{
    internal static class ProjectorModeExtensions
    {
        public static ProjectorMode FromDto(this ProjectorModeDto dto)
        {
            return new ProjectorMode
            {
                Id = dto.Id,
                Vendor = dto.Vendor,
                Model = dto.Model,
                Version = dto.Version
            };
        }
    }
}
