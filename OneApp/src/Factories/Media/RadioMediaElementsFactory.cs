/*
 * Builds a flex-list category from net radio browse results. Selecting an item opens the radio
 * browse subview for that genre on the currently selected product.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Common;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Playback.NetRadio;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.Factories.Media;

public class RadioMediaElementsFactory : MediaCategoryFactoryBase
{
    private readonly IAppManagers _appManagers;

    public RadioMediaElementsFactory(IAppServices appServices, IAppManagers appManagers) : base(appServices)
    {
        _appManagers = appManagers;
    }

    public MediaCategoryViewModelBase CreateFlexCategory(string title, IEnumerable<NetRadioBrowseResult> netRadioCllection)
    {
        List<FlexItemViewModel> flexItems = netRadioCllection.Select(x =>
        {

            // Unlike the other flex factories, the command parameter is the browse result itself,
            // so the command is typed on NetRadioBrowseResult.
            return new FlexItemViewModel(x.Id, x.Name, x)
            {
                Command = new Command<NetRadioBrowseResult>(OnFlexItemSelected),
                CommandParameter = x
            };
        }).ToList();

        return new MediaCategoryFlexListCellViewModel(title, flexItems);
    }
    private void OnFlexItemSelected(NetRadioBrowseResult model)
    {
        var product = _appManagers.ProductManager.SelectedProduct;
        // Without a selected product, the selection does nothing. Otherwise the product's JabberId
        // is passed along with the Genre browse type and the result's name and id.
        if (product != null)
            AppServices.Navigation.NavigateToRadioBrowseSubview(product.ProductInfo.JabberId, BrowseType.Genre, model.Name, model.Id);
    }

}
