/*
 * Builds the list for a developer menu page of layout archetype examples. The constructor sets the
 * title and fills ActionList once with six chevron cells. Each cell is bound to a RelayCommand
 * that opens one example page through the developer navigation service. Five cells navigate
 * straight away. The list cell first shows an options sheet and navigates only when the sheet
 * returns a selection, passing the chosen enum value on.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Interfaces;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes;
using System.Collections.ObjectModel;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

internal class FormsArchetypesViewModel : ListArchetypeViewModel
{
    private readonly IAppServices _appServices;
    private readonly ISheetManager _sheetManager;
    
    public FormsArchetypesViewModel(IAppServices appServices, ISheetManager sheetManager)
        : base()
    {
        PageTitle = "Archetypes";
        _appServices = appServices;
        _sheetManager = sheetManager;
        // Building the list needs no injected service; the commands reach _appServices only when
        // they are executed.
        GenerateList();
    }

    private void GenerateList()
    {
        // Cells are gathered in a local collection and assigned to ActionList in one step at the
        // end, rather than added to ActionList one by one.
        var actionList = new ObservableCollection<ActionCellBaseViewModel>();
        
        ActionCellBaseViewModel basicButtonCell = new CommandActionCellViewModel(
            title: "Fixed",
            command: new RelayCommand(NavigateToBigTitle),
            rightImage: OneApp.Core.Models.Images.ImageType.FF_ICON_CHEVRON_RIGHT);  
        
        ActionCellBaseViewModel imageContentButtonCell = new CommandActionCellViewModel(
            title: "Image content",
            command: new RelayCommand(NavigateToImageContent),
            rightImage: OneApp.Core.Models.Images.ImageType.FF_ICON_CHEVRON_RIGHT);
        
        ActionCellBaseViewModel textContentButtonCell = new CommandActionCellViewModel(
            title: "Image text",
            command: new RelayCommand(NavigateToTextContent),
            rightImage: OneApp.Core.Models.Images.ImageType.FF_ICON_CHEVRON_RIGHT);
        
        ActionCellBaseViewModel videoContentButtonCell = new CommandActionCellViewModel(
            title: "Video content",
            command: new RelayCommand(NavigateToVideoContent),
            rightImage: OneApp.Core.Models.Images.ImageType.FF_ICON_CHEVRON_RIGHT);
            
        ActionCellBaseViewModel listArchetypeButtonCell = new CommandActionCellViewModel(
            title: "Action cell list",
            command: new RelayCommand(NavigateToList),
            rightImage: OneApp.Core.Models.Images.ImageType.FF_ICON_CHEVRON_RIGHT);
        
        ActionCellBaseViewModel scrollContentButtonCell = new CommandActionCellViewModel(
            title: "Content",
            command: new RelayCommand(NavigateToScroll),
            rightImage: OneApp.Core.Models.Images.ImageType.FF_ICON_CHEVRON_RIGHT);

        // The order of these Add calls fixes the order of items in ActionList.
        actionList.Add(basicButtonCell);
        actionList.Add(imageContentButtonCell);
        actionList.Add(textContentButtonCell);
        actionList.Add(videoContentButtonCell);
        actionList.Add(listArchetypeButtonCell);
        actionList.Add(scrollContentButtonCell);
	
	    ActionList = actionList;
    }

    private void NavigateToBigTitle()
    {
        _appServices.Navigation.Developer.NavigateToArchetypeBigTitleExample();
    }

    private void NavigateToImageContent()
    {
        _appServices.Navigation.Developer.NavigateToArchetypeImageContentExample();  
    }
    
    private void NavigateToVideoContent()
    {
        _appServices.Navigation.Developer.NavigateToArchetypeVideoContentExample();
    }

    /// <summary>
    /// This is async void because RelayCommand takes a synchronous action, so the command starts
    /// the method and does not wait for the sheet to finish.
    /// </summary>
    private async void NavigateToList()
    {
        // Each option pairs the label shown in the sheet with the enum value returned as Data when
        // that option is chosen.
        var options = new List<Controls.ViewModels.Sheets.SheetOption<ListArchetypeTypesEnum>>
        {
            new("Normal list", ListArchetypeTypesEnum.Normal),
            new("Grouped list", ListArchetypeTypesEnum.Grouped),
            new("Radio list", ListArchetypeTypesEnum.Radio),
            new("Grouped radio list", ListArchetypeTypesEnum.GroupedRadio),
        };

        var sheetSettings = new Controls.ViewModels.Sheets.ListOfOptionsSheetModel<ListArchetypeTypesEnum>("Pick list", options);

        // The generic argument must match the option type, so the result carries a
        // ListArchetypeTypesEnum.
        var selectedOption = await
            _sheetManager.DisplayListOfOptionsSheetAsync<ListArchetypeTypesEnum>(sheetSettings);
        
        // A null result leaves the page where it is. Otherwise Data picks the example; for
        // instance, "Grouped list" yields ListArchetypeTypesEnum.Grouped.
        if (selectedOption != null)
        {
            _appServices.Navigation.Developer.NavigateToArchetypeListContentExample(selectedOption.Data);
        }
    }

    private void NavigateToScroll()
    {
        _appServices.Navigation.Developer.NavigateToArchetypeScrollContentExample();
    }
    
    private void NavigateToTextContent()
    {
        _appServices.Navigation.Developer.NavigateToArchetypeTextContentExample();
    }
}
