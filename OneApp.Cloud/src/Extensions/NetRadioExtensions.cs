/*
 * Converts net-radio DTOs into core models: search results, station lists, single stations, and
 * stream lists along with their codec details. Null lists and null stations give null. A null
 * codec gives a null CodecInfo. Each stream is built through its constructor, and the codec is
 * converted separately by ConvertToCoreModel.
 */
using OneApp.Cloud.DTO.Media;
using OneApp.Cloud.DTO.NetRadio;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.NetRadio;


namespace OneApp.Cloud.Extensions;

internal static class NetRadioExtensions
{
    internal static NetRadioSearchResult? Convert(this NetRadioSearchResultDto dto)
    {
        return new NetRadioSearchResult
        {
            TotalCount = dto.TotalCount,
            SkipCount = dto.SkipCount,
            Results = dto.Results.Select(Convert).ToList()
        };
    }

    internal static List<NetRadioInfo> Convert(this List<NetRadioDto> dtos)
    {
        // A null list returns null instead of an empty list.
        return dtos?.Select(x => x.Convert()).ToList();
    }

    internal static NetRadioInfo? Convert(this NetRadioDto dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new NetRadioInfo
        {
            Description = dto.Description,
            ImageDictionary = dto.ImageDictionary,
            Id = dto.Id,
            Order = dto.Order,
            Country = dto.Country,
            Lossless = dto.Lossless,
            Language = dto.Language,
            Popularity = dto.Popularity,
            Title = dto.Title,
            Slogan = dto.Slogan,
            IsAvailable = dto.IsAvailable
        };
    }

    internal static List<NetRadioStreamInfo> FromDto(this List<NetRadioStreamDto> list)
    {
        // The list must be non-null; each stream's fields go to the constructor in order, and its
        // codec is converted separately.
        return list.Select(x => new NetRadioStreamInfo(x.Id, x.Type, x.Url, x.Reliability, ConvertToCoreModel(x.Codec))).ToList();
    }

    internal static CodecInfo ConvertToCoreModel(CodecDto codec)
    {
        // A missing codec gives null, so a stream can exist without codec details.
        return codec == default ? null : new CodecInfo(codec.Name, codec.Bitrate, codec.Sampling, codec.Sampling);
    }

}
