/*
 * Lets a user enter an access code and sign in as an impersonator. Each validation looks the code
 * up through the repository, keeps the result in Impersonation and enables the footer's hero
 * button only when the token is non-empty. Tapping the button builds an Impersonator from the
 * entered code and stored token, then publishes analytics with the minutes left before expiry. It
 * then signs in, starts the expiration timer and navigates depending on whether the account has
 * products.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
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
    public class MenuTakeControlPageModel : ContentArchetypeViewModel
    {
        private readonly IAccountManager _accountManager;
        private readonly IRepository _repository;
        private readonly Lazy<INavigationService> _navigationService;
        private readonly Lazy<IImpersonationManager> _impersonationManager;
        private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;

        private EntryInputViewModel _accessCodeInput;
        private FormFieldViewModel _accessCodeField;

        /// <summary>
        /// ValidateAccessCodeAsync rejects values shorter than this, and the same number is the
        /// entry's MaxLength.
        /// </summary>
        private readonly int maxLength = 11;

        public MenuTakeControlPageModel(
            IAccountManager accountManager,
            IRepository repository,
            Lazy<INavigationService> navigationService,
            Lazy<IImpersonationManager> impersonationManager,
            Lazy<ITinyMessengerHub> tinyMessengerHub)
        {
            _accountManager = accountManager;
            _repository = repository;
            _navigationService = navigationService;
            _impersonationManager = impersonationManager;
            _tinyMessengerHub = tinyMessengerHub;

            PageTitle = FeatureResources.PageTitleAccountControlTakeControl;

            // Validator connects each entry check to ValidateAccessCodeAsync, which both returns
            // validity and sets the button state.
            _accessCodeInput = new EntryInputViewModel()
            {
                Validator = ValidateAccessCodeAsync,
                MaxLength = maxLength,
                MaskFormat = "XXX-XXX-XXX-XXX-XXX-XXX"
            };

            _accessCodeField = new FormFieldViewModel(_accessCodeInput);
            _accessCodeField.Title = FeatureResources.AccessCodeText;
            _accessCodeField.ErrorText = FeatureResources.TakeControlInvalidCodeLabel;

            FooterViewModel.IsStatic = true;

            FooterViewModel.UseHeroButton(
                FeatureResources.TakeControlButtonText,
                new RelayCommand(OnTakeControl),
                false);
        }

        public string Description => FeatureResources.TakeControlEnterCode;

        public EntryInputViewModel AccessCodeInput => _accessCodeInput;

        public FormFieldViewModel AccessCodeField => _accessCodeField;

        private INavigationService NavigationService => _navigationService.Value;

        private IImpersonationManager ImpersonationManager => _impersonationManager.Value;

        private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;

        /// <summary>
        /// Set only when the repository returns a result, so a later lookup that returns null
        /// leaves the previous value in place; null before any successful lookup.
        /// </summary>
        private LoginAccessToken Impersonation { get; set; }

        private async void OnTakeControl()
        {
            try
            {
            using (PageLoader.CreateLoadingScope())
            {
                var pinCode = _accessCodeInput.Value;

                var impersonator = new Impersonator
                {
                    PinCode = pinCode,
                    AccessToken = Impersonation?.AccessToken,
                    ExpirationTime = Impersonation?.ExpiresTime,
                    SessionCreatedAt = DateTime.Now.ToString(),
                };

                // Remaining minutes are the parsed expiry minus now, truncated by the int cast, so
                // an expiry 29.9 minutes away gives 29. With no expiry the current time is parsed,
                // giving about zero.
                TinyMessengerHub.Publish(
                    new ImpersonationAnalyticsMessage(
                        ImpersonationAnalyticsMessage.TakeControlStatus,
                        (int)(DateTime.Parse(impersonator.ExpirationTime ?? DateTime.Now.ToString()) -
                              DateTime.Now).TotalMinutes,
                        0));

                // The expiration timer starts only after sign-in returns, and an exception from
                // either call skips navigation and reaches the catch below.
                await _accountManager.SignInAsImpersonatorAsync(impersonator);
                await ImpersonationManager.StartExpirationTimerAsync();

                // With products, the main tab opens without history; with none, the user goes back
                // to the product setup selector.
                if (_accountManager.GetProducts().Any())
                {
                    NavigationService.NavigateToMainTabNoHistory();
                }
                else
                {
                    NavigationService.NavigateBackToProductSetupSelector();
                }
            }
            }
            catch (Exception)
            {
                // Sign-in did not complete; stay on this page so the code can be entered again.
            }
        }

        private async Task<bool> ValidateAccessCodeAsync(string? value)
        {
            // Example: a 10-character value is below maxLength of 11, so the button is disabled
            // and the repository is not called.
            if (value is null || value.Length < maxLength)
            {
                FooterViewModel.Hero!.IsEnabled = false;
                return false;
            }

            var impersonation = await _repository.LoginAsImpersonatorAsync(value);

            if (impersonation is not null)
            {
                Impersonation = impersonation;
                // A result with a null or empty access token still replaces Impersonation but
                // counts as invalid.
                var isValid = !string.IsNullOrEmpty(Impersonation.AccessToken);

                FooterViewModel.Hero!.IsEnabled = isValid;

                return isValid;
            }

            FooterViewModel.Hero!.IsEnabled = false;

            return false;
        }
    }
}
