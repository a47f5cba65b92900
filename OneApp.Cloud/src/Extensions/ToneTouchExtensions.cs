/*
 * Converts Tone Touch presets in both directions between the core ToneTouchList and ToneTouchData
 * models and the cloud's preset DTOs. The list converters map each preset through the per-preset
 * ToDto or FromDto. Every converter returns null for a null input instead of throwing.
 */
using System.Linq;
using OneApp.Cloud.DTO.Product.ToneTouch;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.ToneTouch;

namespace OneApp.Cloud.Extensions
{
    internal static class ToneTouchExtensions
    {
        internal static ToneTouchDataDto ToDto(this ToneTouchList toneTouchList)
        {
            if (toneTouchList == null)
            {
                return null;
            }

            return new ToneTouchDataDto
            {
                ToneTouchPresets = toneTouchList.ToneTouchPresets.Select(x => x.ToDto()).ToList()
            };
        }

        internal static ToneTouchList FromDto(this ToneTouchDataDto toneTouchDataDto)
        {
            if (toneTouchDataDto == null)
            {
                return null;
            }

            return new ToneTouchList
            {
                ToneTouchPresets = toneTouchDataDto.ToneTouchPresets.Select(x => x.FromDto()).ToList()
            };
        }

        internal static ToneTouchPresetDto ToDto(this ToneTouchData toneTouchData)
        {
            if (toneTouchData == null)
            {
                return null;
            }


            return new ToneTouchPresetDto
            {
                DefaultPresetName = toneTouchData.DefaultPresetName,
                Direction = (int) toneTouchData.Direction,
                Equalizer = toneTouchData.Equalizer,
                Index = toneTouchData.Index,
                Name = toneTouchData.Name,
                X = toneTouchData.X,
                Y = toneTouchData.Y,
                Z = toneTouchData.Z
            };
        }

        internal static ToneTouchData FromDto(this ToneTouchPresetDto toneTouchDto)
        {
            if (toneTouchDto == null)
            {
                return null;
            }


            return new ToneTouchData()
            {
                Id = toneTouchDto.Name,
                DefaultPresetName = toneTouchDto.DefaultPresetName,
                Direction = (DirectivityState)toneTouchDto.Direction,
                Equalizer = toneTouchDto.Equalizer,
                Index = toneTouchDto.Index,
                Name = toneTouchDto.Name,
                X = (float)toneTouchDto.X,
                Y = (float)toneTouchDto.Y,
                Z = (float)toneTouchDto.Z
            };
        }
    }
}
