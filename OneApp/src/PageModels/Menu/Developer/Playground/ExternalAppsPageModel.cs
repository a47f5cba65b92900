/*
 * Builds a developer playground page listing outside apps in two groups of tappable rows, each of
 * which launches an app. The Google group calls a dedicated method on the external app service for
 * each app. The other group finds an entry in the cast-enabled apps list by a piece of its name
 * and passes that entry's identifier to OpenApp. Rows are built once in the constructor.
 */
using System;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes;

namespace OneApp.PageModels.Menu.Developer.Playground;

public class ExternalAppsPageModel : ListArchetypeViewModel
{
    private readonly IExternalAppService _externalAppService;
    private readonly ICastEnabledAppsList _castEnabledAppsList;

    public ExternalAppsPageModel(IExternalAppService externalAppService, ICastEnabledAppsList castEnabledAppsList)
    {
        ListArchetypeType = ListArchetypeTypesEnum.Links;
        _externalAppService = externalAppService;
        _castEnabledAppsList = castEnabledAppsList;

        // SetupMenu only builds rows around the handlers, and the service fields are read later,
        // when a row is tapped.
        SetupMenu();
    }

    private void SetupMenu()
    {
        var googleAppsSection = new GroupedActionCellsViewModel("Google Apps", []);
        CreateActionViewModel(googleAppsSection, "Google Assistant app", OpenGoogleAssistantAsync);
        CreateActionViewModel(googleAppsSection, "Google Home", OpenGoogleHomeAsync);
        CreateActionViewModel(googleAppsSection, "Google Home device setup", OpenGoogleHomeInDeviceSetup);

        var otherAppsSection = new GroupedActionCellsViewModel("Other apps", []);
        CreateActionViewModel(otherAppsSection, "Amazon Alexa apps", OpenAlexaApp);
        CreateActionViewModel(otherAppsSection, "Spotify app", OpenSpotify);
        CreateActionViewModel(otherAppsSection, "Deezer app", OpenDeezer);
        CreateActionViewModel(otherAppsSection, "Tunein app", OpenTuneIn);
        CreateActionViewModel(otherAppsSection, "PlayMusic app", OpenPlayMusic);

        // Groups appear in the order given here, Google above the others, and rows keep the order
        // in which CreateActionViewModel added them.
        GroupedList = new GroupListObservableCollection<ActionCellBaseViewModel>(
        [
            googleAppsSection,
            otherAppsSection
        ]);
    }

    private async void OpenGoogleAssistantAsync()
    {
        await _externalAppService.OpenAppGoogleAssistantAppAsync();
    }

    private async void OpenGoogleHomeAsync()
    {
        await _externalAppService.OpenAppGoogleHomeAppAsync();
    }

    private async void OpenGoogleHomeInDeviceSetup()
    {
        await _externalAppService.OpenAppGoogleHomeAppForDeviceSetupAsync();
    }

    private async void OpenAlexaApp()
    {
        // The argument is passed as null here, unlike any value chosen from the list.
        await _externalAppService.OpenAppAmazonAlexaAppAsync(null);
    }

    private void OpenSpotify()
    {
        // Takes the first entry in list order whose Name contains the text, and string Contains
        // compares case-sensitively.
        var spotifyApp = _castEnabledAppsList.FirstOrDefault(x => x.Name.Contains("Spotify"));
        _externalAppService.OpenApp(spotifyApp.AppIdentifier);
    }

    private void OpenDeezer()
    {
        var deezerApp = _castEnabledAppsList.FirstOrDefault(x => x.Name.Contains("Deezer"));
        _externalAppService.OpenApp(deezerApp.AppIdentifier);
    }

    private void OpenTuneIn()
    {
        var tuneInApp = _castEnabledAppsList.FirstOrDefault(x => x.Name.Contains("TuneIn"));
        _externalAppService.OpenApp(tuneInApp.AppIdentifier);
    }

    private void OpenPlayMusic()
    {
        // Matches on "Play" alone, so any name containing that text qualifies and the earliest one
        // in the list is opened.
        var playMusicApp = _castEnabledAppsList.FirstOrDefault(x => x.Name.Contains("Play"));
        _externalAppService.OpenApp(playMusicApp.AppIdentifier);
    }

    /// <summary>
    /// Wraps the action in a RelayCommand and appends a row with a right chevron. The other
    /// positional arguments are the same for every row.
    /// </summary>
    private void CreateActionViewModel(GroupedActionCellsViewModel actions, string title, Action action)
    {
        actions.Add(new CommandActionCellViewModel(
            title,
            new RelayCommand(action),
            Core.Models.Images.ImageType.CHEVRON_RIGHT,
            null,
            null,
            null,
            false,
            null,
            null,
            null,
            true));
    }
}
