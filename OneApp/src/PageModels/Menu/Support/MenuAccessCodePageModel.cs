/*
 * Shows a support access code that lets someone else act on the account. On load, it fetches the
 * account's access codes and keeps the give-access code whose validity ends latest but is still in
 * the future. If no such code exists, it asks the repository for a new one and publishes an
 * analytics message with the minutes left. The code field is display-only. The footer buttons
 * share the current code or revoke it and return to the access-control page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Menu.Support
{
    public class MenuAccessCodePageModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// Used only to fill in the hours in the meta text shown under the code.
        /// </summary>
        private const int PinExpirationTimeoutHours = 24;

        private readonly IAppServices _appServices;
        private readonly IAccountManager _accountManager;
        private readonly IRepository _repository;
        private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;

        private AccountAccess _existingAccountAccess;
        private string _description;
        private FormFieldViewModel _accessCodeInput;
        private string _accessCodeMetaText;

        public MenuAccessCodePageModel
        (
            IAccountManager accountManager,
            IRepository repository,
            Lazy<ITinyMessengerHub> tinyMessengerHub, IAppServices appServices)
        {
            PageTitle = FeatureResources.AccessCodeText;
            _accountManager = accountManager;
            _repository = repository;
            _tinyMessengerHub = tinyMessengerHub;
            _appServices = appServices;

            _description = FeatureResources.AccessCodeInstallerText;
            // The entry is disabled, so the code is display-only and cannot be edited.
            _accessCodeInput = new FormFieldViewModel(new EntryInputViewModel { IsEnabled = false })
            {
                Title = FeatureResources.AccessCodeText
            };
            _accessCodeMetaText = string.Format(FeatureResources.AccessCodeTimerBeginsText, PinExpirationTimeoutHours);

            FooterViewModel.IsStatic = true;
            FooterViewModel.UsePrimaryButton(FeatureResources.AccessCodeShareText, new RelayCommand(OnShareCode));
            FooterViewModel.UseSecondaryButton(FeatureResources.AccessCodeEndAccess, new RelayCommand(OnEndAccess));
        }

        public string Description => _description;

        public FormFieldViewModel AccessCodeInput => _accessCodeInput;

        public string AccessCodeMetaText => _accessCodeMetaText;

        private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;

        private AccountAccess ExistingAccountAccess
        {
            get => _existingAccountAccess;
            set => Set(ref _existingAccountAccess, value);
        }

        protected override async Task OnDerivedLoadAsync()
        {
            var accountAccesses = await _repository.GetAccountControlAccessCodesAsync();
            // Expired codes and codes for other purposes are dropped, then the latest ValidTo
            // wins; for example, with codes valid until 10:00 and 12:00 and the time now 9:00, the
            // 12:00 code is chosen, and with none left the result is null.
            ExistingAccountAccess = accountAccesses.Where(x => x.Purpose == AccountAccessPurpose.GiveAccess && x.ValidTo > DateTime.UtcNow).OrderByDescending(lc => lc.ValidTo)
                .FirstOrDefault();

            if (ExistingAccountAccess is null)
            {
                // Not awaited, so the base load finishes before the new code arrives; the field
                // fills in when the repository returns.
                GenerateAccessCode();
            }
            else
            {
                _accessCodeInput.Value = ExistingAccountAccess.PinCode;
            }

            await base.OnDerivedLoadAsync();
        }

        private async void GenerateAccessCode()
        {
            if (ExistingAccountAccess is null || ExistingAccountAccess.ValidTo < DateTime.UtcNow)
            {
                var accountAccess = await _repository.GenerateAccountControlAccessCodeAsync();
                // A null result leaves the field empty and publishes no analytics.
                if (accountAccess is not null)
                {
                    ExistingAccountAccess = accountAccess;

                    _accessCodeInput.Value = ExistingAccountAccess.PinCode;

                    // Measured against PinCodeValidTo, not ValidTo; for example, 90.7 minutes left
                    // becomes 90 after the int cast, which truncates.
                    var minutesLeft = accountAccess.PinCodeValidTo.Subtract(DateTime.UtcNow).TotalMinutes;
                    TinyMessengerHub.Publish(new ImpersonationAnalyticsMessage(ImpersonationAnalyticsMessage.GiveAccessStatus,
                        (int)minutesLeft, 0));
                }
            }
        }

        private async void OnShareCode()
        {
            // With no code loaded, an empty string is shared.
            await _appServices.AppEssentials.ShareTextAsync(FeatureResources.AccessCodeText, ExistingAccountAccess?.PinCode ?? string.Empty);
        }

        private async void OnEndAccess()
        {
            await _accountManager.RevokeImpersonatorAccessAsync(ExistingAccountAccess?.PinCode);
            // Navigation back happens only after the revoke call has completed.
            _appServices.Navigation.NavigateBackToAccessControl();
        }
    }
}
