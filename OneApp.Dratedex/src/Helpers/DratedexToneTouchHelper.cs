/*
 * Two extension methods turn sound-mode objects from two different models into ToneTouchPresets.
 * The first copies the mode's id, name and active flag and marks the result as an original preset
 * that can be neither reset nor deleted. The second builds the preset from the mode's ToneTouch
 * values through ToneTouchConfiguration, then sets the active, reset and delete flags itself.
 */
using System;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Models.Sound;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound.ToneTouch;

namespace OneApp.Dratedex.Helpers
{
    /// <summary>
    /// Provides ToneTouch helper methods.
    /// </summary>
    public static class DratedexToneTouchHelper
    {
        /// <summary>
        /// Convert an DRATEDEX sound mode to a ToneTouch preset.
        /// </summary>
        public static ToneTouchPresets ToToneTouchPresets(this SoundMode mode)
        {
            // Both the default name and the display name take the mode's name, so a mode without a
            // name yields empty strings rather than nulls.
            return new ToneTouchPresets
            {
                Id = mode.Id.ToString(),
                DefaultName = mode.Name ?? string.Empty,
                Name = mode.Name ?? string.Empty,
                CanBeReset = false,
                CanBeDeleted = false,
                Original = true,
                IsActive = mode.IsActive
            };
        }

        /// <summary>
        /// Convert an DRATEDEX sound mode to a ToneTouch preset.
        /// </summary>
        public static ToneTouchPresets ToToneTouchPresets(this Api.Zone.Resources.Sound.SoundMode.SoundMode soundMode, bool isActive)
        {
            // A mode with no ToneTouch data is read as a freshly constructed ToneTouch, so the
            // configuration is built from that object's values instead of failing on null.
            var tt = soundMode.ToneTouch ?? new ToneTouch();
            ToneTouchPresets preset = new ToneTouchConfiguration(tt.Gx1, tt.Gx2, tt.Gy1, tt.Gy2, tt.Gz, tt.Enabled).GetTonePreset(soundMode.FriendlyName ?? string.Empty, soundMode.Id.ToString());
            preset.IsActive = isActive;
            // Each flag is true only when the mode can build the matching request; a null reset or
            // delete request leaves the flag false.
            preset.CanBeReset = (soundMode.BuildResetRequest() != null);
            preset.CanBeDeleted = (soundMode.BuildDeleteSoundModeRequest() != null);

            return preset;
        }
    }
}
