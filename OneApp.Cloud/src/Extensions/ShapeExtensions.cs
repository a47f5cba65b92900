/*
 * Converts a shape configuration DTO tree from the cloud into core shape models. It descends from
 * the configuration into its tiles, each tile's optional sound settings and their sound modes,
 * plus an optional EQ filter. Every converter is an overload named Convert, so Select(Convert) and
 * Convert(dto.Configuration) pick the overload by the argument's static type. Text enum fields are
 * parsed leniently, so an unknown tile type or status does not abort the conversion.
 */
using System;
using System.Linq;
using OneApp.Cloud.DTO.Product.Shape;
using OneApp.Core.Enums.JalnoRoShape;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Shape;

namespace OneApp.Cloud.Extensions
{
    internal static class ShapeExtensions
    {
        public static ShapeConfiguration Convert(this ShapeConfigurationDto dto)
        {
            // A null configuration yields null, which lets the assignment-result converter handle
            // a result that has no configuration attached.
            if (dto == null)
            {
                return null;
            }

            return new ShapeConfiguration
            {
                Id = dto.Id,
                Name = dto.Name,
                Created = dto.Created,
                Updated = dto.Updated,
                Locked = dto.Locked,
                SettingsUpdated = dto.SettingsUpdated,
                CountTiles = dto.CountTiles,
                CountAmplifierTiles = dto.CountMasterTiles,
                CountSpeakerTiles = dto.CountSpeakerTiles,
                EarHeight = dto.EarHeight,
                ShapeImage = dto.ShapeImage,
                Tiles = dto.Tiles.Select(Convert).ToArray(),
                EqFilter = dto.EqFilter?.Convert(),
                ReadOnlyToken = dto.ReadOnlyToken,
                ReadWriteToken = dto.ReadWriteToken
            };
        }

        public static ShapeConfigurationAssignmentResult Convert(this ShapeConfigurationAssignmentResultDto dto)
        {
            // Unlike tile types, this parse is case-sensitive and its result is ignored. A null or
            // unmatched status leaves the enum's default value, while a numeric string such as "7"
            // parses to that number even if no member has it.
            Enum.TryParse(dto.Status, out ShapeConfigurationAsignmentProductStatus status);
            return new ShapeConfigurationAssignmentResult
            {
                Status = status,
                Configuration = Convert(dto.Configuration)
            };
        }

        public static ShapeEqFilter Convert(this ShapeEqFilterDto dto)
        {
            return new ShapeEqFilter
            {
                BassGain = dto?.BassGain ?? double.NaN,
                RoomEqFilter = dto?.RoomEqFilter
            };
        }

        public static ShapeTile Convert(this ShapeTileDto dto)
        {
            // Tile types are matched ignoring case; unknown values become Unknown instead of failing
            // the whole layout.
            if (!Enum.TryParse(dto.Type, true, out ShapeTileType type))
            {
                type = ShapeTileType.Unknown;
            }

            return new ShapeTile
            {
                FriendlyName = dto.FriendlyName,
                Type = type,
                CoordinateX = dto.CoordinateX,
                CoordinateY = dto.CoordinateY,
                Color = dto.Color,
                SoundSettings = dto.SoundSettings?.Convert()
            };
        }

        public static ShapeSoundSettings Convert(this ShapeSoundSettingsDto dto)
        {
            return new ShapeSoundSettings
            {
                AmplifierTileIndex = dto.AmplifierTileIndex,
                SpeakerTileIndex = dto.SpeakerTileIndex,
                WooferCalibration = dto.WooferCalibration,
                TwCalibration = dto.TwCalibration,
                SoundModes = dto.SoundModes.Select(Convert).ToArray()
            };
        }

        public static ShapeSoundMode Convert(this ShapeSoundModeDto dto)
        {
            return new ShapeSoundMode
            {
                Name = dto.Name,
                LeftGain = dto.LeftGain,
                RightGain = dto.RightGain,
                LeftDelay = dto.LeftDelay,
                RightDelay = dto.RightDelay
            };
        }
    }
}
