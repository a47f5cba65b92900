/*
 * Backs the page where the user picks a voice assistant for a BLE portable audio product, with
 * Google Assistant preselected and the built-in assistant as the alternative. The footer buttons
 * either skip to the next setup component or open the Google Assistant app, after which the
 * product is disconnected. NavigateCommand writes the choice to the product as a voice assistant
 * status, opens the assistant app when Google was chosen, and advances setup. Product access goes
 * through SetupConductor.Parameters and is skipped when those are not SetupParameters.
 */
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Strings;
using OneApp.Layouts.Archetypes;
using OneApp.Utilities.Extensions;
using OneApp.SharedPortableAudio.Interfaces;
using System;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;

namespace OneApp.PageModels.Features.ProductSetup.Google;
public class ReadyForGoogleAssistantViewModel: FixedArchetypeModel
{
    private IExternalAppService _externalAppService;
    private List<VoiceAssistantItemViewModel> _voiceAssistants;
    private string _secondayButtonText = FeatureResources.GeneralSkip;


    public ReadyForGoogleAssistantViewModel(IExternalAppService externalAppService)
    {
        PageTitle = FeatureResources.ReadyForGoogleAssistantHeaderLabel;

        _externalAppService = externalAppService;
        OpenGoogleAssistantCommand = new RelayCommand(OpenGoogleAssistant);
        NextCommand = new RelayCommand(Next);

        ItemSelectedCommand = new RelayCommand<VoiceAssistantItemViewModel>(ItemSelected);
        NavigateCommand = new RelayCommand(NavigateAsync);

        // Starts with exactly one item selected, and ItemSelected keeps at most one selected after
        // that.
        VoiceAssistants = new List<VoiceAssistantItemViewModel>
        {
            new("Google Assistant", FeatureResources.VoiceAssistantGoogleDescriptinoLabel)
            {
                VoiceAssistantType = VoiceAssistantType.GoogleAssistant,
                IsSelected = true
            },
            new(FeatureResources.VoiceAssistantBuiltInHeaderLabel, FeatureResources.VoiceAssistantBuilInDescriptionLabel)
            {
                VoiceAssistantType = VoiceAssistantType.BuiltIn
            }
        };

        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralSkip, NextCommand);
        FooterViewModel.UsePrimaryButton(FeatureResources.ReadyForGoogleAssistantButtonContent, OpenGoogleAssistantCommand);
    }

    public RelayCommand OpenGoogleAssistantCommand { get; }

    public RelayCommand NextCommand { get; }

    public RelayCommand NavigateCommand { get; }

    public RelayCommand<VoiceAssistantItemViewModel> ItemSelectedCommand { get; }

    /// <summary>
    /// Switched from Skip to Next once the assistant app reports that it opened.
    /// </summary>
    public string SecondayButtonText
    {
        get => _secondayButtonText;
        set => Set(ref _secondayButtonText, value);
    }
    public List<VoiceAssistantItemViewModel> VoiceAssistants
    {
        get => _voiceAssistants;
        private set => Set(ref _voiceAssistants, value);
    }

    private async void Next()
    {
        await SetupConductor.NextComponentAsync();
    }

    private async void OpenGoogleAssistant()
    {
        var openGva = await _externalAppService.OpenAppGoogleAssistantAppAsync();
        // Only a true result counts; otherwise the text stays unchanged and the product stays
        // connected.
        if (openGva is true)
        {
            SecondayButtonText = FeatureResources.GeneralNext;

            IBlePortableAudioProduct? portableAudioProduct = (SetupConductor.Parameters as SetupParameters)?.BlePortableAudioProduct;
            if (portableAudioProduct != null)
            {
                await portableAudioProduct.DisconnectAsync();
            }
        }
    }

    /// <summary>
    /// The assistant must not be null. The previous selection is cleared first, so reselecting the
    /// current item leaves it selected.
    /// </summary>
    private void ItemSelected(VoiceAssistantItemViewModel assistant)
    {
        var selectedItem = VoiceAssistants.FirstOrDefault(x => x.IsSelected);
        if (selectedItem != null)
        {
            selectedItem.IsSelected = false;
        }
        assistant.IsSelected = true;
    }

    private async void NavigateAsync()
    {
        // With no item selected this is false, so the voice assistant status is written as
        // Available.
        var isGvaEnabled = VoiceAssistants.FirstOrDefault(x => x.IsSelected)?.VoiceAssistantType == VoiceAssistantType.GoogleAssistant;
        if (isGvaEnabled)
        {
            await ToggleGvaAsync(true);
            // OpenGoogleAssistant is async void, so Next runs without waiting for the app launch
            // or the disconnect.
            OpenGoogleAssistant();
        }
        else
        {
            await ToggleGvaAsync(false);
        }

        Next();
    }

    /// <summary>
    /// Reads the product's current voice assistant info and writes it back with status Choosen when
    /// enabled, or Available otherwise. It returns silently when there are no SetupParameters, no
    /// product, or the read fails.
    /// </summary>
    private async Task ToggleGvaAsync(bool enabled)
    {
        if (SetupConductor.Parameters is not SetupParameters setupParams)
        {
            return;
        }

        var blePortableAudioProduct = setupParams.BlePortableAudioProduct;
        if (blePortableAudioProduct != null)
        {
            var result = await blePortableAudioProduct.VoiceAssistantInfo.ValueTask;
            if (result.IsSuccess)
            {
                var currentGvaInfo = result.Value;
                var updatedGvaInfo = currentGvaInfo?.UpdatedWith(enabled ? VoiceAssistantStatusEnum.Choosen : VoiceAssistantStatusEnum.Available);
                await blePortableAudioProduct.WriteVoiceAssistantStatusAsync(updatedGvaInfo);
            }
        }
    }
}
