/*
 * Turns app collections into a flex-list category whose items navigate when selected. Each
 * FlexItemViewModel keeps its AppCollection as its data source and passes itself as the command
 * parameter, so OnFlexItemSelected can read the collection back. A collection that only has
 * playlists opens the media API see-more page with its playlist data type, name and path. Any
 * other collection opens the editorial collection page.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Common;
using OneApp.Core.Interfaces.Playback;
using OneApp.Helpers.Media;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Sources.Tidal.Models.Manager.MediaApi;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.Factories.Media;

public class MediaFlexCategoryFactory : MediaCategoryFactoryBase
{
    private readonly IAppServices _appServices;

    public MediaFlexCategoryFactory(IAppServices appServices) : base(appServices)
    {
        _appServices = appServices;
    }

    public MediaCategoryViewModelBase CreateFlexCategory(string title, IEnumerable<AppCollection> appCollections)
    {
        // ToList runs the projection immediately. Each collection therefore gets exactly one view
        // model, with its path as the id and its name as the text.
        List<FlexItemViewModel> flexItems = appCollections.Select(x =>
        {
            FlexItemViewModel flexItemModel = new FlexItemViewModel(x.Collection.Path, x.Collection.Name, x)
            {
                Command = new Command<FlexItemViewModel>(OnFlexItemSelected)
            };

            // This is set after construction because the object initializer cannot refer to the
            // item being created.
            flexItemModel.CommandParameter = flexItemModel;
            return flexItemModel;
        }).ToList();

        return new MediaCategoryFlexListCellViewModel(title, flexItems);
    }

    private void OnFlexItemSelected(FlexItemViewModel model)
    {
        // Items whose data source is not an AppCollection are ignored on selection.
        if (model.DataSource is AppCollection appCollection)
        {
            if (appCollection.OnlyPlaylistsAvailable)
            {
                _appServices.Navigation.Media.NavigateToMediaApiSeeMore(appCollection.PlaylistDataType, appCollection.Collection.Name, appCollection.Collection.Path);
            }
            else
            {
                _appServices.Navigation.Media.NavigateToEditorialCollection(appCollection);
            }
        }
    }
}
