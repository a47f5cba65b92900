/*
 * Asks the user to approve handing over control before an access code is generated. The footer's
 * hero button starts disabled. Each checkbox command sets its enabled state to the checkbox value,
 * so the button is usable only while the box is ticked. Pressing the button navigates to the
 * access-code page.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Dispatching;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Menu.Support;

public class MenuGiveControlPageModel : ContentArchetypeViewModel
{
    private readonly Lazy<INavigationService> _navigationService;
    private readonly CheckboxActionCellViewModel _allowControl;

    public MenuGiveControlPageModel(
        Lazy<INavigationService> navigationService)
    {
        PageTitle = FeatureResources.PageTitleAccountControlGiveControl;
        _navigationService = navigationService;
        _allowControl = new CheckboxActionCellViewModel(FeatureResources.GiveControlApprovalText)
        {
            CheckedCommand = new Command<CheckboxActionCellViewModel>(OnCheckedCommand)
        };

        // The false argument creates the hero button disabled, which matches the checkbox starting
        // unticked.
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseHeroButton(FeatureResources.AccessCodeGenerateButtonText, new RelayCommand(OnGenerate),
            false);
    }

    public string Description => FeatureResources.GiveControlDescriptionText;
    public CheckboxActionCellViewModel AllowControl => _allowControl;
    /// <summary>
    /// Resolved on first use, so the navigation service is not created until the button is pressed.
    /// </summary>
    private INavigationService NavigationService => _navigationService.Value;

    private void OnCheckedCommand(CheckboxActionCellViewModel checkbox)
    {
        // Enables the button when ticked and disables it again when unticked.
        FooterViewModel.Hero.IsEnabled = checkbox.Value;
    }

    private void OnGenerate()
    {
        NavigationService.NavigateToAccessCode();
    }
}
