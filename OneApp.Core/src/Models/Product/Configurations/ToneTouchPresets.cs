/*
 * Models a tone touch sound preset. Name, id, coordinates and equalizer bands are mapped from
 * JSON, alongside state such as deletability, activity, direction and extra sound features.
 * MozartSoundFeatures groups optional sound settings, where each value may be left null.
 */
using OneApp.Syrotec.Managers.Equalizer;
using OneApp.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product.Configurations
{
    public class ToneTouchPresets : IHaveIxsavexCoordinates
    {
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;

        [JsonPropertyName("default_name")]
        public string DefaultName { get; set; }

        [JsonPropertyName("preset_id")]
        public string Id { get; set; } = string.Empty;

        [JsonPropertyName("x")]
        public float X { get; set; }

        [JsonPropertyName("y")]
        public float Y { get; set; }

        [JsonPropertyName("z")]
        public float Z { get; set; }

        /// <summary>
        /// Each coordinate is rounded to two decimals on its own line; for example, an X of 0.123
        /// shows as "X:0.12".
        /// </summary>
        public string CoordinatesDisplay => $"X:{Math.Round(X, 2)}\nY:{Math.Round(Y, 2)}\nZ:{Math.Round(Z, 2)}";

        [JsonPropertyName("equalizer")]
        public List<int> Equalizer { get; set; }

        public bool CanBeDeleted { get; set; }

        public bool CanBeReset { get; set; }

        /// <summary>
        /// A null Equalizer yields a new empty list, so callers never receive null here. Each read
        /// builds its result again.
        /// </summary>
        public List<int> ScaledEqualizer => Equalizer?.ScaleToUIValues() ?? new List<int>();

        public bool Original { get; set; }

        public bool IsActive { get; set; }

        public DirectivityState Direction { get; set; }

        public int PowerLinkPreset { get; set; }

        public MozartSoundFeatures MozartSoundFeatures { get; set; }

        public bool IsMultiChannel { get; set; }
    }

    public class MozartSoundFeatures
    {
        /// <summary>
        /// Every setting here is nullable, so it stays null unless it is assigned.
        /// </summary>
        public int? Balance { get; set; }
        public int? SpeechEnhance { get; set; }
        public int? Fader { get; set; }
        public int? SpatialSurround { get; set; }
        public int? SpatialHeight { get; set; }
        public int? SpatialWidth { get; set; }
        public int? SpatialEnvelopment { get; set; }
        public int? Compression { get; set; }
        public bool? BaseManagementEnabled { get; set; }
    }
}
