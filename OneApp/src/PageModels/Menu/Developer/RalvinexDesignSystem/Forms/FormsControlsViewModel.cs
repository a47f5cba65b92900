/*
 * Builds a developer menu page whose rows each open a control demo page through the navigation
 * service. The constructor stores the service, sets the title, then calls SetupMenu, which
 * switches the inherited list to grouped mode, fills two groups of command cells and assigns them
 * to GroupedList. Each RelayCommand wraps a method group on _navigationService.Developer, and the
 * object that method runs on is taken when the command is created, so the service must be stored
 * before SetupMenu runs. The rows are built once and stay fixed for the life of the view model.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

/// <summary>
/// Layout and list display come from ListArchetypeViewModel; this class only supplies the title,
/// the list mode and the grouped rows.
/// </summary>
public class FormsControlsViewModel : ListArchetypeViewModel
{
    /// <summary>
    /// Read only while SetupMenu builds the commands; after that each command keeps its own
    /// delegate and does not read this field again.
    /// </summary>
    private readonly INavigationService _navigationService; 

    /// <summary>
    /// The base constructor runs before this body, so the title and list type set here replace any
    /// values the base sets.
    /// </summary>
    public FormsControlsViewModel(INavigationService navigationService) : base()
    {
        // This has to come before SetupMenu, because building each command reads this field and
        // its Developer property; a null service at that point would throw while the menu is
        // built.
        _navigationService = navigationService;
        
        PageTitle = "MAUI"; 
 
        // Called once, so adding or reordering rows means editing SetupMenu, and the change shows
        // only on a newly created view model.
        SetupMenu();
    }

    /// <summary>
    /// The order of steps matters: first the list mode, then the filled groups, then the single
    /// assignment to GroupedList, so the bound list never shows a partly filled menu.
    /// </summary>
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
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsLabels),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT), 
            new CommandActionCellViewModel(
                title: "Archetypes",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsArchetypes),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT)
        };
        
        // The second argument is shown with the group; new control demo pages should get a row
        // here.
        var controlsGroup = new GroupObservableCollection<ActionCellBaseViewModel>(
            "Controls", 
            "Please add to this list if you create a new control") 
        { 
            new CommandActionCellViewModel(
                title: "Loading spinners",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsLoadingSpinner),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),  
            new CommandActionCellViewModel(
                title: "Information Text",
                command: new RelayCommand(_navigationService.Developer.NavigateToInformationTextExample),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT), 
            new CommandActionCellViewModel(
                title: "Sheets",
                command: new RelayCommand(_navigationService.Developer.NavigateToSheetsOverview),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Grids",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsGrids),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Tab views",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsTabViews),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "List items",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsListItems),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Snackbars",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsSnackbars),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Buttons",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsButtons),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Sliders",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsSliders),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Form fields",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsFormFields),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Cards",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsCards),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Texts",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsTexts),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Button containers",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsButtonContainers),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Animations",
                command: new RelayCommand(_navigationService.Developer.NavigateToRalvinexAnimationsOverview),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT), 
            new CommandActionCellViewModel(
                title: "Player progress view types",
                command: new RelayCommand(_navigationService.Developer.NavigateToPlayerProgressViewTypes),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
            new CommandActionCellViewModel(
                title: "Notifications",
                command: new RelayCommand(_navigationService.Developer.NavigateToFormsNotifications),
                rightImage: ImageType.FF_ICON_CHEVRON_RIGHT),
        };
        
        // Groups appear in the order added: the untitled group first, then Controls.
        var groupList = new GroupListObservableCollection();
        // Worked example: the page shows two rows with no heading, Labels and Archetypes, then
        // sixteen rows under Controls, from Loading spinners to Notifications, for eighteen rows
        // in all.
        groupList.Add(ladder);
        // A row added to controlsGroup shows at the end of Controls unless it is placed earlier in
        // the initializer, because rows keep the order in which they are written.
        groupList.Add(controlsGroup);

        // GroupedList is assigned only after both groups are filled, so the binding sees the
        // complete list at once.
        GroupedList = groupList;
    }
}
