/*
 * Converts a cloud PUC record DTO into the core PUCRecord model by copying all twelve fields one
 * to one, with no checks or defaults. A null DTO throws NullReferenceException on the first
 * property read, because the extension method dereferences it directly.
 */
using OneApp.Cloud.DTO.Product;
using OneApp.Core.Models.Product.PUC;

namespace OneApp.Cloud.Extensions
{
    internal static class PUCExtensions
    {
        public static PUCRecord FromDto(this PUCRecordDto dto)
        {
            return new PUCRecord
            {
                RecordId = dto.RecordId,
                SubType = dto.SubType,
                Checksum = dto.Checksum,
                Provider = dto.Provider,
                Type = dto.Type,
                AbsoluteUrl = dto.AbsoluteUrl,
                FileName = dto.FileName,
                FileSize = dto.FileSize,
                ReleaseVersion = dto.ReleaseVersion,
                RelevantRegion = dto.RelevantRegion,
                TradeName = dto.TradeName,
                TypeNumber = dto.TypeNumber
            };
        }
    }
}
