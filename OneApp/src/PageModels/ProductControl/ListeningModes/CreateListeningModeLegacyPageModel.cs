/*
 * Lets the user name a tone-touch preset passed in as JSON, then saves it as a listening mode on
 * the product found by jabber id. OnViewInitializedAsync fills _preset, Product and _isGamingMode,
 * and SaveAndGoBack reads all three, so the page must be initialized before the save command can
 * run. Each change to the name field re-queries CanSave, so saving needs a non-empty name. The
 * product's software version picks the save path: either a listening mode written to the product
 * and its speaker-link secondaries, or a preset created through the tone-touch manager.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Layouts.Archetypes;
using OneApp.Mozart.Helpers;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Messaging.Analytics;

namespace OneApp.PageModels.ProductControl.ListeningModes
{
    public class CreateListeningModeLegacyPageModel : FixedArchetypeModel
    {
        /// <summary>
        /// These are navigation parameter keys. OnViewInitializedAsync reads all three with the
        /// dictionary indexer, so a missing key throws KeyNotFoundException.
        /// </summary>
        public const string PresetParameterKey = "PresetParameterKey";
        public const string JabberIdParameterKey = "JabberIdParameterKey";
        public const string GamingModeKey = "GamingModeKey";

        private readonly IProductList _productList;
        private readonly IToneTouchManager _toneTouchManager;
        private readonly INavigationService _navigationService;
        private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;
        private readonly INotificationManager _notificationManager;
        private readonly ITinyMessengerHub _messengerHub;

        private ToneTouchPresets _preset;
        private bool _isGamingMode;

        public CreateListeningModeLegacyPageModel(
            IProductList productList,
            IToneTouchManager toneTouchManager,
            INavigationService navigationService,
            ISpeakerLinkGroupManager speakerLinkGroupManager,
            INotificationManager notificationManager,
            ITinyMessengerHub messengerHub)
        {
            // Only the tone-touch manager is null-checked; the other dependencies are stored as
            // given.
            _toneTouchManager = toneTouchManager.ThrowIfParameterIsNull(nameof(toneTouchManager));
            _productList = productList;
            _navigationService = navigationService;
            _speakerLinkGroupManager = speakerLinkGroupManager;
            _notificationManager = notificationManager;
            _messengerHub = messengerHub;
            PageTitle = FeatureResources.GeneralSave;

            // The same command drives the footer hero button and the entry's return key, so both
            // go through CanSave.
            var saveCommand = new GuardedRelayCommand(SaveAndGoBack, CanSave);
            // Every value change raises CanExecuteChanged, so the button is re-enabled or disabled
            // as the user types.
            var listeningmodeNameEntry = new EntryInputViewModel
            {
                Placeholder = FeatureResources.ChangeNamePlaceholder,
                ValueChangedCommand = new Command(saveCommand.RaiseCanExecuteChanged),
                ReturnCommand = saveCommand
            };

            ListeningModeNameFormFieldVM = new FormFieldViewModel(listeningmodeNameEntry)
            {
                Title = FeatureResources.PresetNameHeaderText,
                IsTextPredictionEnabled = false
            };

            FooterViewModel.UseHeroButton(FeatureResources.GeneralSave, saveCommand);
        }

        public FormFieldViewModel ListeningModeNameFormFieldVM { get; set; }

        public IProduct Product { get; private set; }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // The preset arrives as JSON text and is deserialized into a new object, which
            // SaveAndGoBack later renames.
            _preset = JsonSerializer.Deserialize<ToneTouchPresets>(parameters[PresetParameterKey]);
            var jabberId = parameters[JabberIdParameterKey];
            Product = _productList.ResolveByJabberId(jabberId);
            // The gaming flag is also JSON, so the value must be the text true or false; any other
            // text throws JsonException.
            _isGamingMode = JsonSerializer.Deserialize<bool>(parameters[GamingModeKey]);
            return base.OnViewInitializedAsync(parameters);
        }

        private bool CanSave()
        {
            // Only null or empty text is rejected, so a name made of spaces still counts as valid.
            return !string.IsNullOrEmpty(ListeningModeNameFormFieldVM.Value);
        }

        private async void SaveAndGoBack()
        {
            IsPageLoading = true;
            // The analytics message is published before the save starts, whatever the outcome, and
            // always with both counts set to zero.
            _messengerHub.Publish(ListeningModeAnalyticsMessage.CreateListeningMode(Product.ProductInfo, Product.ProductType, 0, 0));
            _preset.Name = ListeningModeNameFormFieldVM.Value;
            bool success = false;

            if (Product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(Product.ProductInfo.ProductSoftwareVersion()))
            {
                // The preset id must be numeric text. For example, "7" becomes 7, while
                // non-numeric text throws FormatException before anything is written.
                var id = int.Parse(_preset.Id);
                var listeningMode = MozartToneTouchHelper.CreateMozartListeningMode(id, ListeningModeNameFormFieldVM.Value, _preset);
                success = await Product.ListeningMode.CreateNewListeningModeAsync(listeningMode);

                var secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(Product);
                // success is combined with each secondary's result, so after the loop it is true
                // only when every speaker was written.
                foreach (var secondary in secondaries)
                {
                    success &= await secondary.ListeningMode.CreateNewListeningModeAsync(listeningMode);
                }

                // The new mode is made active only when the product and every secondary accepted
                // it. If any write fails, the created modes stay in place but none is activated.
                if (success)
                {
                    await Product.ListeningMode.SetActiveListeningModeAsync(listeningMode.Id);
                    foreach (var secondary in secondaries)
                    {
                        await secondary.ListeningMode.SetActiveListeningModeAsync(listeningMode.Id);
                    }
                }
            }
            else
            {
                success = await _toneTouchManager.CreatePresetAsync(Product, _preset, _isGamingMode);

                // Equalizer slots are refilled only after a successful create, on products with
                // equalizer presets, and only in gaming mode.
                if (success && Product.ProductType.Capabilities.PortableAudioCapabilities.HasEqualizerPresetsOnProduct && _isGamingMode)
                {
                    var presets = await _toneTouchManager.GetPresetsAsync(Product, _isGamingMode);

                    // At most the first three presets are copied, each to the slot matching its
                    // index. With five presets, slots 0 to 2 get presets 0 to 2; with two presets,
                    // only slots 0 and 1 are written.
                    for (var i = 0; i < presets.Count && i < 3; i++)
                    {
                        var preset = presets[i];
                        await Product.Equalizer.SetEqualizerValuesAsync(preset.Equalizer, i, false);
                    }
                }
            }

            // On failure a notification is shown, but the page still navigates back in the same
            // way.
            if (!success)
            {
                _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.PresetFailedToCreateNotificationText));
            }

            // The page goes back two pages on every outcome. The loading flag is cleared only
            // after the postponed loading scope completes.
            _navigationService.GoBack(2);
            await PageLoader.PostponeLoadingScopeAsync();
            IsPageLoading = false;
        }
    }
}
