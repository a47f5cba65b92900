/*
 * Chooses which playlist action buttons to show, and how wide each should be, from three
 * capability flags. Shuffle and play are in every result, with play always last. The
 * speaker-preset button is added only when presets are supported. The add-or-remove-favourite
 * button is added only when both favourites and add-or-remove are supported.
 */
using System.Collections.Generic;
using OneApp.ViewModels.Media.ActionButton;

namespace OneApp.Views.Media.Cells.Selectors
{
    public class PlaylistDetailsMediaButtonsSelector
    {
        /// <summary>
        /// Returns a new list on each call, ordered left to right; the container places buttons in
        /// exactly this order.
        /// </summary>
        public List<MediaActionButtonContainerRequest> GetMediaButtonRequests(MediaActionButtonViewModel assignSpeakerFavoriteButton, MediaActionButtonViewModel addOrRemoveToFavoriteButton, MediaActionButtonViewModel shuffleButton, MediaActionButtonViewModel playButton, bool supportsSpeakerPresets, bool supportsFavorites, bool supportsAddOrRemoveToFavourite)
        {
            var buttons = new List<MediaActionButtonContainerRequest>();
            if (supportsSpeakerPresets)
            {
                if (supportsFavorites)
                {
                    // All three flags set gives four buttons: preset, favourite and shuffle at a
                    // fifth each, and play at two fifths.
                    if (supportsAddOrRemoveToFavourite)
                    {
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fifth, assignSpeakerFavoriteButton));
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fifth, addOrRemoveToFavoriteButton));
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fifth, shuffleButton));
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.TwoFifths, playButton));
                    }
                    else
                    {
                        // Without add-or-remove support the favourite button is dropped, giving
                        // the same result as the no-favourites branch below.
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, assignSpeakerFavoriteButton));
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, shuffleButton));
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton));
                    }
                }
                else
                {
                    buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, assignSpeakerFavoriteButton));
                    buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, shuffleButton));
                    buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton));
                }
            }
            else
            {
                // The add-or-remove flag only matters when favourites are supported; otherwise it
                // is ignored.
                if (supportsFavorites)
                {
                    if (supportsAddOrRemoveToFavourite)
                    {
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, addOrRemoveToFavoriteButton));
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Fourth, shuffleButton));
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton));
                    }
                    else
                    {
                        // Only shuffle and play remain, split into halves; this matches the
                        // no-favourites branch below.
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, shuffleButton));
                        buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton));
                    }
                }
                else
                {
                    buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, shuffleButton));
                    buttons.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButton));
                }
            }

            return buttons;
        }
    }
}
