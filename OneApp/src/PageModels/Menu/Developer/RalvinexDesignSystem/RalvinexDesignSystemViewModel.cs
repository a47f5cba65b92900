/*
 * Builds the entry menu of the design system tool as a grouped list with a "Design system" group
 * (Images, Lotties, Product Assets, Colours) followed by a "Platform" group (MAUI). Each row's
 * command calls one navigation method on the developer navigation service.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using System.Collections.Generic;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;

public class RalvinexDesignSystemViewModel : ListArchetypeViewModel
{
    #region Private variables

    private readonly INavigationService _navigationService;

    #endregion Private variables

    public RalvinexDesignSystemViewModel(INavigationService navigationService)
    {
        ListArchetypeType = ListArchetypeTypesEnum.GroupedList;
        PageTitle = "Ralvinex Design System";

        // SetupMenu runs before _navigationService is assigned; this works because the commands
        // read the field only when a row is tapped.
        SetupMenu();

        _navigationService = navigationService;
    }

    #region Private methods

    private void SetupMenu()
    {
        var groupedActionCellsViewModel = new GroupedActionCellsViewModel("Platform", new List<ActionCellBaseViewModel>())
        {
            new CommandActionCellViewModel("MAUI", new RelayCommand(NavigateToForms))
        };

        var items = new GroupedActionCellsViewModel("Assets", new List<ActionCellBaseViewModel>())
        {
            new CommandActionCellViewModel("Images", new RelayCommand(NavigateToImages)),
            new CommandActionCellViewModel("Lotties", new RelayCommand(NavigateToLotties)),
            new CommandActionCellViewModel("Product Assets", new RelayCommand(NavigateToProductAssets)),
            new CommandActionCellViewModel("Colours", new RelayCommand(NavigateToColors)),
        };


        // The order of the groups here sets the on-screen order, so "Design system" appears above
        // "Platform".
        GroupedList = new GroupListObservableCollection<ActionCellBaseViewModel>
        {
            new GroupObservableCollection<ActionCellBaseViewModel>("Design system", items),
            new GroupObservableCollection<ActionCellBaseViewModel>("Platform", groupedActionCellsViewModel)
        };
    }

    private void NavigateToForms()
    {
        _navigationService.Developer.NavigateToFormsControls();
    }

    private void NavigateToProductAssets()
    {
        _navigationService.Developer.NavigateToProductListForAssets();
    }

    private void NavigateToColors()
    {
        _navigationService.Developer.NavigateToColors();
    }

    #endregion Private methods
    private void NavigateToImages()
    {
        _navigationService.Developer.NavigateToImages();
    }

    private void NavigateToLotties()
    {
        _navigationService.Developer.NavigateToLotties();
    }
}
