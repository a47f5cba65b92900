/*
 * Chooses which media action buttons a playlist details screen shows, and how wide each one is,
 * from three capability flags. The caller passes in the four button view models, and the method
 * returns them in display order with a size for each. Shuffle and play appear in every case, with
 * play last and at least as wide as any other button.
 */
using System.Collections.Generic;
using OneApp.ViewModels.Media.ActionButton;

namespace OneApp.Layouts.Media;

public class PlaylistDetailsMediaButtonsSelector
{
    public List<MediaActionButtonContainerRequest> GetMediaButtonRequests(
        MediaActionButtonViewModel assignSpeakerFavoriteButton,
        MediaActionButtonViewModel addOrRemoveToFavoriteButton,
        MediaActionButtonViewModel shuffleButton,
        MediaActionButtonViewModel playButton,
        bool supportsSpeakerPresets,
        bool supportsFavorites,
        bool supportsAddOrRemoveToFavourite)
    {
        var result = new List<MediaActionButtonContainerRequest>();

        // The speaker-preset button needs supportsSpeakerPresets. The add-or-remove favourite
        // button needs both supportsFavorites and supportsAddOrRemoveToFavourite, so that last
        // flag has no effect when supportsFavorites is false.
        if (supportsSpeakerPresets)
        {
            if (supportsFavorites)
            {
                if (supportsAddOrRemoveToFavourite)
                {
                    // With every feature supported there are four buttons: three Fifth slots and a
                    // TwoFifths play button, so the sizes read as fractions of one full width.
                    result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fifth, assignSpeakerFavoriteButton));
                    result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fifth, addOrRemoveToFavoriteButton));
                    result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fifth, shuffleButton));
                    result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.TwoFifths, playButton));
                }
                else
                {
                    result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, assignSpeakerFavoriteButton));
                    result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, shuffleButton));
                    result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton));
                }
            }
            else
            {
                // Without favourites, the layout matches the presets-without-add-or-remove case
                // above.
                result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, assignSpeakerFavoriteButton));
                result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, shuffleButton));
                result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton));
            }
        }
        else if (supportsFavorites)
        {
            if (supportsAddOrRemoveToFavourite)
            {
                result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, addOrRemoveToFavoriteButton));
                result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, shuffleButton));
                result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton));
            }
            else
            {
                // With neither extra button, shuffle and play split the width in halves, the same
                // as the final else branch.
                result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, shuffleButton));
                result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton));
            }
        }
        else
        {
            result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, shuffleButton));
            result.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton));
        }

        return result;
    }
}
