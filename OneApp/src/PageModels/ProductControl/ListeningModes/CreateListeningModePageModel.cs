/*
 * Names and saves a new listening mode for the product given by jabber id, passing the preset
 * through as an unparsed string to ListeningModeHelper.CreateListeningModeAsync.
 * OnViewInitializedAsync stores the product and preset that SaveAndGoBack uses. The name field
 * re-queries CanSave on every change, so saving requires a non-empty name. Speaker-link
 * secondaries are looked up only for products that support Mozart stereo pairs. Analytics are
 * published only after a successful save on a MozartProduct.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Layouts.Archetypes;
using OneApp.Mozart.Models;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Messaging.Analytics;

namespace OneApp.PageModels.ProductControl.ListeningModes
{
    public class CreateListeningModePageModel : FixedArchetypeModel
    {
        public const string PresetParameterKey = "PresetParameterKey";
        public const string JabberIdParameterKey = "JabberIdParameterKey";
        public const string GamingModeKey = "GamingModeKey";

        private readonly IProductList _productList;
        private readonly INavigationService _navigationService;
        private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;
        private readonly INotificationManager _notificationManager;
        private readonly ITinyMessengerHub _messengerHub;

        private IProduct _product;
        private string _preset;

        public CreateListeningModePageModel(
            IProductList productList,
            INavigationService navigationService,
            ISpeakerLinkGroupManager speakerLinkGroupManager,
            INotificationManager notificationManager,
            ITinyMessengerHub messengerHub)
        {
            _productList = productList;
            _navigationService = navigationService;
            _speakerLinkGroupManager = speakerLinkGroupManager;
            _notificationManager = notificationManager;
            _messengerHub = messengerHub;
            PageTitle = FeatureResources.GeneralSave;

            // One command backs both the footer button and the entry's return key, so both are
            // gated by CanSave.
            var saveCommand = new GuardedRelayCommand(SaveAndGoBack, CanSave);
            var listeningmodeNameEntry = new EntryInputViewModel
            {
                Placeholder = FeatureResources.ChangeNamePlaceholder,
                ValueChangedCommand = new GuardedRelayCommand(saveCommand.RaiseCanExecuteChanged),
                ReturnCommand = saveCommand
            };

            ListeningModeNameFormFieldVM = new FormFieldViewModel(listeningmodeNameEntry)
            {
                Title = FeatureResources.PresetNameHeaderText,
                IsTextPredictionEnabled = false
            };

            FooterViewModel.UseHeroButton(FeatureResources.AccountSettingsSave, saveCommand);
        }

        public FormFieldViewModel ListeningModeNameFormFieldVM { get; set; }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            var jabberId = parameters[JabberIdParameterKey];
            _product = _productList.ResolveByJabberId(jabberId);
            // The preset is kept as the raw parameter string, with no deserialization on this
            // page.
            _preset = parameters[PresetParameterKey];
            return base.OnViewInitializedAsync(parameters);
        }

        private bool CanSave()
        {
            // The null-conditional makes CanSave return false if it is queried before the form
            // field is assigned in the constructor.
            return !string.IsNullOrEmpty(ListeningModeNameFormFieldVM?.Value);
        }

        private async void SaveAndGoBack()
        {
            IsPageLoading = true;

            // If no product resolved from the jabber id, nothing is saved, no notification appears
            // and no navigation happens; only the loading flag is cleared.
            if (_product is not null)
            {
                // The list starts empty, so products without stereo-pair support pass no
                // secondaries to the helper and report a count of zero.
                var secondaries = new List<IProduct>();

                if (_product.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair)
                {
                    secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_product);
                }

                var success = await ListeningModeHelper.CreateListeningModeAsync(_product, ListeningModeNameFormFieldVM.Value, secondaries, _preset);

                if (!success)
                {
                    _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.PresetFailedToCreateNotificationText));
                }
                else if (_product is MozartProduct)
                {
                    var listeningModes = await _product.ListeningMode.GetAvailableListeningModesAsync();
                    _messengerHub.Publish(ListeningModeAnalyticsMessage.CreateListeningMode(_product.ProductInfo, _product.ProductType, listeningModes.Count(), secondaries.Count()));
                }

                // The page goes back two pages whether the save succeeded or failed.
                _navigationService.GoBack(2);
                await PageLoader.PostponeLoadingScopeAsync();
            }

            IsPageLoading = false;
        }
    }
}
