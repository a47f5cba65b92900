using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Helpers.Media;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Retriever;
using OneApp.Sources.Tidal.Utilities;
using OneApp.Strings;

namespace OneApp.PageModels.Music;

/// <summary>
/// The <see cref="TidalArtistBioPageViewModel"/> class is responsible for 
/// providing artist bio information in a viewModel.
/// </summary>
public class TidalArtistBioPageViewModel : ContentArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalArtistBioPageViewModel));

    /// <summary>
    /// The key of the artist.
    /// </summary>
    public const string ArtistParameterKey = "ArtistParameterKey";

    private readonly TidalMediaContentRetriever _tidalMediaContentRetriever;
    private readonly IAppServices _appServices;
    private readonly MediaContentTypeNavigator _mediaContentTypeNavigator;
    private string? _artistText;
    private string? _currentArtistId;

    /// <summary>
    /// Constructs a new <see cref="TidalArtistBioPageViewModel"/> class instance.
    /// </summary>
    /// <param name="tidalApi">The <see cref="Lazy{T}"/> <see cref="ITidalApi"/> instance to use.</param>
    /// <param name="appServices">The <see cref="IAppServices"/> instance to use.</param>
    public TidalArtistBioPageViewModel(Lazy<ITidalApi> tidalApi, IAppServices appServices)
    {
        _tidalMediaContentRetriever = new TidalMediaContentRetriever(tidalApi);
        _appServices = appServices;
        _mediaContentTypeNavigator = new MediaContentTypeNavigator(appServices);

        GoToDetailsCommand = new RelayCommand<TidalArtistBioCommandParameter>(HandleBioLink);
    }

    /// <summary>
    /// Gets the text of an artist.
    /// </summary>
    public string ArtistText
    {
        get => _artistText;
        private set => Set(ref _artistText, value);
    }

    /// <summary>
    /// Gets the <see cref="LabelViewModel"/> instance for artist name.
    /// </summary>
    public LabelViewModel ArtistNameLabelVM { get; } = new(isHeader: true);

    /// <summary>
    /// Gets the <see cref="LabelViewModel"/> instance for artist summary.
    /// </summary>
    public LabelViewModel ArtistSummaryLabelVM { get; } = new(isHeader: true);

    /// <summary>
    /// Gets the command for navigating to the details behind a bio link.
    /// </summary>
    public RelayCommand<TidalArtistBioCommandParameter> GoToDetailsCommand { get; }

    /// <inheritdoc />
    protected override async Task OnViewInitializedAsync(IDictionary<string, string>? parameters)
    {
        using (PageLoader.CreateLoadingScope())
        {
            // Throws when the artist parameter is missing or cannot be parsed, so the rest of
            // initialization does not run.
            AppArtist artist = this.ParseNavigationParameterOrThrow<AppArtist>(parameters, ArtistParameterKey);

            // Stored so a bio link that points back to this same artist can go back instead of
            // opening a new page.
            _currentArtistId = artist.Id;

            // Fetch artist bio
            AppArtistBio? artistBio = await _tidalMediaContentRetriever.Details.GetTidalArtistBioAsync(artist.Id);
            if (artistBio is not null)
            {
                // Set artist summary
                ArtistSummaryLabelVM.Text = artistBio.Summary;
                ArtistText = artistBio.Text;
            }
            else
            {
                _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.TidalErrorMessageFailedToRetrieveArtistBio, type: NotificationType.Error));
                _logger.Error("Failed to get artist bio");
            }

            // Set artist name
            ArtistNameLabelVM.Text = artist.Name;
        }
    }

    /// <summary>
    /// Async void because it runs as a command action; a null parameter or any content type other
    /// than the two keys ends in the failure notification.
    /// </summary>
    private async void HandleBioLink(TidalArtistBioCommandParameter? parameters)
    {
        switch (parameters?.ContentType)
        {
            // These strings must match the content type values the bio links carry; matching is
            // case-sensitive.
            case "artistId":
                await HandleArtistIdKey(parameters);
                break;

            case "albumId":
                await HandleAlbumIdKey(parameters);
                break;

            default:
                ShowFailedNotification(FeatureResources.TidalErrorMessageFailedToNavigateToDetails);
                _logger.Error("Failed to navigate to details, Id was empty or didn't match any of the current types");
                break;
        }
    }

    /// <summary>
    /// Handles the artist with the given id.
    /// </summary>
    /// <param name="parameters">The <see cref="TidalArtistBioCommandParameter"/> instance to handle.</param>
    private async Task HandleArtistIdKey(TidalArtistBioCommandParameter parameters)
    {
        AppTidalArtist? artist = await _tidalMediaContentRetriever.Details.GetTidalArtistAsync(parameters.ContentId);

        // The artist is fetched before the same-artist check, so even a link back to this artist
        // fails with a notification if the lookup returns null.
        if (artist is null)
        {
            ShowFailedNotification(FeatureResources.TidalErrorMessageFailedToGetTidalArtist);
            return;
        }

        // A link to the artist already shown returns to the previous page, likely that artist's
        // details, rather than stacking a duplicate page.
        if (parameters.ContentId == _currentArtistId)
        {
            _appServices.Navigation.GoBack(1);
        }
        else
        {
            _mediaContentTypeNavigator.GoToArtistDetails(artist);
        }
    }

    /// <summary>
    /// Handles the album with the given id.
    /// </summary>
    /// <param name="parameters">The <see cref="TidalArtistBioCommandParameter"/> instance to handle.</param>
    private async Task HandleAlbumIdKey(TidalArtistBioCommandParameter parameters)
    {
        AppTidalAlbum? album = await _tidalMediaContentRetriever.Details.GetTidalAlbumAsync(parameters.ContentId);

        // A null album shows a notification and leaves navigation unchanged.
        if (album is null)
        {
            ShowFailedNotification(FeatureResources.TidalErrorMessageFailedToGetTidalAlbum);
            return;
        }

        _mediaContentTypeNavigator.GoToAlbumDetails(album);
    }

    private void ShowFailedNotification(string message)
    {
        _appServices.Notification.ShowNotification(new NotificationMessage(message, type: NotificationType.Error));
    }
}
