using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsControlsViewModel : ListArchetypeViewModel
{
    private readonly INavigationService _navigationService; 

    public FormsControlsViewModel(INavigationService navigationService) : base()
    {
        _navigationService = navigationService;
        
        PageTitle = "MAUI"; 
 
        SetupMenu();
    }

    private void SetupMenu()
    {
        // Grouped must be set here because this page fills GroupedList, not ActionList.
        ListArchetypeType = ListArchetypeTypesEnum.Grouped;

        // The first group has an empty header, so its rows show above the titled Controls group
        // with no heading.
        var ladder = new GroupObservableCollection<ActionCellBaseViewModel>(string.Empty)
        { 
            new CommandActionCellViewModel(
                title: "Labels",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsLabels),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true), 
            new CommandActionCellViewModel(
                title: "Archetypes",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsArchetypes),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true)
        };
        
        // The second argument is shown with the group; new control demo pages should get a row
        // here.
        var controlsGroup = new GroupObservableCollection<ActionCellBaseViewModel>(
            "Controls", 
            "Please add to this list if you create a new control") 
        { 
            new CommandActionCellViewModel(
                title: "Loading spinners",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsLoadingSpinner),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),  
            new CommandActionCellViewModel(
                title: "Information Text",
                action: new RelayCommand(_navigationService.Developer.NavigateToInformationTextExample),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true), 
            new CommandActionCellViewModel(
                title: "Sheets",
                action: new RelayCommand(_navigationService.Developer.NavigateToSheetsOverview),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Grids",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsGrids),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Tab views",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsTabViews),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "List items",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsListItems),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Snackbars",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsSnackbars),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Buttons",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsButtons),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Sliders",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsSliders),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Form fields",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsFormFields),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Cards",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsCards),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Texts",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsTexts),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Button containers",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsButtonContainers),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Animations",
                action: new RelayCommand(_navigationService.Developer.NavigateToRalvinexAnimationsOverview),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true), 
            new CommandActionCellViewModel(
                title: "Player progress view types",
                action: new RelayCommand(_navigationService.Developer.NavigateToPlayerProgressViewTypes),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
            new CommandActionCellViewModel(
                title: "Notifications",
                action: new RelayCommand(_navigationService.Developer.NavigateToFormsNotifications),
                startImage: ImageType.FF_ICON_CHEVRON_RIGHT,
                shouldShowEndImage: true),
        };
        
        // Groups appear in the order added: the untitled group first, then Controls.
        var groupList = new GroupListObservableCollection();
        groupList.Add(ladder);
        groupList.Add(controlsGroup);

        // GroupedList is assigned only after both groups are filled, so the binding sees the
        // complete list at once.
        GroupedList = groupList;
    }
}
