/*
 * Drives a page that installs a chosen voice-prompt language on a product and shows progress, then
 * success or failure. OnViewInitializedAsync resolves the product and language code from the
 * navigation parameters and sets the title, body and image, while the constructor puts an install
 * button in the footer. InstallNow runs the product's language update, streaming progress into
 * BodyText. It then decides the outcome and hands it to SetCurrentMode, which rewrites the title,
 * body and footer buttons. The fields _tryUpdateCount and _hasEncounteredAnError, shared across
 * retries, decide whether a support button appears and whether the primary button retries or
 * leaves the page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Software;
using OneApp.Layouts.Archetypes.Specifics;
using OneApp.Logging;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.VoiceLanguage;

public class LanguageUpdateSoftwarePageViewModel : UpdatingImageContentArchetypeViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(LanguageUpdateSoftwarePageViewModel));

    /// <summary>
    /// After this many attempts end in error, the Error state also shows a contact-support button:
    /// the first failure (count 1) offers only Try again, and the second (count 2) adds support.
    /// </summary>
    private const int TriesBeforeShowingSupport = 2;

    /// <summary>
    /// OnViewInitializedAsync indexes the parameter dictionary directly with these keys, so a
    /// missing key throws rather than falling back.
    /// </summary>
    public const string JabberIdParameterKey = "JabberIdParameterKey";
    public const string LanguageCodeOptionParameterKey = "LanguageCodeOptionParameterKey";

    private readonly IAppServices _appServices;
    private readonly IProductList _productList;
    private readonly ILanguageProvider _languageProvider;

    private readonly GuardedRelayCommand _installNowCommand;
    private readonly GuardedRelayCommand _contactSupportCommand;
    private readonly GuardedRelayCommand _doneOrRetryCommand;

    private IProduct? _product;
    private string? _languageCode;
    private string? _language;

    /// <summary>
    /// Unknown is never passed to SetCurrentMode by any call here.
    /// </summary>
    private enum UpdateLanguageStates
    {
        Unknown,
        InstallingUpdate,
        Error,
        Success
    }

    /// <summary>
    /// Written only by SetCurrentMode and true exactly while the last applied state was Error;
    /// DoneOrRetry reads it to choose between retrying and navigating back.
    /// </summary>
    private bool _hasEncounteredAnError;

    /// <summary>
    /// Incremented on every InstallNow call, retries included, and never reset, so the support
    /// threshold counts all attempts made on this page instance.
    /// </summary>
    private int _tryUpdateCount;

    public LanguageUpdateSoftwarePageViewModel(
        IAppServices appServices,
        IProductList productList,
        ILanguageProvider languageProvider)
    {
        _appServices = appServices;
        _productList = productList;
        _languageProvider = languageProvider;

        // Build commands
        _installNowCommand = new GuardedRelayCommand(InstallNow);
        _contactSupportCommand = new GuardedRelayCommand(ContactSupport);
        _doneOrRetryCommand = new GuardedRelayCommand(DoneOrRetry);

        FooterViewModel.UseContainer = true;
        FooterViewModel.IsStatic = true;

        // Restore the footer to to the install now screen
        UpdateInstallButton(true);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var jabberId = parameters[JabberIdParameterKey];
        _product = _productList.ResolveByJabberId(jabberId);
        _languageCode = parameters[LanguageCodeOptionParameterKey];

        ProductInfo = _product.ProductInfo;

        // An unrecognised code yields an empty language name, which then flows into the title here
        // and into the success text later.
        _language = _languageProvider.ConvertAnyIsoLanguageCodeToLanguageInfo(_languageCode)?.NativeLanguage ?? string.Empty;
        PageTitle = FeatureResources.GeneralChangeLanguageToXXX.SafeFormat(_language);

        BodyText = FeatureResources.InstallingNewLanguageMightTakeACoupleOfMinutesText;

        // For this product type the generic body text and image are replaced with earbud-specific
        // ones.
        if (_product?.ProductType?.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS) is true)
        {
            ProductImageType = ProductImageType.Plus_EarbudsCaseOpen;
            BodyText = FeatureResources.InstallingLanguageEarbudsDescription.ReplaceBreakKeywordsWithNewLines();
        }

        return base.OnViewInitializedAsync(parameters);
    }

    #region Commands

    /// <summary>
    /// Async void because it runs from a command and from DoneOrRetry; every exception is caught
    /// inside. The back button and install button are hidden for the whole run, and the back button
    /// is restored on each exit path.
    /// </summary>
    private async void InstallNow()
    {
        _tryUpdateCount++;
        BackButtonType = BackButtonTypesEnum.None;
        UpdateInstallButton(false);

        SetCurrentMode(UpdateLanguageStates.InstallingUpdate);

        try
        {
            if (_product?.SoftwareUpdate is { } softwareUpdateManager)
            {
                // The progress callback rewrites BodyText as the update advances; the language
                // code is set during view initialisation, hence the null-forgiving operator.
                var result = await softwareUpdateManager.RunLanguageUpdateProcessAsync(
                    UpdateProgressChanged,
                    _product.ProductInfo.SoftwareVersion,
                    _languageCode!);

                // For this product type, the update result and the reported language are not
                // checked. The code waits for reconnection, then always reports Success and
                // returns early, so it restores the back button itself because the line at the end
                // is skipped.
                if (_product is IPortableProduct pp && pp.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS))
                {
                    await EnsurePlayProductLanguageInitialisationAsync(pp);
                    _logger.Warn("Couldn't reconnect after the language change, assuming installation of language was successful");
                    SetCurrentMode(UpdateLanguageStates.Success);
                    BackButtonType = BackButtonTypesEnum.Default;
                    return;
                }

                // For other products, success needs both a Success result and a reported language
                // equal to the requested code ignoring case, e.g. "de-DE" against "de-de" counts
                // as a match.
                var actualLanguage = ProductDataRetriever.GetVoicePromptLanguageCodeIfAny(_product);
                var isActualLanguageExpectedLanguage = actualLanguage.ToLower() == _languageCode?.ToLower();

                if (result == SoftwareUpdateResult.Success && isActualLanguageExpectedLanguage)
                {
                    _logger.Info($"Success to update the language {actualLanguage}, result {result}");
                    SetCurrentMode(UpdateLanguageStates.Success);
                }
                else
                {
                    _logger.Error($"Language installation failed, language was {actualLanguage.ToLower()}, expected {_languageCode?.ToLower()} and result {result}");
                    SetCurrentMode(UpdateLanguageStates.Error);
                }
            }
            else
            {
                // The mode is left at InstallingUpdate here, so IsUpdating stays true; only the
                // back button is restored below.
                _logger.Warn("No software portable update manager");
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed updating language");
            SetCurrentMode(UpdateLanguageStates.Error);
        }

        BackButtonType = BackButtonTypesEnum.Default;
    }

    /// <summary>
    /// Polls once a second for at most 20 attempts. While the product is disconnected, it tries to
    /// connect with a 10-second timeout and disconnects if that fails. Once connected, it re-reads
    /// the device until a voice language code appears, and stops as soon as the product is
    /// connected with a non-empty code. It returns normally even when all attempts run out.
    /// </summary>
    private async Task EnsurePlayProductLanguageInitialisationAsync(IPortableProduct portableProduct)
    {
        Unfinished.Maintenance.TODO("Remove this when the IsReachableChanged event is fixed for play products!");

        var attempt = 0;
        // This snapshot is refreshed only in the connected branch, so the language check below
        // sees a new device object only after a connection exists.
        var portableDevice = portableProduct.GetPortableProduct();

        do
        {
            if (!portableProduct.IsConnected)
            {
                var hasConnected = await portableProduct.ConnectionManager
                    .Connect()
                    .WaitWithTimeoutAsync(x => x, PortableAudioConnectionTimeouts.ConnectionTimeOut10Seconds);

                if (!hasConnected)
                {
                    portableProduct.ConnectionManager.Disconnect();
                }
            }
            else if (string.IsNullOrEmpty(portableDevice?.VoiceLanguageCode))
            {
                portableDevice = portableProduct.GetPortableProduct();
            }
            else
            {
                break;
            }

            _logger.Debug(() => $"Waiting, attempt {attempt}. product connected: {portableProduct.IsConnected}, portable device is {portableDevice}");
            attempt++;
            await Task.Delay(1000);
        }
        while (attempt < 20);
    }

    private void SetCurrentMode(UpdateLanguageStates currentState)
    {
        // Both flags are recomputed for every state, so moving to Success or InstallingUpdate
        // clears any earlier error.
        IsUpdating = currentState == UpdateLanguageStates.InstallingUpdate;
        _hasEncounteredAnError = currentState == UpdateLanguageStates.Error;

        switch (currentState)
        {
            case UpdateLanguageStates.Error:
                {
                    PageTitle = FeatureResources.GeneralError;
                    BodyText = FeatureResources.AnErrorOccuredInstallingNewLanguage;
                    // The enabled Try again button runs DoneOrRetry, which restarts InstallNow
                    // while the error flag is set.
                    UpdateDoneOrRetryButton(true, FeatureResources.GeneralTryAgain, true);
                    if (_tryUpdateCount >= TriesBeforeShowingSupport)
                    {
                        UpdateSupportButton(true);
                    }

                    break;
                }
            case UpdateLanguageStates.InstallingUpdate:
                PageTitle = FeatureResources.InstallingLanguage;
                BodyText = FeatureResources.InstallingNewLanguageMightTakeACoupleOfMinutesText;
                // During installation the Done button is shown but disabled, and any support
                // button from an earlier failure is removed.
                UpdateDoneOrRetryButton(true, FeatureResources.GeneralDone, false);
                UpdateSupportButton(false);
                break;
            case UpdateLanguageStates.Success:
                // With no product, Success only clears the flags from above and leaves the text
                // and buttons unchanged.
                if (_product is { } product)
                {
                    PageTitle = FeatureResources.LanguageInstalled;
                    BodyText = FeatureResources.YourXProductNowHasXLanguageVoicePrompts.SafeFormat(product.ProductInfo.ProductType, _language);

                    UpdateDoneOrRetryButton(true, FeatureResources.GeneralDone, true);
                    var notificationMessage = new NotificationMessage(FeatureResources.NewLanguageInstalled, NotificationType.Success);

                    _appServices.Notification.ShowNotification(notificationMessage);
                }

                break;
        }
    }

    private void UpdateInstallButton(bool hasInstallButton)
    {
        if (hasInstallButton)
        {
            FooterViewModel.UseHeroButton(FeatureResources.SoftwareInstallNow, _installNowCommand);
        }
        else
        {
            FooterViewModel.RemoveHeroButton();
        }
    }

    private void UpdateDoneOrRetryButton(bool hasNextButton, string text, bool canPressDoneOrRetry)
    {
        if (hasNextButton)
        {
            FooterViewModel.UsePrimaryButton(text, _doneOrRetryCommand, canPressDoneOrRetry);
        }
        else
        {
            FooterViewModel.RemovePrimaryButton();
        }
    }

    private void UpdateSupportButton(bool hasSupportButton)
    {
        if (hasSupportButton)
        {
            _logger.Debug(() => "Installation failed, giving the opportunity for the user to get support.");
            FooterViewModel.UseSecondaryButton(FeatureResources.GeneralContactSupport, _contactSupportCommand);
        }
        else
        {
            FooterViewModel.RemoveSecondaryButton();
        }
    }

    private void ContactSupport()
    {
        _appServices.Navigation.NavigateToMenuSupport("");
    }

    /// <summary>
    /// The single primary button serves both roles: after an error it reinstalls, otherwise it
    /// navigates back two pages.
    /// </summary>
    private void DoneOrRetry()
    {
        if (_hasEncounteredAnError)
        {
            InstallNow();
        }
        else
        {
            _appServices.Navigation.GoBack(2);
        }
    }

    #endregion

    /// <summary>
    /// Each progress report replaces the whole body text with the provider's text for the current
    /// step.
    /// </summary>
    private void UpdateProgressChanged(SoftwareUpdateProgress updateProgress)
    {
        var softwareUpdateText = SoftwareUpdateTextProvider.GetCurrentUpdateProgressTextBlock(_product, updateProgress);
        BodyText = softwareUpdateText.ProgressText;
    }
}
