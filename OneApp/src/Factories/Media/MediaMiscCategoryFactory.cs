/*
 * Builds a flex-list category from Deezer editorials. Each item uses the editorial's numeric id,
 * as text, as its id and keeps the wrapper as its data source. Selecting an item opens that
 * editorial's Deezer collection.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Common;
using OneApp.Core.Interfaces.Playback;
using OneApp.Sources.Deezer.Models;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.Factories.Media;

public class MediaMiscCategoryFactory : MediaCategoryFactoryBase
{
    public MediaMiscCategoryFactory(IAppServices appServices) : base(appServices) { }

    public MediaCategoryViewModelBase CreateFlexCategory(string title, IEnumerable<IContentItem> editorials)
    {
        List<FlexItemViewModel> flexItems = editorials.Select(x =>
        {
            if (x is AppDeezerEditorial editorial)
            {
                FlexItemViewModel flexItemModel = new FlexItemViewModel(editorial.Editorial.Id.ToString(), editorial.Editorial.Name, x)
                {
                    Command = new Command<FlexItemViewModel>(OnFlexItemSelected)
                };

                flexItemModel.CommandParameter = flexItemModel;
                return flexItemModel;
            }

            // Any item that is not an editorial throws here. Because ToList runs the projection
            // right away, the exception leaves CreateFlexCategory and no category is returned.
            throw new System.ArgumentException("Content item is not of type Editorial");
        }).ToList();

        return new MediaCategoryFlexListCellViewModel(title, flexItems);
    }

    private void OnFlexItemSelected(FlexItemViewModel model)
    {
        if (model.DataSource is AppDeezerEditorial editorial)
        {
            // The wrapper's Id is passed together with the cell's text, which is the editorial
            // name set when the item was created.
            AppServices.Navigation.Media.NavigateToDeezerEditorialCollection(editorial.Id, model.Text);
        }
    }
}
