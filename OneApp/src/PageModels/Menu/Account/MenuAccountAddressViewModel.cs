/*
 * Edits the account's postal address through five text fields and a country picker. The picker's
 * options come from the language provider. View initialization copies the account's contact info
 * into the fields. Each field edit makes the save command re-evaluate CanSave. Saving writes the
 * field values into that same contact info object, sends it through the account manager, and
 * navigates back only if the update does not throw. Value-change handlers are attached on load and
 * detached on unload, so the base lifecycle must call both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Accounts;
using OneApp.Helpers;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Menu.Account;

internal class MenuAccountAddressViewModel : ContentArchetypeViewModel
{
    private readonly IAccountManager _accountManager;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<ILanguageProvider> _languageProvider;
    private readonly Lazy<ISheetManager> _sheetManager;
    /// <summary>
    /// Set in OnViewInitializedAsync and changed in place by SaveChangesAsync; when the account has
    /// no contact info it stays null and saving does nothing.
    /// </summary>
    private ContactInfo? _accountAddress;
    /// <summary>
    /// Pairs of (display name, country code). Item1 fills the picker and is matched against
    /// Country.Value on save to recover Item2.
    /// </summary>
    private List<(string, string)> _countries = [];

    public MenuAccountAddressViewModel(
        IAccountManager accountManager,
        Lazy<INavigationService> navigationService,
        Lazy<ILanguageProvider> languageProvider,
        Lazy<ISheetManager> sheetManager)
    {
        PageTitle = FeatureResources.GeneralAddress;
        _accountManager = accountManager;
        _navigationService = navigationService;
        _languageProvider = languageProvider;
        _sheetManager = sheetManager;

        SaveCommand = new(SaveChangesAsync, CanSave);
        AddressLine1 = new(new EntryInputViewModel { Placeholder = FeatureResources.GeneralRequiredPlaceholder, Validator = ValidateAddressAsync }) { Title = FeatureResources.AccountSettingsAddressLine };
        AddressLine2 = new(new EntryInputViewModel()) { Title = FeatureResources.AccountSettingsAddressLine2 };
        Zipcode = new(new EntryInputViewModel { Placeholder = FeatureResources.GeneralRequiredPlaceholder, Validator = ValidateZipCodeAsync }) { Title = FeatureResources.AccountSettingsZipCode };
        City = new(new EntryInputViewModel { Placeholder = FeatureResources.GeneralRequiredPlaceholder, Validator = ValidateCityAsync }) { Title = FeatureResources.AccountSettingsCity };
        StateRegion = new(new EntryInputViewModel()) { Title = FeatureResources.AccountSettingsStateRegionProvince };

        // Reading LanguageProvider here resolves the lazy provider during construction, because
        // the picker needs its options up front.
        _countries = LanguageProvider.GetCountries().ToList();
        List<string> countryNames = _countries.Select(x => x.Item1).ToList();
        Country = new(new SelectInputViewModel(FeatureResources.RegisterCountryHeader, countryNames, SheetManager) { AllowDefaultValue = true }) { Title = FeatureResources.RegisterCountryHeader };
    }

    public override bool UseBigTitle => true;
    public GuardedRelayCommand SaveCommand { get; }
    public string ButtonText => FeatureResources.GeneralSave;
    public FormFieldViewModel Country { get; }
    public FormFieldViewModel AddressLine1 { get; }
    public FormFieldViewModel AddressLine2 { get; }
    public FormFieldViewModel Zipcode { get; }
    public FormFieldViewModel City { get; }
    public FormFieldViewModel StateRegion { get; }

    INavigationService NavigationService => _navigationService.Value;
    ILanguageProvider LanguageProvider => _languageProvider.Value;
    ISheetManager SheetManager => _sheetManager.Value;

    protected override Task OnViewInitializedAsync(IDictionary<string, string>? parameters)
    {
        var account = _accountManager.GetAccount();
        _accountAddress = account.ContactInfo;

        // Missing contact info or missing parts become empty strings, so the required fields fail
        // CanSave until they are filled.
        AddressLine1.Value = _accountAddress?.Address1 ?? string.Empty;
        AddressLine2.Value = _accountAddress?.Address2 ?? string.Empty;
        City.Value = _accountAddress?.City ?? string.Empty;
        Zipcode.Value = _accountAddress?.ZipCode ?? string.Empty;
        StateRegion.Value = _accountAddress?.State ?? string.Empty;
        // A null country code is passed to the converter as is, and whatever name it returns
        // becomes the picker value.
        Country.Value = LanguageProvider.ConvertCountryCodeToCountryName(_accountAddress?.CountryCode);

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// The three required-field validators share one pattern: the result is true only when the
    /// empty-text check returns null, and error text is written only for a non-empty message.
    /// </summary>
    private Task<bool> ValidateAddressAsync(string? address)
    {
        string? errorMessage = Validator.ValidateInputTextIsEmpty(address, FeatureResources.AccountSettingsAddressLine);
        // AddressLine1 is assigned after this validator is handed to its input in the constructor,
        // so the null check covers a call made before that assignment.
        if (AddressLine1 != null && !string.IsNullOrEmpty(errorMessage))
        {
            AddressLine1.ErrorText = errorMessage;
        }

        return Task.FromResult(errorMessage == null);
    }

    private Task<bool> ValidateZipCodeAsync(string? zipCode)
    {
        string? errorMessage = Validator.ValidateInputTextIsEmpty(zipCode, FeatureResources.AccountSettingsZipCode);
        if (Zipcode != null && !string.IsNullOrEmpty(errorMessage))
        {
            Zipcode.ErrorText = errorMessage;
        }

        return Task.FromResult(errorMessage == null);
    }

    private Task<bool> ValidateCityAsync(string? city)
    {
        string? errorMessage = Validator.ValidateInputTextIsEmpty(city, FeatureResources.AccountSettingsCity);
        if (City != null && !string.IsNullOrEmpty(errorMessage))
        {
            City.ErrorText = errorMessage;
        }

        return Task.FromResult(errorMessage == null);
    }

    /// <summary>
    /// These handlers are detached in OnDerivedUnloadAsync; without that pairing, a second load
    /// would attach another copy and each edit would raise the notification twice.
    /// </summary>
    protected override async Task OnDerivedLoadAsync()
    {
        AddressLine1.ActionViewModel.ValueChanged += OnValueChanged;
        AddressLine2.ActionViewModel.ValueChanged += OnValueChanged;
        City.ActionViewModel.ValueChanged += OnValueChanged;
        Zipcode.ActionViewModel.ValueChanged += OnValueChanged;
        StateRegion.ActionViewModel.ValueChanged += OnValueChanged;
        Country.ActionViewModel.ValueChanged += OnValueChanged;

        await base.OnDerivedLoadAsync();
    }

    protected override async Task OnDerivedUnloadAsync()
    {
        AddressLine1.ActionViewModel.ValueChanged -= OnValueChanged;
        AddressLine2.ActionViewModel.ValueChanged -= OnValueChanged;
        City.ActionViewModel.ValueChanged -= OnValueChanged;
        Zipcode.ActionViewModel.ValueChanged -= OnValueChanged;
        StateRegion.ActionViewModel.ValueChanged -= OnValueChanged;
        Country.ActionViewModel.ValueChanged -= OnValueChanged;

        await base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// An edit only makes the command re-query CanSave; nothing is validated or saved here.
    /// </summary>
    private void OnValueChanged(object? sender, InputEventArgs e) => SaveCommand.RaiseCanExecuteChanged();

    /// <summary>
    /// async void because the command takes a plain action; an exception from the update is
    /// caught here, and the edited values are taken back off the account's contact info.
    /// </summary>
    private async void SaveChangesAsync()
    {
        // With no contact info loaded there is nothing to update, so the command returns without
        // feedback or navigation.
        if (_accountAddress is not null)
        {
            // The loading scope stays open through the update and GoBack, and closes when the
            // using block ends on either path.
            using (PageLoader.CreateLoadingScope())
            {
                // Old values are captured first because the edits are written straight into the
                // shared contact info object before the update call.
                var oldAddress1 = _accountAddress.Address1;
                var oldAddress2 = _accountAddress.Address2;
                var oldCity = _accountAddress.City;
                var oldZipCode = _accountAddress.ZipCode;
                var oldState = _accountAddress.State;
                var oldCountryCode = _accountAddress.CountryCode;

                _accountAddress.Address1 = AddressLine1.Value;
                _accountAddress.Address2 = AddressLine2.Value;
                _accountAddress.City = City.Value;
                _accountAddress.ZipCode = Zipcode.Value;
                _accountAddress.State = StateRegion.Value;
                // FirstOrDefault on a value tuple yields (null, null) when no name matches, so
                // Item2 is null. For example, a picker value missing from _countries falls back to
                // the device country code.
                _accountAddress.CountryCode = _countries.FirstOrDefault(x => x.Item1.Equals(Country.Value)).Item2 ?? LanguageProvider.DeviceCountryCode;

                try
                {
                    await _accountManager.UpdateContactInfoAsync(_accountAddress);
                }
                catch (Exception)
                {
                    _accountAddress.Address1 = oldAddress1;
                    _accountAddress.Address2 = oldAddress2;
                    _accountAddress.City = oldCity;
                    _accountAddress.ZipCode = oldZipCode;
                    _accountAddress.State = oldState;
                    _accountAddress.CountryCode = oldCountryCode;
                    return;
                }

                // Reached only when the update did not throw; on failure the user stays on the
                // page with the edits still in the fields.
                NavigationService.GoBack();
            }
        }
    }

    /// <summary>
    /// AddressLine2 and StateRegion are optional and the other four must be non-empty. This gates
    /// only the command, separately from the per-field validators.
    /// </summary>
    private bool CanSave() => !string.IsNullOrEmpty(AddressLine1.Value) && !string.IsNullOrEmpty(City.Value) && !string.IsNullOrEmpty(Zipcode.Value) && !string.IsNullOrEmpty(Country?.Value);
}
