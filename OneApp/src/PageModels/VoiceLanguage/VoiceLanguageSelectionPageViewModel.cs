/*
 * Lists the voice-prompt languages offered by a portable product's software update info as a radio
 * group. The user picks one, and the page navigates to the language update page with the chosen
 * code. OnViewInitializedAsync resolves the product. The first load fetches the languages, and
 * each load hooks radio value changes so that Next is enabled only when the checked language
 * differs from the product's current one. If no languages can be listed, a danger notification
 * appears and a single checked item for the current language is shown instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Monitors;
using OneApp.Application.Providers;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Software;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.VoiceLanguage;

public class VoiceLanguageSelectionPageViewModel : ListArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(VoiceLanguageSelectionPageViewModel));

    public const string JabberIdParameterKey = "JabberIdParameterKey";
    private readonly IAppServices _appServices;
    private readonly IProductList _productList;
    private readonly ILanguageProvider _languageProvider;
    private IProduct? _product;
    /// <summary>
    /// Limits the fetch to the first load of this instance, so returning to the page keeps the
    /// existing list and selection.
    /// </summary>
    private bool _hasBeenLoaded;

    public VoiceLanguageSelectionPageViewModel(
        IAppServices appServices,
        IProductList productList,
        ILanguageProvider languageProvider)
    {
        _appServices = appServices;
        _productList = productList;
        _languageProvider = languageProvider;

        PageTitle = FeatureResources.GeneralAudibleNotifications;
        ListArchetypeType = ListArchetypeTypesEnum.MultipleChoice;

        // Next starts disabled; UpdateCanGoToLanguageUpdate enables it once a different language
        // is checked.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, new GuardedRelayCommand(GoToLanguageUpdate), false);
        FooterViewModel.IsStatic = true;

        GoToConfigureVoicePromptsCommandViewModel = new CommandActionCellViewModel(
            FeatureResources.GeneralTypesOfNotifications,
            new GuardedRelayCommand(GoToConfigureVoicePrompt),
            ImageType.MenuFeaturePrompts,
            null,
            null,
            null,
            false,
            null,
            null,
            null,
            true);

        ReachabilityMonitor = new ProductReachabilityMonitor(appServices.Notification);
    }

    public CommandActionCellViewModel GoToConfigureVoicePromptsCommandViewModel { get; }

    public ProductReachabilityMonitor ReachabilityMonitor { get; }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var jabberId = parameters[JabberIdParameterKey];
        _product = _productList.ResolveByJabberId(jabberId);
        ReachabilityMonitor.SupplyWithProduct(_product);

        if (_product is IPortableProduct portableProduct)
        {
            // For products that are not portable, the cell keeps the visibility set in the
            // constructor.
            GoToConfigureVoicePromptsCommandViewModel.IsVisible = portableProduct.VoicePrompt.IsSupported;
        }

        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        if (!_hasBeenLoaded)
        {
            await GetLanguageItemsAsync();
            _hasBeenLoaded = true;
        }

        UpdateCanGoToLanguageUpdate();
        ReachabilityMonitor.Load();
        // Handlers are attached on each load and detached in OnDerivedUnloadAsync so they do not
        // pile up across visits; they attach after the fetch because the fetch replaces RadioList.
        RadioList.ForEach(x => x.ValueChanged += IsItemCheckedChanged);
    }

    protected override Task OnDerivedUnloadAsync()
    {
        ReachabilityMonitor.Unload();
        RadioList.ForEach(x => x.ValueChanged -= IsItemCheckedChanged);
        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Only portable products are queried, inside a loading scope. HandleNoLanguagesAvailable runs
    /// even when no update info came back, so that case also ends with the fallback list.
    /// </summary>
    private async Task GetLanguageItemsAsync()
    {
        if (_product is IPortableProduct portableProduct)
        {
            using (PageLoader.CreateLoadingScope())
            {
                FullSoftwareUpdateInfo? fullSoftwareUpdateInfo = await _product.SoftwareUpdate.GetSpecificFullSoftwareUpdateInfoAsync();

                if (fullSoftwareUpdateInfo is { } info)
                {
                    var currentVoiceLanguage = portableProduct.GetPortableProduct()?.VoiceLanguageCode;
                    RadioList = ConvertLanguageCodesToRadioGroup(info.LanguageCodes, currentVoiceLanguage);
                }
                else
                {
                    _logger.Warn("No updates");
                }

                HandleNoLanguagesAvailable(RadioList);
            }
        }
    }

    /// <summary>
    /// Codes the provider cannot convert are skipped. When a native language name occurs more than
    /// once, its region is appended, e.g. "NativeLanguage (Region)", so the entries stay distinct.
    /// Item ids are lowercased culture names, and an item starts checked when its id matches the
    /// current code ignoring case. The Select is lazy, so each Count re-runs the conversion for
    /// every code.
    /// </summary>
    private RadioGroupViewModel ConvertLanguageCodesToRadioGroup(List<string> languageCodes, string? currentVoiceLanguage)
    {
        RadioGroupViewModel items = new RadioGroupViewModel(string.Empty);
        IEnumerable<LanguageInfo?> languageInfos = languageCodes.Select(languageCode => _languageProvider.ConvertAnyIsoLanguageCodeToLanguageInfo(languageCode));

        foreach (var languageInfo in languageInfos)
        {
            if (languageInfo is null)
            {
                continue;
            }

            var isMultipleWithSameLanguage = languageInfos.Count(x => x?.NativeLanguage == languageInfo.NativeLanguage) > 1;
            var languageName = isMultipleWithSameLanguage
                ? $"{languageInfo.NativeLanguage} ({languageInfo.Region})"
                : languageInfo.NativeLanguage;

            var radioItem = new RadioActionCellViewModel(languageInfo.CultureInfo.Name.ToLower(), languageName)
            {
                Value = languageInfo.CultureInfo.Name.ToLower() == currentVoiceLanguage?.ToLower()
            };
            items.Add(radioItem);
        }

        return items;
    }

    private void IsItemCheckedChanged(object? sender, bool e)
    {
        UpdateCanGoToLanguageUpdate();
    }

    private void GoToLanguageUpdate()
    {
        // The first checked item's id is the language code passed on to the update page.
        var selectedItem = RadioList?.FirstOrDefault(x => x.Value);

        if (selectedItem is not null && _product is not null)
        {
            _appServices.Navigation.NavigateToLanguageSoftwareUpdate(_product.ProductInfo.JabberId, selectedItem.Id);
        }
    }

    private void GoToConfigureVoicePrompt()
    {
        if (_product is not null)
        {
            _appServices.Navigation.NavigateToConfigureVoicePrompts(_product.ProductInfo.JabberId);
        }
    }

    private void HandleNoLanguagesAvailable(RadioGroupViewModel? items)
    {
        // Covers both a missing list and an empty one.
        if (items?.Any() is false or null)
        {
            var notificationMessage = new NotificationMessage(FeatureResources.GeneralCouldNotLoadAlternativeLanguages, NotificationType.Danger);
            _appServices.Notification.ShowNotification(notificationMessage);

            var actualLanguageCode = ProductDataRetriever.GetVoicePromptLanguageCodeIfAny(_product);
            // If the current code cannot be converted, the raw code is shown as the name.
            var actualLanguageName = _languageProvider.ConvertAnyIsoLanguageCodeToLanguageInfo(actualLanguageCode)?.NativeLanguage ?? actualLanguageCode;
            // The fallback has an empty id and starts checked, so UpdateCanGoToLanguageUpdate
            // keeps Next disabled.
            var languageFallback = new RadioActionCellViewModel(string.Empty, actualLanguageName, true);

            var fallbackList = new RadioGroupViewModel(string.Empty);
            fallbackList.Add(languageFallback);
            RadioList = fallbackList;
        }
    }

    /// <summary>
    /// Enables Next only when a checked item has a non-empty id that differs, ignoring case, from
    /// the product's current code: with current "en-us", selecting "en-us" keeps Next disabled and
    /// selecting "fr-fr" enables it.
    /// </summary>
    private void UpdateCanGoToLanguageUpdate()
    {
        var canGoToLanguageUpdate = false;
        var selectedItem = RadioList?.FirstOrDefault(x => x.Value);
        if (selectedItem is not null && !string.IsNullOrEmpty(selectedItem.Id))
        {
            var languageCode = ProductDataRetriever.GetVoicePromptLanguageCodeIfAny(_product);
            canGoToLanguageUpdate = selectedItem.Id.ToLower() != languageCode?.ToLower();
        }

        FooterViewModel.Primary.IsEnabled = canGoToLanguageUpdate;
    }
}
