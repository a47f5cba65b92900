/*
 * Builds the message and icon shown when a collection has no saved items of a given media type.
 * SetupEmptyStateDataType picks an image and two lowercase nouns for the type. It then fills a
 * localized template with those nouns and puts the result into the label.
 */
using OneApp.Controls.ViewModels.Custom;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Extensions;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Sources.Shared.Models;
using OneApp.Strings;

namespace OneApp.ViewModels.Media;

public class EmptyMyCollectionStateControlViewModel: ControlViewModelBase
{
		public LabelViewModel EmptyStateLabelVM { get; } = new LabelViewModel();
    public CustomImageViewModel EmptyStateImage { get; } = new CustomImageViewModel();

    public EmptyMyCollectionStateControlViewModel()
    {
    }

    public void SetupEmptyStateDataType(MediaDataTypesEnum mediaDataType)
    {
        var artifact = string.Empty;
        var plural = string.Empty;
        // This is the default second format argument. Only the artist case replaces it, using the
        // Plus resource instead of the Heart one.
        var plusString = FeatureResources.HeaderLabelHeart.ToLower();

        switch (mediaDataType)
        {
            case MediaDataTypesEnum.Track:
            case MediaDataTypesEnum.TrackDeezer:
                EmptyStateImage.ImageType = ImageType.MusicNote;
                artifact = FeatureResources.GeneralTrack.ToLower();
                plural = FeatureResources.HeaderLabelTracks.ToLower();
                break;
            case MediaDataTypesEnum.Album:
            case MediaDataTypesEnum.AlbumDeezer:
                EmptyStateImage.ImageType = ImageType.AlbumCircle;
                artifact = FeatureResources.HeaderLabelAlbum.ToLower();
                plural = FeatureResources.HeaderLabelAlbums.ToLower();
                break;
            case MediaDataTypesEnum.Artist:
            case MediaDataTypesEnum.ArtistDeezer:
                EmptyStateImage.ImageType = ImageType.Artist;
                artifact = FeatureResources.HeaderLabelArtist.ToLower();
                plural = FeatureResources.HeaderLabelArtists.ToLower();
                plusString = FeatureResources.HeaderLabelPlus.ToLower();
                break;
            case MediaDataTypesEnum.Playlist:
            case MediaDataTypesEnum.PlaylistRadio:
            case MediaDataTypesEnum.PlaylistDeezer:
                EmptyStateImage.ImageType = ImageType.Playlist;
                artifact = FeatureResources.GeneralPlaylist.ToLower();
                plural = FeatureResources.HeaderLabelPlaylists.ToLower();
                break;
            case MediaDataTypesEnum.Mix:
                EmptyStateImage.ImageType = ImageType.MixCircle;
                artifact = FeatureResources.HeaderLabelMix.ToLower();
                plural = FeatureResources.HeaderLabelMixes.ToLower();
                break;
            // These types leave the image type unchanged and both nouns empty, so the matching
            // template slots are filled with empty strings.
            case MediaDataTypesEnum.Radio:
            case MediaDataTypesEnum.Unknown:
            case MediaDataTypesEnum.Podcast:
            case MediaDataTypesEnum.Audiobook:
                break;
        }

        // Break keywords in the template are turned into new lines first. The arguments are then
        // passed in the order plural, plusString, artifact.
        EmptyStateLabelVM.Text = FeatureResources.TidalMyCollectionEmptyStateText.ReplaceBreakKeywordsWithNewLines().SafeFormat(plural, plusString, artifact);
    }
}
