/*
 * Confirms that a support message was sent: it shows a thanks label and a Done button that returns
 * the user to the main tab.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Menu.Support;

public class MenuSendUsAMessageThankYouPageModel : ContentArchetypeViewModel
{
    private readonly Lazy<INavigationService> _navigationService;

    public MenuSendUsAMessageThankYouPageModel(Lazy<INavigationService> navigationService)
    {
        PageTitle = FeatureResources.PageTitleSupportThankYou;
        _navigationService = navigationService;
        
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.SupportThankYouButtonDone, new RelayCommand(Done));

        DescriptionVM = new LabelViewModel(true)
        {
            Text = FeatureResources.SupportThankYouLabelThanks
        };
    }

    public LabelViewModel DescriptionVM { get; }

    /// <summary>
    /// Navigating without history means the user cannot go back to the message form.
    /// </summary>
    private void Done()
    {
        _navigationService.Value.NavigateToMainTabNoHistory();
    }
}
