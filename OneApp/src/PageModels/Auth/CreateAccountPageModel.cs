/*
 * Drives the create-account form: the constructor builds the field, checkbox, link-text and footer
 * view models, and each field validator re-queries CanRegister so the footer's create command
 * follows the form's state. On load, a stored China flag reveals two extra consent checkboxes and,
 * on iOS, restores saved consent choices. Pressing the command runs RegisterAsync, which checks
 * the required consents. Then, inside a loading scope, it builds and locally validates a
 * Registration, sends it through the repository and maps server error codes to dialogs. On success
 * it publishes an analytics message, signs in with the same email and password and navigates to
 * product setup.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Cloud;
using OneApp.Cloud.Models.ApiRequests;
using OneApp.Controls.ViewModels.Buttons.Comparer;
using OneApp.Controls.ViewModels.Buttons.Container;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Constants;
using OneApp.Core.Enums.UserPreferencesEnums;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Managers.RalvinexUserPreferencesManagers;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Forms;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.UserPreference;
using OneApp.Helpers;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Layouts.Pages.Auth;
using OneApp.Layouts.Pages.Product;
using OneApp.Layouts.Pages.SetDevicePreferences;
using OneApp.Layouts.Pages.SetupNewProduct;
using OneApp.Layouts.Pages.TermsAndConditions;
using OneApp.Managers;
using CommunityToolkit.Maui.Behaviors;
using OneApp.Strings;
using OneApp.UserPreferences;
using OneApp.Utilities.ExternalInitializer;
using OneApp.Zenith.Controls.ViewModels.Buttons;
using OneApp.Zenith.Controls.ViewModels.Buttons.Comparer;
using OneApp.Zenith.Controls.ViewModels.FullPageMessage;
using OneApp.Zenith.Controls.ViewModels.ListItems;
using OneApp.Zenith.Layouts.Pages.SetupNewProduct;
using Pages = OneApp.Navigation.Pages;
using OneApp.Core.Interfaces.Managers;
using UserPreferenceResources = OneApp.Strings.UserPreferencesResources;
using TermsAndConditionsTypeEnum = OneApp.Core.Models.Privacy.TermsAndConditionsType;
using TermsAndConditionsStatusEnum = OneApp.Core.Models.Privacy.TermsAndConditionsStatus;
using OneApp.Logging;

namespace OneApp.PageModels.Auth;

internal class CreateAccountPageModel : ContentArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CreateAccountPageModel));

    private readonly IAppLoader _loadingManager;
    /// <summary>
    /// Most services arrive as Lazy wrappers and are read through the private accessor properties
    /// further down, so each is created on first use; the constructor itself already reads the
    /// language provider and sheet manager, so those two resolve at construction.
    /// </summary>
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IDialogService> _dialogService;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<ITinyMessengerHub> _messenger;
    private readonly Lazy<ILanguageProvider> _languageProvider;
    private readonly Lazy<IStorageService> _storageService;
    private readonly Lazy<ISheetManager> _sheetManager;
    private readonly Lazy<CoreDeviceInformation> _deviceInformation;
    private readonly IAppManagers _appManagers;
    private readonly IAccountManager _accountManager;
    private DateInputViewModel _birthdayInputVM;
    /// <summary>
    /// Country display names paired with ISO codes, in the order LanguageProvider.GetCountries
    /// returns them; CountryDisplayNames is projected from this list, so both share the same index
    /// order.
    /// </summary>
    private List<(string DisplayName, string IsoCode)> _countries = new();
    private SelectInputViewModel _genderSelectVM;
    /// <summary>
    /// Backing field for UserIsInChina, filled from stored preferences in OnDerivedLoadAsync; it
    /// stays false until that load runs.
    /// </summary>
    private bool _userIsInChina;

    public CreateAccountPageModel(
        IAppLoader loadingManager,
        Lazy<INavigationService> navigationService,
        Lazy<IDialogService> dialogService,
        Lazy<IRepository> repository,
        Lazy<ITinyMessengerHub> messenger,
        Lazy<ILanguageProvider> languageProvider,
        Lazy<IStorageService> storageService,
        Lazy<ISheetManager> sheetManager,
        Lazy<CoreDeviceInformation> deviceInformation,
        IAppManagers appManagers,
        IAccountManager accountManager)
    {
        PageTitle = FeatureResources.PageTitleCreateAccount;
        _loadingManager = loadingManager;
        _navigationService = navigationService;
        _dialogService = dialogService;
        _repository = repository;
        _messenger = messenger;
        _languageProvider = languageProvider;
        _storageService = storageService;
        _appManagers = appManagers;
        _sheetManager = sheetManager;
        _deviceInformation = deviceInformation;

        // CanRegister is the command's can-execute check; the field validators call
        // NotifyCanExecuteChanged so it is re-evaluated as the user edits the fields.
        CreateAccountCommand = new RelayCommand(RegisterAsync, CanRegister);
        OpenTermsUrlCommand = new RelayCommand(OpenTermsUrl);
        OpenPrivacyPolicyUrlCommand = new RelayCommand(OpenPrivatePolicyUrl);
        ReadMoreProactiveSupportCommand = new RelayCommand(ReadMoreExtendedSupport);

        _accountManager = accountManager;

        // Main body text with bold tags turned into spans and three bullet lines appended in
        // order.
        ExplanationText = new FormattedText(FeatureResources.CreateAccountBodyMain, addBoldTagsIfMissing: true)
            .ConvertBoldTagsToSpan()
            .AddBullet(FeatureResources.CreateAccountBodyBullet1)
            .AddBullet(FeatureResources.CreateAccountBodyBullet2)
            .AddBullet(FeatureResources.CreateAccountBodyBullet3);

        // Each text field pairs an input view model, which carries the validator and autofill
        // content type, with a FormFieldViewModel that supplies the title. The validators write
        // errors into the wrapping FormFieldViewModel and check it for null first, since the input
        // view model is created before its wrapper is assigned.
        var firstNameInputVM = new AutofillEntryInputViewModel
        {
            AutoCorrectEnabled = false,
            Validator = ValidateFirstNameAsync,
            Placeholder = FeatureResources.GeneralRequiredPlaceholder,
            ContentType = EntryInputContentType.PersonNamesGivenName
        };

        FirstNameFormViewModel = new FormFieldViewModel(firstNameInputVM)
        {
            Title = FeatureResources.RegisterLabelFirstName,
            AlignDescriptionRight = true,
            IsTextPredictionEnabled = false
        };

        var lastNameInputVM = new AutofillEntryInputViewModel
        {
            AutoCorrectEnabled = false,
            Validator = ValidateLastNameAsync,
            Placeholder = FeatureResources.GeneralRequiredPlaceholder,
            ContentType = EntryInputContentType.PersonNamesFamilyName
        };

        LastNameFormViewModel = new FormFieldViewModel(lastNameInputVM)
        {
            Title = FeatureResources.RegisterLabelLastName,
            AlignDescriptionRight = true,
            IsTextPredictionEnabled = false
        };

        var emailInputVM = new AutofillEntryInputViewModel
        {
            AutoCorrectEnabled = false,
            Validator = ValidateEmailAsync,
            Placeholder = FeatureResources.GeneralRequiredPlaceholder,
            KeyboardFlag = Microsoft.Maui.Keyboard.Email,
            ContentType = EntryInputContentType.EmailAddress
        };

        EmailFormViewModel = new FormFieldViewModel(emailInputVM)
        {
            Title = FeatureResources.RegisterLabelEmail,
            AlignDescriptionRight = true,
            IsTextPredictionEnabled = false
        };

        var passwordInputVM = new AutofillEntryInputViewModel
        {
            AutoCorrectEnabled = false,
            Validator = ValidatePasswordAsync,
            Placeholder = FeatureResources.GeneralRequiredPlaceholder,
            ContentType = EntryInputContentType.Password
        };

        // The password uses FormPasswordViewModel rather than the plain FormFieldViewModel; there
        // is only this one password field, and CreateRegistrationObject reuses its value for the
        // repeated password.
        PasswordFormViewModel = new FormPasswordViewModel(passwordInputVM)
        {
            Title = FeatureResources.RegisterLabelPassword,
            AlignDescriptionRight = true,
            IsTextPredictionEnabled = false
        };

        _countries = [
                .. LanguageProvider.GetCountries()
        ];
        CountryDisplayNames = [.. _countries.Select(x => x.DisplayName)];

        CountrySelectInput = new SelectInputViewModel(FeatureResources.RegisterCountryHeader, CountryDisplayNames, _sheetManager.Value, true);

        // The country field starts with the name for the device's country code, so CanRegister's
        // country check can pass without the user opening the picker.
        CountrySelect = new FormFieldViewModel(CountrySelectInput)
        {
            Title = FeatureResources.RegisterCountryHeader,
            Value = LanguageProvider.ConvertCountryCodeToCountryName(LanguageProvider.DeviceCountryCode)
        };

        // Birthday and gender are not required: CanRegister does not look at them, and
        // CreateRegistrationObject converts whatever they hold.
        _birthdayInputVM = new DateInputViewModel(string.Empty);
        BirthdayInput = new FormFieldViewModel(_birthdayInputVM);
        BirthdayInput.Title = FeatureResources.AccountSettingsBirthday;

        var genders = _accountManager.GetGender();
        // The gender picker lists the display values from GetGender minus the Unspecified entry;
        // CreateRegistrationObject maps the chosen display value back to its key.
        _genderSelectVM = new SelectInputViewModel(FeatureResources.GeneralGender, genders.Where(g => g.Key != GenderEnum.Unspecified).Select(x => x.Value).ToList(), _sheetManager.Value, false);

        GenderSelect = new FormFieldViewModel(_genderSelectVM);
        GenderSelect.Title = FeatureResources.GeneralGender;

        AcceptTermsAndConditionsCheckboxViewModel = new CheckboxActionCellViewModel(FeatureResources.GeneralTermsAndConditionsAccept, false);
        // The two China consent checkboxes start hidden and unchecked; OnDerivedLoadAsync makes
        // them visible when the stored China flag is set.
        AcceptOverseasTransferCheckboxViewModel = new CheckboxActionCellViewModel(FeatureResources.TermsTextForChina2Short, false) { IsVisible = false };
        AcceptRalvinexGroupSharingCheckboxViewModel = new CheckboxActionCellViewModel(FeatureResources.TermsTextForChina3Short, false) { IsVisible = false };
        AcceptProactiveServicesCheckboxViewModel = new CheckboxActionCellViewModel(FeatureResources.RegisterLabelProactiveSupport, false);
        AcceptMarketingNewsCheckboxViewModel = new CheckboxActionCellViewModel(FeatureResources.CreateAccountReceiveNewsText, false);

        TermsAndConditionsExplanationText = new FormattedText(FeatureResources.AcceptTermsRemoteDiagnosticsInfo);
        // Link tags in the resource text are bound to commands, so tapping the terms or privacy
        // span opens the matching URL.
        TermsAndConditionsExplanationText.SetLink(StringExtensions.TermsLinkTag, OpenTermsUrlCommand);
        TermsAndConditionsExplanationText.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);

        AcceptOverseasTransferExplanationText = new FormattedText(FeatureResources.TermsTextForChina2);
        AcceptOverseasTransferExplanationText.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);

        AcceptRalvinexGroupSharingExplanationText = new FormattedText(FeatureResources.TermsTextForChina3);

        ProactiveSupportReadMoreText = new FormattedText(FeatureResources.GeneralReadMoreLink);
        ProactiveSupportReadMoreText.SetLink(StringExtensions.ReadMoreLinkTag, ReadMoreProactiveSupportCommand);

        MarketingText = new FormattedText(FeatureResources.RegisterMarketingExplanation);
        MarketingText.SetLink(StringExtensions.TermsLinkTag, OpenTermsUrlCommand);
        MarketingText.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);

        // The footer's hero button runs CreateAccountCommand; CanRegister also sets its IsEnabled
        // to true once all required fields pass.
        FooterViewModel.UseHeroButton(FeatureResources.CreateAccountLabelHeader, CreateAccountCommand, false);
        FooterViewModel.IsStatic = true;
    }

    public bool UserIsInChina
    {
        get => _userIsInChina;
        // Stored through the base class Set helper; RegisterAsync reads it to decide whether the
        // two China consents are required and which refusal message to show.
        set => Set(ref _userIsInChina, value);
    }

    public string AcceptTermsHeader => FeatureResources.AcceptUpdatedTermsHeader;
    public string ProactiveSupportHeader => FeatureResources.PageTitleSeeMoreExtendedSupport;
    public FormattedText TermsAndConditionsExplanationText { get; set; }
    public FormattedText AcceptOverseasTransferExplanationText { get; set; }
    public FormattedText AcceptRalvinexGroupSharingExplanationText { get; set; }
    public FormattedText ProactiveSupportReadMoreText { get; set; }
    public FormattedText MarketingText { get; set; }

    public CheckboxActionCellViewModel AcceptTermsAndConditionsCheckboxViewModel { get; set; }
    public CheckboxActionCellViewModel AcceptOverseasTransferCheckboxViewModel { get; set; }
    public CheckboxActionCellViewModel AcceptRalvinexGroupSharingCheckboxViewModel { get; set; }
    public CheckboxActionCellViewModel AcceptMarketingNewsCheckboxViewModel { get; set; }
    public CheckboxActionCellViewModel AcceptProactiveServicesCheckboxViewModel { get; set; }


    public FormFieldViewModel CountrySelect { get; set; }
    public SelectInputViewModel CountrySelectInput { get; set; }
    public FormFieldViewModel BirthdayInput { get; set; }
    public FormFieldViewModel GenderSelect { get; set; }
    public FormattedText ExplanationText { get; private set; }

    public FormFieldViewModel FirstNameFormViewModel { get; set; }
    public FormFieldViewModel LastNameFormViewModel { get; set; }
    public FormFieldViewModel EmailFormViewModel { get; set; }
    public FormFieldViewModel PasswordFormViewModel { get; set; }
    public RelayCommand CreateAccountCommand { get; }
    public RelayCommand ReadMoreProactiveSupportCommand { get; }
    public RelayCommand OpenTermsUrlCommand { get; }
    public RelayCommand OpenPrivacyPolicyUrlCommand { get; }

    /// <summary>
    /// Accessors that unwrap the Lazy dependencies, so each service is created the first time one
    /// of these is read.
    /// </summary>
    private INavigationService NavigationService => _navigationService.Value;

    private IDialogService DialogService => _dialogService.Value;

    private IRepository Repository => _repository.Value;

    private ITinyMessengerHub Messenger => _messenger.Value;

    private ILanguageProvider LanguageProvider => _languageProvider.Value;

    private IStorageService StorageService => _storageService.Value;

    private CoreDeviceInformation DeviceInformation => _deviceInformation.Value;

    public List<string> CountryDisplayNames { get; set; }

    protected override Task OnDerivedLoadAsync()
    {
        // The China flag comes from a stored preference defaulting to false; when it is false,
        // neither China checkbox is shown and nothing else changes here.
        UserIsInChina = StorageService.LoadPreference("UserIsInChinaStorageKey", false);
        if (UserIsInChina)
        {
            switch (DeviceInformation.PlatformType)
            {
                // On iOS four checkboxes are preset from separately stored preferences, each
                // defaulting to unchecked, so earlier choices reappear.
                case PlatformType.iOS:
                    AcceptTermsAndConditionsCheckboxViewModel.Value = StorageService.LoadPreference("UserHasAcceptedChineseGeneralTermsKey", false);
                    AcceptOverseasTransferCheckboxViewModel.IsVisible = true;
                    AcceptOverseasTransferCheckboxViewModel.Value = StorageService.LoadPreference("UserHasAcceptedChineseOverseaTermsKey", false);
                    AcceptRalvinexGroupSharingCheckboxViewModel.IsVisible = true;
                    AcceptRalvinexGroupSharingCheckboxViewModel.Value = StorageService.LoadPreference("UserHasAcceptedChineseShareWithRalvinexGroupTermsKey", false);
                    AcceptMarketingNewsCheckboxViewModel.Value = StorageService.LoadPreference("UserHasAcceptedChineseMarketingKey", false);
                    break;
                // On Android the China checkboxes are only made visible; their values, and the
                // terms and marketing boxes, keep their unchecked defaults.
                case PlatformType.Android:
                    AcceptOverseasTransferCheckboxViewModel.IsVisible = true;
                    AcceptRalvinexGroupSharingCheckboxViewModel.IsVisible = true;
                    break;
                // Any other platform throws ArgumentOutOfRangeException, but only when the China
                // flag is set; otherwise the switch is never reached.
                default:
                    throw new ArgumentOutOfRangeException(nameof(DeviceInformation.PlatformType), $"Unsupported platform type {DeviceInformation.PlatformType}");
            }
        }
        return base.OnDerivedLoadAsync();
    }

    private Task<bool> ValidatePasswordAsync(string password)
    {
        // Notifies before validating so the create button's state is re-checked on every change,
        // whatever this validation returns.
        CreateAccountCommand.NotifyCanExecuteChanged();
        // The null-coalescing chain stops at the first error: an empty password reports the
        // empty-field message and skips the length check, and a non-empty one is then checked for
        // length. A null result means valid.
        string? error = Validator.ValidateInputTextIsEmpty(password, FeatureResources.RegisterLabelPassword) ??
                        Validator.ValidatePasswordLength(password);
        // ErrorText is only written when there is an error; a passing value does not change it
        // here.
        if (PasswordFormViewModel != null && !string.IsNullOrEmpty(error))
        {
            PasswordFormViewModel.ErrorText = error;
        }
        return Task.FromResult(error == null);
    }

    private Task<bool> ValidateEmailAsync(string email)
    {
        CreateAccountCommand.NotifyCanExecuteChanged();
        // Email acceptability rests on a single Validator call; like the other validators this one
        // is synchronous, so the returned Task is already completed.
        string? error = Validator.ValidateInputTextEmailIsAcceptable(email, string.Empty);
        if (EmailFormViewModel != null && !string.IsNullOrEmpty(error))
        {
            EmailFormViewModel.ErrorText = error;
        }
        return Task.FromResult(error == null);
    }

    private Task<bool> ValidateFirstNameAsync(string firstName)
    {
        CreateAccountCommand.NotifyCanExecuteChanged();
        // First and last name only have to be non-empty; no other format rule is applied here.
        string? error = Validator.ValidateInputTextIsEmpty(firstName, FeatureResources.RegisterLabelFirstName);
        if (FirstNameFormViewModel != null && !string.IsNullOrEmpty(error))
        {
            FirstNameFormViewModel.ErrorText = error;
        }
        return Task.FromResult(error == null);
    }

    private Task<bool> ValidateLastNameAsync(string lastName)
    {
        CreateAccountCommand.NotifyCanExecuteChanged();
        string? error = Validator.ValidateInputTextIsEmpty(lastName, FeatureResources.RegisterLabelLastName);
        if (LastNameFormViewModel != null && !string.IsNullOrEmpty(error))
        {
            LastNameFormViewModel.ErrorText = error;
        }
        return Task.FromResult(error == null);
    }

    private void OpenPrivatePolicyUrl()
    {
        try
        {
            // The catch logs failures, such as a malformed URL rejected by the Uri constructor,
            // instead of letting them escape the command.
            Uri uri = new Uri(LicenseConstants.PrivacyUrl);
            Microsoft.Maui.ApplicationModel.Browser.Default.OpenAsync(uri);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "error trying to open browser");
        }
    }

    private void OpenTermsUrl()
    {
        try
        {
            Uri uri = new Uri(LicenseConstants.TermsUrl);
            Microsoft.Maui.ApplicationModel.Browser.Default.OpenAsync(uri);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "error trying to open browser");
        }
    }

    private bool CanRegister()
    {
        // All checks must pass: non-blank first and last names, a valid email after trimming, a
        // non-blank password whose length check returns no error, and a chosen country. Birthday,
        // gender and the checkboxes are not part of it; consents are checked in RegisterAsync
        // instead.
        bool hasAllRequiredFields = !string.IsNullOrWhiteSpace(FirstNameFormViewModel.Value)
            && !string.IsNullOrWhiteSpace(LastNameFormViewModel.Value)
            && Validator.IsValidEmail(EmailFormViewModel.Value?.Trim())
            && !string.IsNullOrWhiteSpace(PasswordFormViewModel.Value)
            && Validator.ValidatePasswordLength(PasswordFormViewModel.Value) == null
            && !string.IsNullOrWhiteSpace(CountrySelect.Value);

        // When all fields pass, the hero button is enabled directly as well as through the
        // returned value.
        if (hasAllRequiredFields)
        {
            FooterViewModel.Hero!.IsEnabled = true;
        }

        return hasAllRequiredFields;
    }

    /// <summary>
    /// async void because it is the RelayCommand's action; it awaits dialogs and registration, and
    /// exceptions from the registration path are caught inside PerformRegistrationAsync.
    /// </summary>
    private async void RegisterAsync()
    {
        // The terms box is always required; in China the overseas-transfer and group-sharing boxes
        // are required too. Example: in China with terms and group sharing checked but overseas
        // transfer unchecked, the China refusal message is shown and nothing is sent.
        if (!AcceptTermsAndConditionsCheckboxViewModel.Value ||
            (UserIsInChina && (
                    !AcceptOverseasTransferCheckboxViewModel.Value ||
                    !AcceptRalvinexGroupSharingCheckboxViewModel.Value
                )))
        {
            await (UserIsInChina
                ? DialogService.ShowMessageAsync(FeatureResources.RegisterTermsNoAcceptedChina)
                : DialogService.ShowMessageAsync(FeatureResources.RegisterTermsNoAccepted)
            );
        }
        else
        {
            // The loading scope covers registration and sign-in and is disposed when the block
            // ends, including after a failed attempt.
            using (_loadingManager.CreateLoadingScope())
            {
                if (await PerformRegistrationAsync())
                {
                    // Runs only after registration and sign-in both succeed; the loading scope is
                    // then postponed before the using block disposes it.
                    await _appManagers.Authentication.RegisterSignInAsync(SignInMethod.CreateAccount);
                    _loadingManager.PostponeLoadingScopeAsync();
                }
            }
        }
    }

    private async Task<bool> PerformRegistrationAsync()
    {
        // Local validation of the built DTO runs before any network call; on failure its message
        // is shown as-is and false is returned.
        Registration registration = CreateRegistrationObject();

        ValidationResult validationResult = Validator.ValidateRegistrationDto(registration);
        if (!validationResult.IsValid)
        {
            await DialogService.ShowMessageAsync(validationResult.Message);
            return false;
        }

        try
        {
            // Any non-success response is logged, shows one dialog chosen by ErrorCode and returns
            // false; unknown codes, including a null code, fall through to the generic send-error
            // message.
            var response = await Repository.RegisterAsync(registration, false);
            if (!response.IsSuccess)
            {
                _logger.Error("Error sending registration request");
                switch (response.ErrorCode)
                {
                    case "Error_EmailAlreadyInUse":
                        await DialogService.ShowMessageAsync(FeatureResources.RegisterEmailAlreadyInUse);
                        break;
                    case "Error_PasswordTooShort":
                        await DialogService.ShowMessageAsync(FeatureResources.RegisterPasswordTooShort);
                        break;
                    case "Error_EnvironmentAccessIsDenied":
                        await DialogService.ShowMessageAsync(FeatureResources.RegisterNotAllowedOnEnvironment);
                        break;
                    default:
                        await DialogService.ShowMessageAsync(FeatureResources.RegisterErrorSendingRequest);
                        break;
                }
                return false;
            }

            // The analytics message is published as soon as the server accepts the registration,
            // before sign-in; the method's result then depends only on SignInAsync.
            Messenger.Publish(new AnalyticsMessage(AnalyticTypes.Registration));
            return await SignInAsync();
        }
        catch (Exception ex)
        {
            // Exceptions from the repository call or from sign-in and navigation land here and
            // show the generic send-error message; the method then returns false.
            _logger.Error(ex, $"Failed to register account. Message is: {ex.Message}");
            await DialogService.ShowMessageAsync(FeatureResources.RegisterErrorSendingRequest);
        }

        return false;
    }

    private Registration CreateRegistrationObject()
    {
        // The language sent is derived by a round trip: culture code to native language name, then
        // that name back to an ISO language code.
        string deviceCultureCode = LanguageProvider.CultureCodeOrDefault();

        string deviceLanguage = LanguageProvider.ConvertSupportedIsoLanguageCodeToNativeLanguageName(deviceCultureCode);

        // The trimmed password fills both Password and PasswordRepeated because the form has only
        // one password field; SignInAsync trims the same way, so the credentials match.
        string password = PasswordFormViewModel.Value?.Trim();

        Registration registration = new Registration()
        {
            Email = EmailFormViewModel.Value?.Trim(),
            FirstName = FirstNameFormViewModel.Value.Trim(),
            LastName = LastNameFormViewModel.Value.Trim(),
            Password = password,
            PasswordRepeated = password,
            Language = LanguageProvider.ConvertNativeLanguageNameToIsoLanguageCode(deviceLanguage),
            CountryCode = LanguageProvider.ConvertCountryNameToCountryCode(CountrySelect.Value),
            DateOfBirth = StringExtensions.FormatDateStringToInvariantCulture(BirthdayInput.Value)
        };

        // The chosen gender is found by comparing the picker's value with the display values from
        // a fresh GetGender call.
        var genderSelected = _accountManager.GetGender().FirstOrDefault(x => x.Value == GenderSelect.Value);
        registration.Gender = genderSelected.Key.ToString() ?? GenderEnum.Unspecified.ToString();

        registration.OptInEmailMarketing = AcceptMarketingNewsCheckboxViewModel.Value;
        // Only the outer ends are trimmed: first name " Ann" and last name "Lee " give " Ann Lee
        // ", which becomes "Ann Lee".
        registration.FullName = $"{FirstNameFormViewModel.Value} {LastNameFormViewModel.Value}".Trim();
        registration.ProactiveSupport = AcceptProactiveServicesCheckboxViewModel.Value;
        // The overseas-transfer checkbox feeds the BelletroProcessingPolicy flag, and the
        // group-sharing checkbox feeds the OverseasTransferAndStoragePolicy flag. Keep this
        // pairing in mind when changing either checkbox or field.
        registration.AcceptedMainlandChinaBelletroProcessingPolicy =
            AcceptOverseasTransferCheckboxViewModel.Value;
        registration.AcceptedMainlandChinaOverseasTransferAndStoragePolicy =
            AcceptRalvinexGroupSharingCheckboxViewModel.Value;

        return registration;
    }

    private async Task<bool> SignInAsync()
    {
        // Uses the same trimmed email and password that were just registered.
        var signInResponse = await _appManagers.Authentication.SignInAsync(
            EmailFormViewModel.Value?.Trim(), 
            PasswordFormViewModel.Value?.Trim());

        // On success the BOOT performance trace is cleared and re-marked, the start flow's welcome
        // step runs, and navigation goes to the new-product setup selector; on error it returns
        // false and shows no dialog here.
        if (!signInResponse.IsError)
        {
            PerfTrace.Clear("BOOT");
            PerfTrace.TimeMark("BOOT", "NONE");
            await _appManagers.StartFlow.NavigationFromWelcome();
            _navigationService.Value.NavigateToNewProductSetupSelector();
            return true;
        }

        return false;
    }

    private void ReadMoreExtendedSupport()
    {
        // Bound to the read-more link in the proactive-support text; passes true to
        // NavigateToSeeMoreExtendedSupport.
        NavigationService.NavigateToSeeMoreExtendedSupport(true);
    }
}
