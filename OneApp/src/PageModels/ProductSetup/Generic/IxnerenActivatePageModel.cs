/*
 * Collects a user's salutation, names, email, phone number, address and consents, then sends them
 * with the selected product's serial to the repository to activate an extended warranty. The
 * constructor builds every field view model and the footer buttons. View initialisation pre-fills
 * the fields from the account. Loading subscribes the field events so each change re-runs
 * CanExecuteExtendWarranty, and unloading removes the same handlers. The primary button runs
 * ExtendWarrantyAsync, which builds three ContactInfo records from shared form and account state,
 * calls the repository, and then updates the product status and shows a notification, a sheet or
 * an error. The account snapshot in _userAccount is read in the constructor and again on every
 * load, and address and pre-fill data come from it.
 */
using System.ComponentModel;
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using Microsoft.Maui.Controls;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Custom;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Constants;
using OneApp.Core.Enums.Ixneren;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Ixneren;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Warrenty;
using OneApp.Helpers;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Styling.Meta;
using OneApp.Utilities.Commands;
using PhoneNumbers;

namespace OneApp.PageModels.ProductSetup.Generic;

public class IxnerenActivatePageModel : ContentArchetypeViewModel
{
	public const string JabberIdKey = "JabberIdKey";

	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(IxnerenActivatePageModel));
	private readonly OneApp.Core.Interfaces.Managers.IAppManagers _appManagers;
	private readonly OneApp.Application.Interfaces.Services.IAppServices _appServices;
	private readonly OneApp.Interfaces.ISheetManager _sheetManager;
	private readonly Lazy<ILanguageProvider> _languageProvider;
	/// <summary>
	/// Account snapshot used for the address text, the salutation's initial value, the pre-filled
	/// names, email and phone, and the address parts of every ContactInfo sent on activation.
	/// </summary>
	private Account? _userAccount;
	private readonly INotificationManager _notificationManager;
	private readonly OneApp.Cloud.IRepository _repository;
	/// <summary>
	/// One shared libphonenumber instance supplies the calling-code list and does parsing,
	/// validation and national formatting of the phone field.
	/// </summary>
	private readonly PhoneNumberUtil _phoneNumberUtil = PhoneNumberUtil.GetInstance();
	/// <summary>
	/// The four entry view models are kept in fields by the Setup methods so
	/// CanExecuteExtendWarranty can read their IsValid directly.
	/// </summary>
	private EntryInputViewModel? _firstNameEntryInputViewModel;
	private EntryInputViewModel? _lastNameEntryInputViewModel;
	private EntryInputViewModel? _emailEntryInputViewModel;
	private EntryInputViewModel? _phoneNumberEntry;

	public CustomImageViewModel ProductImageViewModel { get; set; } = new CustomImageViewModel();

	/// <summary>
	/// Read from the product manager on every access, so each check sees the product selected at
	/// that moment.
	/// </summary>
	private IProduct? SelectedProduct => _appManagers.ProductManager.SelectedProduct;

	public FormFieldViewModel SalutationSelectViewModel { get; }

	public LabelViewModel IxnerenTitleViewModel { get; }

	public FormFieldViewModel FirstNameViewModel { get; }

	public FormFieldViewModel LastNameFormViewModel { get; }

	public FormFieldViewModel EmailFormViewModel { get; }

	public MultilineFormFieldViewModel AddressEntryInputViewModel { get; }

	public FormFieldViewModel AreaCodeSelectViewModel { get; }

	public FormFieldViewModel PhoneNumberInputViewModel { get; }

	public CheckboxActionCellViewModel AcceptIxnerenTermsAndConditionsCheckboxViewModel { get; }

	public CheckboxActionCellViewModel AcceptMarketingConditionsCheckboxViewModel { get; }

	public FormattedText IxnerenTermsDescription { get; }

	public FormattedText ReceiveMarketingExplanation { get; }

	public LabelViewModel BodyTextViewModel { get; }

	public LoadingSpinnerWithDescriptionViewModel SpinnerViewModel { get; }

	private RelayCommand OpenAddressCommand { get; }

	private RelayCommand OpenIxnerenTermsAndConditionsCommand { get; }

	private RelayCommand OpenTermsUrlCommand { get; }

	private RelayCommand OpenPrivacyPolicyUrlCommand { get; }

	/// <summary>
	/// Primary footer command; whether it can run is decided by CanExecuteExtendWarranty, which is
	/// re-queried through OnFieldChanged.
	/// </summary>
	private GuardedRelayCommand ExtendWarrantyCommand { get; }

	private ILanguageProvider LanguageProvider => _languageProvider.Value;

	public IxnerenActivatePageModel(IAppManagers appManagers, IAppServices appServices, IRepository repository, ISheetManager sheetManager, Lazy<ILanguageProvider> languageProvider, INotificationManager notificationManager)
	{
		PageTitle = StringExtensions.SafeFormat(FeatureResources.GeneralJoinServiceName, "Ixneren");
		BodyTextViewModel = new LabelViewModel(addMarginBottom: true)
		{
			Text = FeatureResources.IxnerenGeneralDescription
		};
		_appManagers = appManagers;
		_appServices = appServices;
		_repository = repository;
		_sheetManager = sheetManager;
		_languageProvider = languageProvider;
		_notificationManager = notificationManager;
		// The account must be read before the Setup calls below, because
		// SetupSalutationSelectViewModel uses it for the salutation's initial value.
		_userAccount = _appManagers.Account.GetAccount();
		OpenAddressCommand = new RelayCommand(OpenAddress);
		OpenIxnerenTermsAndConditionsCommand = new RelayCommand(OpenIxnerenTermsAndConditions);
		OpenTermsUrlCommand = new RelayCommand(OpenTermsUrl);
		OpenPrivacyPolicyUrlCommand = new RelayCommand(OpenPrivatePolicyUrl);
		// Enablement comes from CanExecuteExtendWarranty and is refreshed only when
		// RaiseCanExecuteChanged is called.
		ExtendWarrantyCommand = new GuardedRelayCommand(async delegate
		{
			await ExtendWarrantyAsync();
		}, CanExecuteExtendWarranty);
		BigTitleVisible = false;
		IxnerenTitleViewModel = new LabelViewModel(addMarginBottom: true)
		{
			Text = StringExtensions.SafeFormat(FeatureResources.GeneralJoinServiceName, "Ixneren")
		};
		// Each Setup method also stores its entry view model in a field. The validators it wires
		// up check for a null property, because the property is assigned only after the Setup
		// method returns.
		SalutationSelectViewModel = SetupSalutationSelectViewModel();
		FirstNameViewModel = SetupFirstNameViewModel();
		LastNameFormViewModel = SetupLastNameFormViewModel();
		EmailFormViewModel = SetupEmailFormViewModel();
		AddressEntryInputViewModel = new MultilineFormFieldViewModel(FeatureResources.GeneralAddress)
		{
			Command = OpenAddressCommand
		};
		AreaCodeSelectViewModel = SetupAreaCodeSelectViewModel();
		// CheckPhoneNumber reads the area code selection each time the phone entry validates, so
		// both fields have to exist before any validation runs.
		PhoneNumberInputViewModel = SetupPhoneNumberInputViewModel();
		AcceptIxnerenTermsAndConditionsCheckboxViewModel = new CheckboxActionCellViewModel(FeatureResources.IxnerenAcceptTerms);
		IxnerenTermsDescription = new FormattedText(FeatureResources.IxnerenTermsDescription, ignoreTextToSpans: false);
		// Binds the tagged span in the resource text to the command, so tapping it opens the terms
		// page.
		IxnerenTermsDescription.SetLink(StringExtensions.IxnerenTermsLinkTag, OpenIxnerenTermsAndConditionsCommand);
		AcceptMarketingConditionsCheckboxViewModel = new CheckboxActionCellViewModel(FeatureResources.CreateAccountReceiveNewsText);
		ReceiveMarketingExplanation = new FormattedText(FeatureResources.IxnerenMarketingExplanation, ignoreTextToSpans: false);
		ReceiveMarketingExplanation.SetLink(StringExtensions.TermsLinkTag, OpenTermsUrlCommand);
		ReceiveMarketingExplanation.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);
		// The secondary button leaves the page without submitting anything.
		FooterViewModel.UseSecondaryButton(FeatureResources.GeneralMaybeLater, new RelayCommand(delegate
		{
			_appServices.Navigation.GoBack();
		}));
		FooterViewModel.UsePrimaryButton(FeatureResources.IxnerenExtendWarrantyButton, ExtendWarrantyCommand);
		SpinnerViewModel = new LoadingSpinnerWithDescriptionViewModel
		{
			IsVisible = false,
			Description = FeatureResources.IxnerenSpinnerDescription
		};
		// Runs last because it writes to AddressEntryInputViewModel, which is created above.
		PopulateAddressInfo();
	}

	/// <summary>
	/// When no product is selected, the page shows an error text, a notification and a log entry,
	/// but the fields are still pre-filled below.
	/// </summary>
	protected override async Task OnViewInitializedAsync(IDictionary<string, string>? parameters)
	{
		if (SelectedProduct != null)
		{
			ProductImageViewModel.ProductInfo = SelectedProduct.ProductInfo;
		}
		else
		{
			BodyTextViewModel.Text = FeatureResources.GeneralSomethingWentWrongPleaseTryAgain;
			_notificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralError, NotificationType.Error));
			_logger.Error("No selected product found when initializing IxnerenActivatePageModel.");
		}
		// Missing account or contact values become empty strings, so the validators see "" rather
		// than null.
		FirstNameViewModel.ActionViewModel.Value = _userAccount?.ContactInfo?.FirstName ?? string.Empty;
		LastNameFormViewModel.Value = _userAccount?.ContactInfo?.LastName ?? string.Empty;
		EmailFormViewModel.Value = _userAccount?.Email ?? string.Empty;
		// Starts from the marketing permission already on the account. CanExecuteExtendWarranty
		// requires this box to be ticked.
		AcceptMarketingConditionsCheckboxViewModel.Value = await _appManagers.Account.HasAcceptedMarketingPermissionAsync();
		PopulatePhoneNumber();
	}

	/// <summary>
	/// Re-reading the account each time the page loads lets an address edited on the page opened by
	/// OpenAddress show up in the address field.
	/// </summary>
	protected override async Task OnDerivedLoadAsync()
	{
		_userAccount = _appManagers.Account.GetAccount();
		PopulateAddressInfo();
		// Every field event goes to OnFieldChanged. PropertyChanged handlers fit the (object,
		// EventArgs) signature because PropertyChangedEventArgs derives from EventArgs.
		SalutationSelectViewModel.ActionViewModel.ValueChanged += OnFieldChanged;
		FirstNameViewModel.ActionViewModel.ValueChanged += OnFieldChanged;
		LastNameFormViewModel.ActionViewModel.ValueChanged += OnFieldChanged;
		EmailFormViewModel.ActionViewModel.ValueChanged += OnFieldChanged;
		AddressEntryInputViewModel.PropertyChanged += OnFieldChanged;
		AreaCodeSelectViewModel.ActionViewModel.ValueChanged += OnFieldChanged;
		PhoneNumberInputViewModel.ActionViewModel.ValueChanged += OnFieldChanged;
		AcceptMarketingConditionsCheckboxViewModel.PropertyChanged += OnFieldChanged;
		AcceptIxnerenTermsAndConditionsCheckboxViewModel.PropertyChanged += OnFieldChanged;
		FooterViewModel.Primary.PropertyChanged += OnFieldChanged;
		await base.OnDerivedLoadAsync();
	}

	/// <summary>
	/// Must remove exactly the handlers added on load. Otherwise repeated load cycles would stack
	/// duplicate subscriptions.
	/// </summary>
	protected override async Task OnDerivedUnloadAsync()
	{
		SalutationSelectViewModel.ActionViewModel.ValueChanged -= OnFieldChanged;
		FirstNameViewModel.ActionViewModel.ValueChanged -= OnFieldChanged;
		LastNameFormViewModel.ActionViewModel.ValueChanged -= OnFieldChanged;
		EmailFormViewModel.ActionViewModel.ValueChanged -= OnFieldChanged;
		AddressEntryInputViewModel.PropertyChanged -= OnFieldChanged;
		AreaCodeSelectViewModel.ActionViewModel.ValueChanged -= OnFieldChanged;
		PhoneNumberInputViewModel.ActionViewModel.ValueChanged -= OnFieldChanged;
		AcceptMarketingConditionsCheckboxViewModel.PropertyChanged -= OnFieldChanged;
		AcceptIxnerenTermsAndConditionsCheckboxViewModel.PropertyChanged -= OnFieldChanged;
		FooterViewModel.Primary.PropertyChanged -= OnFieldChanged;
		await base.OnDerivedUnloadAsync();
	}

	/// <summary>
	/// Shows the spinner, builds the three contact records, and calls the repository only when the
	/// product has a non-empty serial. The spinner is hidden again once a result arrives.
	/// </summary>
	private async Task ExtendWarrantyAsync()
	{
		SpinnerViewModel.IsLoading = true;
		SpinnerViewModel.IsVisible = true;
		if (SelectedProduct == null)
		{
			return;
		}
		// All three records take names and phone from the form and address from the account. Only
		// the contact record also carries the salutation and the language.
		ContactInfo contactInfo = ParseContactInfo();
		ContactInfo shippingInfo = ParseShippingInfo();
		ContactInfo billingInfo = ParseBillingInfo();
		if (!string.IsNullOrEmpty(SelectedProduct?.ProductInfo?.Serial))
		{
			// The marketing flag is passed as it stands on the checkbox when the call is made.
			IxnerenActivateResult ixnerenActivateResult = await _repository.ActivateIxneRenForProductAsync(SelectedProduct.ProductInfo.Serial, contactInfo, shippingInfo, billingInfo, AcceptMarketingConditionsCheckboxViewModel.Value);
			SpinnerViewModel.IsLoading = false;
			SpinnerViewModel.IsVisible = false;
			// A pending result is checked before an activated one; anything else is treated as a
			// failure with an optional reason.
			if (ixnerenActivateResult.IsPending)
			{
				// Updates the status on the product object held by the product manager, so later
				// readers of SelectedProduct see the new state.
				SelectedProduct.ProductInfo.ExtendedWarrantyStatus = ExtendedWarrantyStatus.PendingDoubleOptIn;
				await ShowDoubleOptInPendingAsync();
			}
			else if (ixnerenActivateResult.IsActivated)
			{
				SelectedProduct.ProductInfo.ExtendedWarrantyStatus = ExtendedWarrantyStatus.Activated;
				_appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.IxnerenActivationSucces, NotificationType.Success));
				_appServices.Navigation.GoBack();
			}
			else
			{
				CreateAndShowFailureNotification(ixnerenActivateResult.ActivationFailureReason);
			}
		}
	}

	private void CreateAndShowFailureNotification(IxnerenActivationFailureReason? result)
	{
		// A null reason, Unknown, and any value not listed here all map to the generic unknown
		// message. For example, NotOwned maps to the not-owned text.
		string message = ((!result.HasValue) ? FeatureResources.IxnerenActivationFailureUnknown : ((result == IxnerenActivationFailureReason.Unknown) ? FeatureResources.IxnerenActivationFailureUnknown : ((result == IxnerenActivationFailureReason.ProductUnknown) ? FeatureResources.IxnerenActivationFailursolleDexUnknown : ((result == IxnerenActivationFailureReason.ProductTypeNotSupported) ? FeatureResources.IxnerenActivationFailursolleDexTypeNotSupported : ((result == IxnerenActivationFailureReason.SellInDatInvalid) ? FeatureResources.IxnerenActivationFailureSellInDateInvalid : ((result == IxnerenActivationFailureReason.NotOwned) ? FeatureResources.IxnerenActivationFailureNotOwned : ((result != IxnerenActivationFailureReason.MarketingPermissionMissing) ? FeatureResources.IxnerenActivationFailureUnknown : FeatureResources.IxnerenActivationFailureMarketingPermissionMissing)))))));
		_appServices.Notification.ShowNotification(new NotificationMessage(message, NotificationType.Error));
	}

	private async Task ShowDoubleOptInPendingAsync()
	{
		// The sheet's body is filled with the account email. The page navigates back only when the
		// sheet returns a non-null result, and TriggerCompletionOnDismiss lets a dismissal produce
		// one.
		if ((await _sheetManager.DisplayBasicSelectionSheetAsync(new BasicSelectionSheetModel
		{
			Title = FeatureResources.IxnerenDoubleOptInPending,
			BodyText = StringExtensions.SafeFormat(FeatureResources.IxnerenDoubleOptInSheetEmailVerificationBodyText, _userAccount?.Email),
			HeroButtonText = FeatureResources.GeneralOkay,
			TriggerCompletionOnDismiss = true
		})).HasValue)
		{
			_appServices.Navigation.GoBack();
		}
	}

	/// <summary>
	/// The form has no editable address fields, so all address parts come from the account; the
	/// email is not included.
	/// </summary>
	private ContactInfo ParseContactInfo()
	{
		ContactInfo contactInfo = new ContactInfo
		{
			FirstName = FirstNameViewModel.Value,
			LastName = LastNameFormViewModel.Value,
			Address1 = _userAccount.ContactInfo?.Address1,
			Address2 = _userAccount.ContactInfo?.Address2,
			ZipCode = _userAccount.ContactInfo?.ZipCode,
			City = _userAccount.ContactInfo?.City,
			State = _userAccount.ContactInfo?.State,
			CountryCode = _userAccount.ContactInfo?.CountryCode,
			Language = _userAccount.ContactInfo?.Language
		};
		// Maps the selected option text back to its enum. When nothing matches, FirstOrDefault
		// returns a default pair, whose Key is the enum's default value.
		SalutationEnum salutationEnum = _appManagers.Account.GetSalutations().FirstOrDefault((KeyValuePair<SalutationEnum, string> x) => x.Value == SalutationSelectViewModel.Value).Key;
		contactInfo.Salutation = salutationEnum.ToString() ?? SalutationEnum.mr.ToString();
		// The phone is the entry's text as displayed; the selected area code is not added to it.
		contactInfo.Phone = PhoneNumberInputViewModel.Value;
		return contactInfo;
	}

	/// <summary>
	/// Same content as the billing record: names and phone from the form, address from the account,
	/// with no salutation or language.
	/// </summary>
	private ContactInfo ParseShippingInfo()
	{
		return new ContactInfo
		{
			FirstName = FirstNameViewModel.Value,
			LastName = LastNameFormViewModel.Value,
			Address1 = _userAccount.ContactInfo?.Address1,
			Address2 = _userAccount.ContactInfo?.Address2,
			ZipCode = _userAccount.ContactInfo?.ZipCode,
			City = _userAccount.ContactInfo?.City,
			State = _userAccount.ContactInfo?.State,
			CountryCode = _userAccount.ContactInfo?.CountryCode,
			Phone = PhoneNumberInputViewModel.Value
		};
	}

	private ContactInfo ParseBillingInfo()
	{
		return new ContactInfo
		{
			FirstName = FirstNameViewModel.Value,
			LastName = LastNameFormViewModel.Value,
			Address1 = _userAccount.ContactInfo?.Address1,
			Address2 = _userAccount.ContactInfo?.Address2,
			ZipCode = _userAccount.ContactInfo?.ZipCode,
			City = _userAccount.ContactInfo?.City,
			State = _userAccount.ContactInfo?.State,
			CountryCode = _userAccount.ContactInfo?.CountryCode,
			Phone = PhoneNumberInputViewModel.Value
		};
	}

	private FormFieldViewModel SetupPhoneNumberInputViewModel()
	{
		// An empty phone number passes validation, because CheckPhoneNumber returns true for empty
		// input.
		_phoneNumberEntry = new EntryInputViewModel
		{
			KeyboardFlag = Microsoft.Maui.Keyboard.Telephone,
			Validator = PhoneNumberValidityChangedAsync
		};
		return new FormFieldViewModel(_phoneNumberEntry)
		{
			ErrorText = FeatureResources.AccountSettingsPhoneNumberInvalidNumber,
			Title = FeatureResources.AccountSettingsPhoneNumber
		};
	}

	private FormFieldViewModel SetupAreaCodeSelectViewModel()
	{
		// Sorted calling codes, each shown with the main region the library gives for it, for
		// example "+44 (GB)". CheckPhoneNumber later extracts the digits after "+" from this text.
		List<string> areaCodeOptions = (from code in from code in _phoneNumberUtil.GetSupportedCallingCodes()
				orderby code
				select code
			select $"+{code} ({_phoneNumberUtil.GetRegionCodeForCountryCode(code)})").ToList();
		SelectInputViewModel input = new SelectInputViewModel(FeatureResources.AccountSettingsPhoneNumber, areaCodeOptions, _sheetManager, isLongList: true);
		return new FormFieldViewModel(input)
		{
			Title = FeatureResources.GeneralAreaCode
		};
	}

	private FormFieldViewModel SetupEmailFormViewModel()
	{
		// Unlike the name entries, the email entry is marked touched from the start and uses the
		// email keyboard.
		_emailEntryInputViewModel = new EntryInputViewModel
		{
			AutoCorrectEnabled = false,
			Validator = ValidateEmailAsync,
			Placeholder = FeatureResources.GeneralRequiredPlaceholder,
			KeyboardFlag = Microsoft.Maui.Keyboard.Email,
			IsTouched = true
		};
		return new FormFieldViewModel(_emailEntryInputViewModel)
		{
			Title = FeatureResources.RegisterLabelEmail,
			AlignDescriptionRight = true,
			IsTextPredictionEnabled = false
		};
	}

	private FormFieldViewModel SetupLastNameFormViewModel()
	{
		_lastNameEntryInputViewModel = new EntryInputViewModel
		{
			AutoCorrectEnabled = false,
			Validator = ValidateLastNameAsync,
			Placeholder = FeatureResources.GeneralRequiredPlaceholder
		};
		return new FormFieldViewModel(_lastNameEntryInputViewModel)
		{
			Title = FeatureResources.RegisterLabelLastName,
			AlignDescriptionRight = true,
			IsTextPredictionEnabled = false
		};
	}

	private FormFieldViewModel SetupSalutationSelectViewModel()
	{
		List<KeyValuePair<SalutationEnum, string>> salutations = _appManagers.Account.GetSalutations();
		// The select holds only the display texts; the enum is recovered by matching the text in
		// ParseContactInfo.
		SelectInputViewModel selectInputViewModel = new SelectInputViewModel(options: salutations.Select((KeyValuePair<SalutationEnum, string> x) => x.Value).ToList(), sheetManager: _sheetManager, title: FeatureResources.GeneralTitle, isLongList: false)
		{
			Validator = ValidateSalutationAsync
		};
		// The option text for the salutation stored on the account is used as the initial value;
		// if no option matches it, the first option is used.
		return new FormFieldViewModel(selectInputViewModel)
		{
			Title = FeatureResources.GeneralTitle,
			Value = (salutations.FirstOrDefault((KeyValuePair<SalutationEnum, string> x) => x.Key.ToString() == _userAccount?.ContactInfo?.Salutation).Value ?? selectInputViewModel.Options.FirstOrDefault() ?? string.Empty)
		};
	}

	private FormFieldViewModel SetupFirstNameViewModel()
	{
		_firstNameEntryInputViewModel = new EntryInputViewModel
		{
			AutoCorrectEnabled = false,
			Validator = ValidateFirstNameAsync,
			Placeholder = FeatureResources.GeneralRequiredPlaceholder
		};
		return new FormFieldViewModel(_firstNameEntryInputViewModel)
		{
			Title = FeatureResources.RegisterLabelFirstName,
			AlignDescriptionRight = true,
			IsTextPredictionEnabled = false
		};
	}

	/// <summary>
	/// Asks the guarded command to recheck whether it can run.
	/// </summary>
	private void OnFieldChanged(object sender, EventArgs e)
	{
		// Every subscribed field, both checkboxes and the footer's primary button trigger this, so
		// the button state follows each edit.
		ExtendWarrantyCommand.RaiseCanExecuteChanged();
	}

	private void OpenAddress()
	{
		// The address is edited on the account address page, not here; the next load re-reads it.
		_appServices.Navigation.NavigateToAccountAddress();
	}

	private void OpenIxnerenTermsAndConditions()
	{
		// The returned task is not awaited, so the command returns as soon as the browser launch
		// has started.
		Microsoft.Maui.ApplicationModel.BrowserExtensions.OpenAsync(Microsoft.Maui.ApplicationModel.Browser.Default, LicenseConstants.IxnerenTermsUrl);
	}

	private void OpenPrivatePolicyUrl()
	{
		Microsoft.Maui.ApplicationModel.BrowserExtensions.OpenAsync(Microsoft.Maui.ApplicationModel.Browser.Default, LicenseConstants.PrivacyUrl);
	}

	private void OpenTermsUrl()
	{
		Microsoft.Maui.ApplicationModel.BrowserExtensions.OpenAsync(Microsoft.Maui.ApplicationModel.Browser.Default, LicenseConstants.TermsUrl);
	}

	/// <summary>
	/// With no account, the field shows the prompt. With an account but no contact info, it keeps
	/// whatever Description it already had.
	/// </summary>
	private void PopulateAddressInfo()
	{
		string promptText = FeatureResources.AccountSettingsGoToAddressText ?? "";
		if (_userAccount == null)
		{
			AddressEntryInputViewModel.Description = promptText;
			return;
		}
		ContactInfo? contactInfo = _userAccount.ContactInfo;
		if (contactInfo == null)
		{
			return;
		}
		string address1 = contactInfo.Address1;
		string address2 = contactInfo.Address2;
		string zipCode = contactInfo.ZipCode;
		string city = contactInfo.City;
		string state = contactInfo.State;
		string countryCode = contactInfo.CountryCode;
		// Empty parts are dropped. For example, "Street 1", "", "1234", "Town", null and country
		// "NL" give three lines: "Street 1", "1234 Town" and the country name for NL.
		IEnumerable<string> addressLines = new string[5]
		{
			address1,
			address2,
			zipCode + " " + city,
			state,
			LanguageProvider.ConvertCountryCodeToCountryName(countryCode)
		}.Where((string s) => !string.IsNullOrEmpty(s));
		// An empty Address1 discards the whole address and shows the prompt instead, so Address1
		// is effectively required.
		string addressText = (string.IsNullOrEmpty(contactInfo.Address1) ? string.Empty : string.Join(Environment.NewLine, addressLines));
		AddressEntryInputViewModel.Description = (string.IsNullOrEmpty(addressText) ? promptText : addressText);
	}

	private void PopulatePhoneNumber()
	{
		// GetCountryCodeForRegion gives 0 for an unknown or null region. In that case the first
		// calling code the library yields is used. For example, region "DE" gives 49, and the area
		// code becomes "+49".
		int countryCodeForRegion = _phoneNumberUtil.GetCountryCodeForRegion(_userAccount?.ContactInfo?.CountryCode);
		int defaultCallingCode = ((countryCodeForRegion <= 0) ? _phoneNumberUtil.GetSupportedCallingCodes().FirstOrDefault() : countryCodeForRegion);
		string phone = _userAccount?.ContactInfo?.Phone;
		if (!string.IsNullOrEmpty(phone))
		{
			try
			{
				// With an empty default region, only numbers written with a leading "+" parse. Any
				// other number throws NumberParseException, which is logged and leaves both fields
				// untouched.
				PhoneNumber phoneNumber = _phoneNumberUtil.Parse(phone, string.Empty);
				// For example, "+31612345678" gives "+31" here and national number 612345678 for
				// formatting. The bare "+31" form still works with the regex in CheckPhoneNumber.
				AreaCodeSelectViewModel.Value = ((phoneNumber.HasNationalNumber && phoneNumber.HasCountryCode) ? $"+{phoneNumber.CountryCode}" : $"+{defaultCallingCode}");
				FormatPhoneNumber(phoneNumber.CountryCode, phoneNumber.NationalNumber.ToString());
			}
			catch (NumberParseException ex)
			{
				_logger.Error(ex, "Parsing phone number failed");
			}
		}
		else
		{
			AreaCodeSelectViewModel.Value = $"+{defaultCallingCode}";
		}
	}

	private Task<bool> ValidateFirstNameAsync(string firstName)
	{
		// The validator returns error text or null. Only non-empty text is shown; the result is
		// true only when the validator returned null.
		string errorText = Validator.ValidateInputTextIsEmpty(firstName, FeatureResources.RegisterLabelFirstName);
		if (FirstNameViewModel != null && !string.IsNullOrEmpty(errorText))
		{
			FirstNameViewModel.ErrorText = errorText;
		}
		return Task.FromResult(errorText == null);
	}

	private Task<bool> ValidateLastNameAsync(string lastName)
	{
		string errorText = Validator.ValidateInputTextIsEmpty(lastName, FeatureResources.RegisterLabelLastName);
		if (LastNameFormViewModel != null && !string.IsNullOrEmpty(errorText))
		{
			LastNameFormViewModel.ErrorText = errorText;
		}
		return Task.FromResult(errorText == null);
	}

	private Task<bool> ValidateEmailAsync(string email)
	{
		// Same pattern as the name validators, but the email-acceptability check supplies the
		// error text.
		string errorText = Validator.ValidateInputTextEmailIsAcceptable(email);
		if (EmailFormViewModel != null && !string.IsNullOrEmpty(errorText))
		{
			EmailFormViewModel.ErrorText = errorText;
		}
		return Task.FromResult(errorText == null);
	}

	private Task<bool> ValidateSalutationAsync(string salutation)
	{
		// The salutation only has to be non-empty; any option text passes.
		string errorText = Validator.ValidateInputTextIsEmpty(salutation, FeatureResources.AccountSettingsSalutationLabel);
		if (SalutationSelectViewModel != null && !string.IsNullOrEmpty(errorText))
		{
			SalutationSelectViewModel.ErrorText = errorText;
		}
		return Task.FromResult(errorText == null);
	}

	/// <summary>
	/// The address counts as present when the description is non-empty and is not the go-to-address
	/// prompt that PopulateAddressInfo shows.
	/// </summary>
	private bool IsAddressValid()
	{
		if (AddressEntryInputViewModel == null)
		{
			return false;
		}
		if (!string.IsNullOrEmpty(AddressEntryInputViewModel.Description))
		{
			return AddressEntryInputViewModel.Description != FeatureResources.AccountSettingsGoToAddressText;
		}
		return false;
	}

	private Task<bool> PhoneNumberValidityChangedAsync(string phoneNumber)
	{
		return Task.FromResult(CheckPhoneNumber(phoneNumber));
	}

	private bool CheckPhoneNumber(string? phoneNumber)
	{
		// An empty phone number is accepted, which makes the phone field optional for
		// CanExecuteExtendWarranty.
		if (string.IsNullOrEmpty(phoneNumber))
		{
			return true;
		}
		try
		{
			// The lookbehind takes the digits right after "+". For example, "+44 (GB)" yields
			// "44", which maps to region "GB", and the number is then parsed and validated for
			// that region.
			string pattern = "(?<=\\+)\\d+";
			Match match = Regex.Match(AreaCodeSelectViewModel.Value, pattern);
			if (match.Success)
			{
				string regionCodeForCountryCode = _phoneNumberUtil.GetRegionCodeForCountryCode(Convert.ToInt32(match.Value));
				PhoneNumber number = _phoneNumberUtil.Parse(phoneNumber, regionCodeForCountryCode);
				return _phoneNumberUtil.IsValidNumber(number);
			}
		}
		catch (NumberParseException ex)
		{
			// Non-numeric input fails silently; other parse errors are logged. A missing area code
			// and every error case fall through to false.
			if (ex.ErrorType == ErrorType.NOT_A_NUMBER)
			{
				return false;
			}
			_logger.Error(ex, "Parsing phone number failed.");
		}
		return false;
	}

	/// <summary>
	/// Formats the number nationally and turns it into an input mask by replacing each digit with
	/// X. For example, a national format such as "06 12345678" becomes the mask "XX XXXXXXXX".
	/// </summary>
	private void FormatPhoneNumber(int areaCode, string? phoneNumber = null)
	{
		try
		{
			string regionCodeForCountryCode = _phoneNumberUtil.GetRegionCodeForCountryCode(areaCode);
			PhoneNumber exampleNumberForType = _phoneNumberUtil.GetExampleNumberForType(regionCodeForCountryCode, PhoneNumberType.MOBILE);
			// Without a number, the region's example mobile number is used only to derive the
			// mask, and the field's value stays empty.
			PhoneNumber number = _phoneNumberUtil.Parse(phoneNumber ?? exampleNumberForType.NationalNumber.ToString(), regionCodeForCountryCode);
			string nationalFormat = _phoneNumberUtil.Format(number, PhoneNumberFormat.NATIONAL);
			if (_phoneNumberEntry != null)
			{
				_phoneNumberEntry.MaskFormat = Regex.Replace(nationalFormat, "\\d", "X");
				_phoneNumberEntry.Placeholder = string.Empty;
			}
			// The entry receives the national format, not the international one.
			PhoneNumberInputViewModel.Value = (string.IsNullOrEmpty(phoneNumber) ? string.Empty : nationalFormat);
		}
		catch (NumberParseException ex)
		{
			_logger.Warn(ex, "Couldn't format PhoneNumber in IxnerenActivatePageModel.");
		}
	}

	private bool CanExecuteExtendWarranty()
	{
		// Requires a valid salutation, first name, last name and email, a valid or empty phone
		// number, and a stored address. The terms box must be ticked, and so must the marketing
		// box.
		if (SalutationSelectViewModel != null && SalutationSelectViewModel.IsValid && _firstNameEntryInputViewModel != null && _firstNameEntryInputViewModel.IsValid && _lastNameEntryInputViewModel != null && _lastNameEntryInputViewModel.IsValid && _emailEntryInputViewModel != null && _emailEntryInputViewModel.IsValid && _phoneNumberEntry != null && _phoneNumberEntry.IsValid && IsAddressValid())
		{
			CheckboxActionCellViewModel acceptIxnerenTermsAndConditionsCheckboxViewModel = AcceptIxnerenTermsAndConditionsCheckboxViewModel;
			if (acceptIxnerenTermsAndConditionsCheckboxViewModel != null && acceptIxnerenTermsAndConditionsCheckboxViewModel.Value)
			{
				CheckboxActionCellViewModel acceptMarketingConditionsCheckboxViewModel = AcceptMarketingConditionsCheckboxViewModel;
				if (acceptMarketingConditionsCheckboxViewModel != null)
				{
					return acceptMarketingConditionsCheckboxViewModel.Value;
				}
				return false;
			}
		}
		return false;
	}
}
