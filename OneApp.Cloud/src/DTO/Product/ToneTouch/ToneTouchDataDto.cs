/*
 * Wraps the JSON "presets" array as a list of ToneTouchPresetDto items.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product.ToneTouch;

internal class ToneTouchDataDto
{
    [JsonPropertyName("presets")]
    public List<ToneTouchPresetDto> ToneTouchPresets { get; set; }
}
