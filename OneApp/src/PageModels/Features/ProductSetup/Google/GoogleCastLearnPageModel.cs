/*
 * Backs the setup page that offers two ways to learn casting: a web guide opened inside the app,
 * or the Google Home app. A footer button moves setup on. Each action is a relay command, exposed
 * as a public property and also wired into one of the two list cells.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Text;
using OneApp.Strings;
using OneApp.Layouts.Archetypes;
using OneApp.Core.Models.Enums;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Utilities.Commands;
using static OneApp.Utilities.Extensions.ObjectExtensions;

namespace OneApp.PageModels.Features.ProductSetup.Google;

public class GoogleCastLearnPageModel : ImageContentArchetypeViewModel
{
    private readonly IExternalAppService _externalAppService;
    private readonly INavigationService _navigationService;

    public GoogleCastLearnPageModel (IExternalAppService externalAppService, INavigationService navigationService)
    {
        PageTitle = FeatureResources.PageTitleGoogleLearnToCast;
        
        _externalAppService = externalAppService.ThrowIfParameterIsNull();
        _navigationService = navigationService.ThrowIfParameterIsNull();

        // The commands are created before the cell view models because each cell is built with its
        // command.
        LearnToCastFromWebCommand = new RelayCommand(LearnToCastFromWeb);
        LearnToCastFromAppCommand = new RelayCommand(LearnToCastFromAppAsync);
        
        LearCastWebViewModel = new MultilineInfoActionCellViewModel(LearnToCastWebTitle, command: LearnToCastFromWebCommand);
        LearnCastAppViewModel = new MultilineInfoActionCellViewModel(LearnToCastTitle, command: LearnToCastFromAppCommand);
        
        FooterViewModel.IsStatic = true;
        // The primary button, labelled Next, runs NoThanks, so leaving this page forward always
        // passes a skip-Google parameter of true to the setup conductor.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, new GuardedRelayCommand(NoThanks));
    }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Forward;

    public RelayCommand LearnToCastFromWebCommand { get; }

    public RelayCommand LearnToCastFromAppCommand { get; }

    public MultilineInfoActionCellViewModel LearCastWebViewModel { get; }

    public MultilineInfoActionCellViewModel LearnCastAppViewModel { get; }

    public string ButtonNextText => FeatureResources.GeneralNext;

    public string LearnToCastWebTitle => FeatureResources.GoogleCastLabelLearnToCastWeb;

    public string LearnToCastTitle => FeatureResources.GoogleCastLabelLearnToCastApp;

    private async void NoThanks() => await SetupConductor.NextComponentAsync(CreateSkipGoogleParameter(true));

    /// <summary>
    /// The command doesn't await the app launch; the async void wrapper lets the call run without
    /// waiting.
    /// </summary>
    private async void LearnToCastFromAppAsync() => await _externalAppService.OpenAppGoogleHomeAppAsync();

    /// <summary>
    /// Opens a fixed US-English cast learning page through the in-app navigation service rather
    /// than the external browser.
    /// </summary>
    private void LearnToCastFromWeb() => _navigationService.NavigateToProductInfoCastWeb("https://www.google.com/intl/en_us/chromecast/built-in/learn/audio/");
}
