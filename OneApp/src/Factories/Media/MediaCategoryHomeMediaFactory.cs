/*
 * Builds the home-media category row from a list of media objects and wires up its item and "view
 * all" commands. CreateCategory turns each object into a grid cell through ConvertItems, and each
 * cell gets a command bound to OnItemSelected. It then points the header's see-all button at
 * SeeMoreHomeMedia, with the category itself as the parameter, and enables the button only when
 * isReachable is true. Selecting a track starts playback in the background. Selecting a container
 * stores it in MediaViewParameterCache and opens the details page. See-all stores every item as a
 * DlnaViewModel under the row title and opens the same page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Core.Data.Radio;
using OneApp.Core.Interfaces.Managers;
using static OneApp.Factories.Media.Cells.MainMediaItemCellFactory;
using OneApp.Logging;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Shared.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Data.Error;
using OneApp.Strings;
using OneApp.Utilities.Exceptions.UserPopupException.Exception;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.ViewModels.Media.HomeMedia;

namespace OneApp.Factories.Media;

public class MediaCategoryHomeMediaFactory : MediaCategoryFactoryBase
{
    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;
    private readonly INewMusicManager _musicManager;

    /// <summary>
    /// Errors from background playback and from see-all navigation are logged here under the class
    /// name.
    /// </summary>
    private readonly ILogger _loggerFactory = OneApp.Logging.LoggerFactory.CreateLogger(nameof(MediaCategoryHomeMediaFactory));

    public MediaCategoryHomeMediaFactory(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager)
        : base(appServices)
    {
        _appServices = appServices;
        _appManagers = appManagers;
        _musicManager = musicManager;
    }

    /// <summary>
    /// This is an expression-bodied property, so it is read from the music manager on every access
    /// rather than captured at construction.
    /// </summary>
    private IContentPlaybackExecutor? PlayContentExecutor => _musicManager.ContentExecutor;

    public MediaCategoryHomeMediaCellViewModel CreateCategory(string id, string homeMediaTitle, List<MediaObject> homeMediaObjects, bool isReachable)
    {
        MediaCategoryHomeMediaCellViewModel category = new MediaCategoryHomeMediaCellViewModel(id, homeMediaTitle, isReachable);
        // A null object list gives an empty collection rather than an exception, because
        // ConvertItems skips null input.
        List<MediaHomeMediaCellViewModel> items = ConvertItems(homeMediaObjects);
        category.Items = new System.Collections.ObjectModel.ObservableCollection<MediaHomeMediaCellViewModel>(items);
        category.CategoryHeaderViewModel.SeeAllButtonVM.Text = FeatureResources.GeneralViewAll;
        category.CategoryHeaderViewModel.SeeAllButtonVM.Command = new Command<MediaCategoryHomeMediaCellViewModel>(SeeMoreHomeMedia);
        // Passing the category itself lets the shared SeeMoreHomeMedia handler read this row's
        // items and title.
        category.CategoryHeaderViewModel.SeeAllButtonVM.CommandParameter = category;
        // When the source is unreachable, the row is still built and shown, but see-all cannot be
        // pressed.
        category.CategoryHeaderViewModel.SeeAllButtonVM.IsEnabled = isReachable;
        return category;
    }

    /// <summary>
    /// Returns a new list in input order, or an empty list when the input is null. Each cell gets
    /// its own command instance that calls OnItemSelected.
    /// </summary>
    public List<MediaHomeMediaCellViewModel> ConvertItems(List<MediaObject> homeMediaObjects)
    {
        List<MediaHomeMediaCellViewModel> items = new List<MediaHomeMediaCellViewModel>();

        if (homeMediaObjects != null)
        {
            foreach (MediaObject homeMediaObject in homeMediaObjects)
            {
                MediaHomeMediaCellViewModel item = MiscCellFactory.ConvertHomeMediaToGridItemCell(homeMediaObject, new Command<MediaHomeMediaCellViewModel>(OnItemSelected));
                items.Add(item);
            }
        }

        return items;
    }

    private void OnItemSelected(MediaHomeMediaCellViewModel model)
    {
        // The track test comes first. A data source that is neither ITrack nor MediaContainer
        // makes the tap do nothing.
        if (model.DataSource is OneApp.Core.Interfaces.Playback.ITrack dlnaTrack)
        {
            // The track is inserted as play-now without blocking the UI. A failure is only logged,
            // and the user sees no error here.
            BackgroundTask.RunNonBlocking(PlayContentExecutor.PlayDlnaTrackAsync(dlnaTrack, Core.Models.Enums.ContentPlaybackActionTypeEnum.InsertAsPlayNow), exc =>
            {
                _loggerFactory.Error(exc, "Media playback failed");
            });
        }
        else if (model.DataSource is MediaContainer mediaObject)
        {
            // Navigate to inner page
            MediaViewParameterCache.DlnaFolderPageTransition(mediaObject);
            // The cache is written before navigating so the details page can read the chosen
            // container.
            _appServices.Navigation.Media.NavigateToHomeMediaDetailsPage();
        }
    }

    private void SeeMoreHomeMedia(MediaCategoryHomeMediaCellViewModel category)
    {
        try
        {
            // Each cell's DataSource is cast to MediaObject and wrapped in a DlnaViewModel tagged
            // HomeMedia with that object's content URI. If any data source is not a MediaObject,
            // the cast throws. The catch below logs it, and no navigation happens.
            var list = category.Items.Cast<MediaHomeMediaCellViewModel>().ToList().Select(x => x.DataSource).ToList().Cast<MediaObject>().ToList().Select(x => new DlnaViewModel(x, HomeContentCategory.HomeMedia, _musicManager, x.ContentUri)).ToList();
            MediaViewParameterCache.ContentPageTransition(category.CategoryHeaderViewModel.Title, list);

            _appServices.Navigation.Media.NavigateToHomeMediaDetailsPage();
        }
        catch (Exception exc)
        {
            // The exception is swallowed after logging, so the user stays on the current page.
            _loggerFactory.Error(exc, "Failed seeing more media");
        }
    }
}
