/*
 * Backs the account contact-information page: the constructor builds form-field view models for
 * name, salutation, gender, birthday, phone and address, then fills them from the account
 * manager's current account. Loading subscribes each field's ValueChanged so edits re-query the
 * save command, and unloading removes the same handlers; the area-code selector has its own
 * handler that clears the phone field and rebuilds its input mask. Phone checking and formatting
 * go through PhoneNumberUtil, with the region derived from the selected "+code". Saving writes the
 * field values back into the account's ContactInfo, sends it through the repository, and goes back
 * one page on success.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using static Microsoft.Maui.Keyboard;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using PhoneNumbers;
using ContactInfo = OneApp.Core.Models.Accounts.ContactInfo;

namespace OneApp.PageModels.Menu.Account
{
    internal class MenuContactInformationPageModel : ContentArchetypeViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MenuContactInformationPageModel));

        private readonly INotificationManager _notificationManager;
        private readonly IAccountManager _accountManager;
        private readonly Lazy<IRepository> _repository;
        private readonly Lazy<INavigationService> _navigationService;
        private readonly Lazy<ILanguageProvider> _languageProvider;
        private readonly Lazy<ISheetManager> _sheetManager;

        /// <summary>
        /// Kept apart from the _phoneNumber form field so FormatPhoneNumber can change its mask and
        /// placeholder directly.
        /// </summary>
        private EntryInputViewModel _phoneNumberEntry;
        /// <summary>
        /// Read once in the constructor; OnSaveClicked edits its ContactInfo in place, and if it is
        /// null saving only shows the error notification.
        /// </summary>
        private Core.Models.Accounts.Account _account;
        private SelectInputViewModel _salutationSelectVM;
        private SelectInputViewModel _areaCodeSelect;
        private DateInputViewModel _birthdayInputVM;
        private SelectInputViewModel _genderSelectVM;

        private MultilineFormFieldViewModel _addressEntryInput;
        private FormFieldViewModel _salutationSelect;
        private FormFieldViewModel _firstName;
        private FormFieldViewModel _lastName;
        private FormFieldViewModel _phoneNumber;
        private FormFieldViewModel _birthdayInput;
        private FormFieldViewModel _genderSelect;
        private string FirstNameTitle { get; } = FeatureResources.RegisterLabelFirstName;
        private string LastNameTitle { get; } = FeatureResources.RegisterLabelLastName;
        public string PhoneNumberTitle { get; } = FeatureResources.AccountSettingsPhoneNumber;

        private bool _isValidPhoneNumber;

        /// <summary>
        /// One shared PhoneNumberUtil is used for parsing, validating and formatting throughout the
        /// class.
        /// </summary>
        private readonly PhoneNumberUtil _phoneNumberUtil = PhoneNumberUtil.GetInstance();

        public MenuContactInformationPageModel(
            INotificationManager notificationManager,
            IAccountManager accountManager,
            Lazy<INavigationService> navigationService,
            Lazy<IRepository> repository,
            Lazy<ISheetManager> sheetManager,
            Lazy<ILanguageProvider> languageProvider)
        {
            PageTitle = FeatureResources.AccountSettingsLabelName;
            _notificationManager = notificationManager;
            _accountManager = accountManager;
            _repository = repository;
            _navigationService = navigationService;
            _sheetManager = sheetManager;
            _languageProvider = languageProvider;

            // Save is enabled only while CanSave returns true; OnChanged and OnAreaCodeChanged ask
            // the command to re-evaluate after each edit.
            SaveCommand = new GuardedRelayCommand(OnSaveClicked, CanSave);
            AddressChangeCommand = new RelayCommand(OnAddressChangeClicked);
            // The phone entry validates itself through PhoneNumberValidityChangedAsync, which
            // wraps the synchronous CheckPhoneNumber; ErrorText below is the message for an
            // invalid number.
            _phoneNumberEntry = new EntryInputViewModel()
            {
                KeyboardFlag = Telephone,
                Validator = PhoneNumberValidityChangedAsync
            };

            _phoneNumber = new FormFieldViewModel(_phoneNumberEntry)
            {
                ErrorText = FeatureResources.AccountSettingsPhoneNumberInvalidNumber
            };

            _firstName = new FormFieldViewModel(new EntryInputViewModel
            {
                AutoCorrectEnabled = false,
            });
            _lastName = new FormFieldViewModel(new EntryInputViewModel
            {
                AutoCorrectEnabled = false,
            });

            AddressEntryInput = new MultilineFormFieldViewModel(FeatureResources.GeneralAddress)
            {
                Command = AddressChangeCommand
            };

            // The footer's main button runs SaveCommand, so its enabled state follows CanSave.
            FooterViewModel.UseHeroButton(ButtonText, SaveCommand, true);

            // If loading fails, the page stays usable with empty or default fields. Select view
            // models that were not yet created remain null, and OnDerivedLoadAsync skips them
            // when subscribing.
            try
            {
                _account = _accountManager.GetAccount();
                var salutations = _accountManager.GetSalutations();
                // Unknown is filtered out so it cannot be picked; the picker lists only display
                // strings, and the key/value lists are kept to map between stored enum names and
                // those strings.
                _salutationSelectVM = new SelectInputViewModel(FeatureResources.GeneralTitle, salutations.Where(s => s.Key != SalutationEnum.Unknown).Select(x => x.Value).ToList(), SheetManager, false);
                SalutationSelect = new FormFieldViewModel(_salutationSelectVM);
                SalutationSelect.Title = FeatureResources.GeneralTitle;
                var genders = _accountManager.GetGender();
                _genderSelectVM = new SelectInputViewModel(FeatureResources.GeneralGender, genders.Where(g => g.Key != GenderEnum.Unknown).Select(x => x.Value).ToList(), SheetManager, false);
                GenderSelect = new FormFieldViewModel(_genderSelectVM);
                GenderSelect.Title = FeatureResources.GeneralGender;
                HashSet<int> numberCodes = _phoneNumberUtil.GetSupportedCallingCodes();
                // Codes are sorted as integers before being turned into text, so "+7" comes before
                // "+44"; sorting the strings would put "+44" first.
                AreaCodeSelect = new SelectInputViewModel(PhoneNumberTitle, numberCodes.OrderBy(x => x).Select(x => $"+{x}").ToList(), SheetManager, true);

                // Birthday is null when there is no account or no contact info.
                _birthdayInputVM = new DateInputViewModel(_account?.ContactInfo?.Birthday);
                BirthdayInput = new FormFieldViewModel(_birthdayInputVM);
                BirthdayInput.Title = FeatureResources.AccountSettingsBirthday;

                FirstName.Title = FirstNameTitle;
                LastName.Title = LastNameTitle;

                // Runs last because it writes into every field view model created above.
                PopulateAccountInfo(_account, salutations, genders);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "An error occurred while retrieving the account information");
                _notificationManager.ShowNotification(
                    new NotificationMessage(
                        FeatureResources.AccountSettingsDialogError,
                        NotificationType.Error));
            }
        }

        public override bool UseBigTitle => true;

        public MultilineFormFieldViewModel AddressEntryInput
        {
            get => _addressEntryInput;
            set => Set(ref _addressEntryInput, value);
        }

        public FormFieldViewModel SalutationSelect
        {
            get => _salutationSelect;
            set => Set(ref _salutationSelect, value);
        }

        public FormFieldViewModel FirstName
        {
            get => _firstName;
            set => Set(ref _firstName, value);
        }

        public FormFieldViewModel LastName
        {
            get => _lastName;
            set => Set(ref _lastName, value);
        }
        public SelectInputViewModel AreaCodeSelect
        {
            get => _areaCodeSelect;
            set => Set(ref _areaCodeSelect, value);
        }

        public FormFieldViewModel PhoneNumber
        {
            get => _phoneNumber;
            set => Set(ref _phoneNumber, value);
        }

        public FormFieldViewModel BirthdayInput
        {
            get => _birthdayInput;
            set => Set(ref _birthdayInput, value);
        }

        public FormFieldViewModel GenderSelect
        {
            get => _genderSelect;
            set => Set(ref _genderSelect, value);
        }

        public bool IsValidPhoneNumber
        {
            get => _isValidPhoneNumber;
            private set => Set(ref _isValidPhoneNumber, value);
        }

        private GuardedRelayCommand SaveCommand { get; }

        private RelayCommand AddressChangeCommand { get; }

        private string ButtonText => FeatureResources.GeneralSave;

        private IRepository Repository => _repository.Value;

        private INavigationService NavigationService => _navigationService.Value;

        private ISheetManager SheetManager => _sheetManager.Value;

        private ILanguageProvider LanguageProvider => _languageProvider.Value;

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters) => base.OnViewInitializedAsync(parameters);

        /// <summary>
        /// _firstName, _lastName and _phoneNumber are created before the constructor's try block,
        /// which is why only they are subscribed without a null check.
        /// </summary>
        protected override Task OnDerivedLoadAsync()
        {
            if (_salutationSelect != null) _salutationSelect.ActionViewModel.ValueChanged += OnChanged;
            _firstName.ActionViewModel.ValueChanged += OnChanged;
            _lastName.ActionViewModel.ValueChanged += OnChanged;
            // The area-code selector is subscribed directly rather than through a form field, and
            // uses OnAreaCodeChanged instead of OnChanged.
            if (_areaCodeSelect != null) _areaCodeSelect.ValueChanged += OnAreaCodeChanged;
            _phoneNumber.ActionViewModel.ValueChanged += OnChanged;
            if (_birthdayInput != null) _birthdayInput.ActionViewModel.ValueChanged += OnChanged;
            if (_genderSelect != null) _genderSelect.ActionViewModel.ValueChanged += OnChanged;

            // Rerun on each load so changes made on the address page, reached through
            // AddressChangeCommand, appear when the user comes back.
            PopulateAddressInfo();

            return base.OnDerivedLoadAsync();
        }

        /// <summary>
        /// Must stay in step with OnDerivedLoadAsync, removing the same handlers under the same
        /// null checks.
        /// </summary>
        protected override Task OnDerivedUnloadAsync()
        {
            if (_salutationSelect != null) _salutationSelect.ActionViewModel.ValueChanged -= OnChanged;
            _firstName.ActionViewModel.ValueChanged -= OnChanged;
            _lastName.ActionViewModel.ValueChanged -= OnChanged;
            if (_areaCodeSelect != null) _areaCodeSelect.ValueChanged -= OnAreaCodeChanged;
            _phoneNumber.ActionViewModel.ValueChanged -= OnChanged;
            if (_birthdayInput != null) _birthdayInput.ActionViewModel.ValueChanged -= OnChanged;
            if (_genderSelect != null) _genderSelect.ActionViewModel.ValueChanged -= OnChanged;

            return base.OnDerivedUnloadAsync();
        }

        private void OnChanged(object sender, InputEventArgs oldValue) => SaveCommand.RaiseCanExecuteChanged();

        /// <summary>
        /// A new country code makes the typed digits meaningless, so the field is cleared and the
        /// mask rebuilt from the new region's example mobile number; the explicit clear keeps the
        /// field empty even when FormatPhoneNumber fails, because its errors are swallowed.
        /// </summary>
        private void OnAreaCodeChanged(object sender, InputEventArgs oldValue)
        {
            PhoneNumber.Value = string.Empty;
            FormatPhoneNumber();
            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Salutation and gender are stored as enum member names and shown as their paired display
        /// strings; an empty stored value selects the first entry of the manager's list, and a name
        /// that matches no entry yields null, since FirstOrDefault then returns a default pair.
        /// </summary>
        private void PopulateAccountInfo(Core.Models.Accounts.Account account, List<KeyValuePair<SalutationEnum, string>> salutations, List<KeyValuePair<GenderEnum, string>> genders)
        {
            FirstName.Value = account.ContactInfo?.FirstName ?? string.Empty;
            LastName.Value = account.ContactInfo?.LastName ?? string.Empty;
            BirthdayInput.Value = account.ContactInfo?.Birthday ?? string.Empty;
            SalutationSelect.Value = string.IsNullOrEmpty(account.ContactInfo?.Salutation) ? _accountManager.GetSalutations().FirstOrDefault().Value : salutations.FirstOrDefault(x => x.Key.ToString() == account.ContactInfo.Salutation).Value;
            GenderSelect.Value = string.IsNullOrEmpty(account.ContactInfo?.Gender) ? _accountManager.GetGender().FirstOrDefault().Value : genders.FirstOrDefault(x => x.Key.ToString() == account.ContactInfo.Gender).Value;

            // Calling code for the stored region, e.g. "US" gives 1; used when the stored phone
            // carries no country code or there is no phone at all.
            int areaCode = _phoneNumberUtil.GetCountryCodeForRegion(account?.ContactInfo?.CountryCode);
            if (!string.IsNullOrEmpty(account?.ContactInfo?.Phone))
            {
                // With an empty default region, Parse only succeeds when the stored number starts
                // with "+" and a country code; otherwise it throws NumberParseException, which
                // ends up in the constructor's catch. For example "+4915112345678" parses to
                // country code 49 and national number 15112345678.
                PhoneNumber parsedNumber = _phoneNumberUtil.Parse(account?.ContactInfo?.Phone, string.Empty);
                AreaCodeSelect.Value = parsedNumber.HasNationalNumber && parsedNumber.HasCountryCode ? $"+{parsedNumber.CountryCode}" : $"+{areaCode}" ??
                                       AreaCodeSelect.Options.FirstOrDefault();
                // The national digits are reformatted for the selected region, and the input mask
                // is built from that result.
                FormatPhoneNumber(parsedNumber.NationalNumber.ToString());
            }
            else
            {
                AreaCodeSelect.Value = $"+{areaCode}" ?? AreaCodeSelect.Options.FirstOrDefault();
            }

            PopulateAddressInfo();
        }

        /// <summary>
        /// Reads the account manager's current account rather than the cached _account, so edits
        /// saved on the address page show up. Non-empty parts are joined one per line, with ZIP and
        /// city sharing a line; when Address1 is empty the prompt text is shown, even if other
        /// parts exist.
        /// </summary>
        private void PopulateAddressInfo()
        {
            var noAddressText = $"{FeatureResources.AccountSettingsGoToAddressText}";

            var contactInfo = _accountManager.GetAccount().ContactInfo;
            var addressComponents = new[] { contactInfo?.Address1, contactInfo?.Address2, $"{contactInfo?.ZipCode} {contactInfo?.City}", contactInfo?.State, LanguageProvider.ConvertCountryCodeToCountryName(contactInfo?.CountryCode) }.Where(s => !string.IsNullOrEmpty(s));
            var address = string.Join(Environment.NewLine, addressComponents.ToArray());
            var areaWithAddress = !string.IsNullOrEmpty(contactInfo?.Address1) ? address : string.Empty;

            AddressEntryInput.Description = string.IsNullOrEmpty(areaWithAddress) ? noAddressText : areaWithAddress;
        }

        /// <summary>
        /// IsValidPhoneNumber is recomputed on every re-query so bound views see the current state,
        /// but the return value depends only on the names: save is allowed when at least one of
        /// first or last name is filled in.
        /// </summary>
        private bool CanSave()
        {
            IsValidPhoneNumber = CheckPhoneNumber(PhoneNumber.Value);
            return !string.IsNullOrEmpty(FirstName.Value) || !string.IsNullOrEmpty(LastName.Value);
        }

        private void OnAddressChangeClicked()
        {
            NavigationService.NavigateToAccountAddress();
        }

        /// <summary>
        /// Runs under a loading scope. Every path that does not end in a successful update (no
        /// account, no ContactInfo, or the repository returning false) falls through to the generic
        /// error notification at the end.
        /// </summary>
        private async void OnSaveClicked()
        {
            if (_account != null)
            {
                using (PageLoader.CreateLoadingScope())
                {
                    _account.AdjustCountryAndLanguageCodes(LanguageProvider, "us", "en");

                    var newContactInfo = _account.ContactInfo;
                    if (newContactInfo is not null)
                    {
                        newContactInfo.FirstName = FirstName.Value;
                        newContactInfo.LastName = LastName.Value;
                        // The birthday is normalised to an invariant-culture string and also
                        // written back to the field, so the form shows exactly what was sent.
                        newContactInfo.Birthday = BirthdayInput.Value = BirthdayInput.Value.FormatDateStringToInvariantCulture();

                        // Display strings are mapped back to enum names by searching the manager's
                        // list for the selected text.
                        newContactInfo.Salutation = _accountManager.GetSalutations().FirstOrDefault(x => x.Value == SalutationSelect.Value).Key.ToString() ?? SalutationEnum.Unknown.ToString();
                        newContactInfo.Gender = _accountManager.GetGender().FirstOrDefault(x => x.Value == GenderSelect.Value).Key.ToString() ?? GenderEnum.Unknown.ToString();

                        // The stored phone is the selected code followed by the field's formatted
                        // text, e.g. "+1" and "(201) 555-0123" give "+1(201) 555-0123"; an empty
                        // number or code clears the stored phone.
                        if (!string.IsNullOrEmpty(PhoneNumber.Value) && !string.IsNullOrEmpty(AreaCodeSelect.Value))
                        {
                            newContactInfo.Phone = AreaCodeSelect.Value + PhoneNumber.Value;
                        }
                        else
                        {
                            newContactInfo.Phone = null;
                        }

                        var success = await Repository.UpdateContactInfoAsync(newContactInfo);

                        if (success)
                        {
                            _notificationManager.ShowNotification(
                                new NotificationMessage(
                                    FeatureResources.AccountSettingsUpdated,
                                    NotificationType.Success));
                            // Returns to the previous page after a successful save; the return
                            // skips the error notification below.
                            NavigationService.GoBack(1);
                            return;
                        }
                    }
                }
            }

            _notificationManager.ShowNotification(
                new NotificationMessage(
                    FeatureResources.GeneralSomethingWentWrong,
                    NotificationType.Error));
        }

        /// <summary>
        /// The region comes from the selector with its leading "+" dropped, e.g. "+44" gives 44,
        /// then "GB"; the number is parsed in that region and checked against its numbering plan.
        /// Only NumberParseException is turned into false.
        /// </summary>
        private bool CheckPhoneNumber(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return true; // Phone number can be empty
            }

            try
            {
                var regionCode = _phoneNumberUtil.GetRegionCodeForCountryCode(Convert.ToInt32(AreaCodeSelect.Value.Substring(1)));
                var parsedPhoneNumber = _phoneNumberUtil.Parse(phoneNumber, regionCode);
                return _phoneNumberUtil.IsValidNumber(parsedPhoneNumber);
            }
            catch (NumberParseException)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the entry mask from a national-format number: the given one, or the region's
        /// example mobile number when none is passed. Every digit becomes X, e.g. "(201) 555-0123"
        /// becomes "(XXX) XXX-XXXX". The field receives the formatted number only when one was
        /// passed and is cleared otherwise; any failure leaves mask and value as they were.
        /// </summary>
        private void FormatPhoneNumber(string phoneNumber = null)
        {
            try
            {
                var regionCode = _phoneNumberUtil.GetRegionCodeForCountryCode(Convert.ToInt32(AreaCodeSelect.Value.Substring(1)));
                var exampleNumber = _phoneNumberUtil.GetExampleNumberForType(regionCode, PhoneNumberType.MOBILE);
                var parsedExampleNumber = _phoneNumberUtil.Parse(phoneNumber ?? exampleNumber.NationalNumber.ToString(), regionCode);
                var formattedNumber = _phoneNumberUtil.Format(parsedExampleNumber, PhoneNumberFormat.NATIONAL);
                _phoneNumberEntry.MaskFormat = System.Text.RegularExpressions.Regex.Replace(formattedNumber, "\\d", "X");
                _phoneNumberEntry.Placeholder = string.Empty;
                PhoneNumber.Value = string.IsNullOrEmpty(phoneNumber) ? string.Empty : formattedNumber;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adapts the synchronous check to the entry's asynchronous Validator signature.
        /// </summary>
        private Task<bool> PhoneNumberValidityChangedAsync(string value)
        {
            var result = CheckPhoneNumber(value);

            return Task.FromResult(result);
        }
    }
}
