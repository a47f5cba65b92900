/*
 * Maps a product IoT status DTO from the cloud to the core ProductIotStatus model. Status is the
 * only field copied, and a null DTO throws on that read.
 */
using OneApp.Cloud.DTO.Product;
using OneApp.Cloud.DTO.Sheets;
using OneApp.Core.Models;
using OneApp.Core.Models.Iot;
using OneApp.Core.Models.Sheets;

namespace OneApp.Cloud.Extensions
{
    public static class ProductIoTStatusExtensions
    {
        public static ProductIotStatus FromDto(this ProductIoTStatusDto dto)
        {
            return new ProductIotStatus
            {
                Status = dto.Status
            };
        }
    }
}
