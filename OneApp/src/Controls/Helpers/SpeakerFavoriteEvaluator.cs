/*
 * Finds which speaker preset holds the current playlist and shows that slot's favorite icon on a
 * toggle button. SetCurrentPresetButton finds the preset, then SetFavoriteButtonState applies the
 * icon from GetFavoriteIcon and turns the toggle on.
 */
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Preset;
using OneApp.ViewModels.Media.ActionButton;

namespace OneApp.Controls.Helpers;

public static class SpeakerFavoriteEvaluator
{
    public static ImageType GetFavoriteIcon(PresetKey presetKey)
    {
        return presetKey switch
        {
            PresetKey.Play1 => ImageType.favorite_1,
            PresetKey.Play2 => ImageType.favorite_2,
            PresetKey.Play3 => ImageType.favorite_3,
            PresetKey.Play4 => ImageType.favorite_4,
            _ => ImageType.favorite_3
        };
    }

    public static void SetCurrentPresetButton(MediaActionToggleButtonViewModel assignSpeakerFavoriteButton, Dictionary<PresetKey, PresetData>? presets, AppPlaylist? playlist)
    {
        // This is a substring test: the playlist id only has to appear inside the preset's
        // PlaylistUri. A null playlist or null id matches nothing.
        var currentPreset = presets?.FirstOrDefault(x => playlist?.Id is not null && x.Value?.PlaylistUri?.Contains(playlist.Id) == true);

        // Rejects both a null presets dictionary and the default pair that FirstOrDefault yields
        // when nothing matches. In either case the button is left as it was.
        if (currentPreset is { Value: not null })
        {
            SetFavoriteButtonState(assignSpeakerFavoriteButton, currentPreset.Value.Key);
        }
    }

    public static void SetFavoriteButtonState(MediaActionToggleButtonViewModel assignSpeakerFavoriteButton, PresetKey presetKey)
    {
        var currentIcon = GetFavoriteIcon(presetKey);
        assignSpeakerFavoriteButton.UpdateButtonImageTypes(currentIcon, currentIcon);
        assignSpeakerFavoriteButton.IsToggled = true;
    }
}
