/*
 * Collects net-promoter-style feedback about one product. The form has a 1–5 rating, a free-text
 * experience editor, a usage checklist whose Other entry reveals its own editor, a contact-me
 * switch and a privacy link. The product is resolved from the navigation parameters when the view
 * initializes. The save command stays disabled until a rating in range is chosen. Saving packs
 * every field into one RegisterNPSFeedback request, and only a successful send shows a
 * notification and navigates back. Leaving the page opens a confirmation dialog with Exit and Stay
 * choices.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Feedback;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Helpers;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Layouts.Pages.Feedback;
using OneApp.Resources.Style;
using OneApp.Strings;
using OneApp.Core.Models.Messaging;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Helpers;
using OneApp.Utilities.App;
using OneApp.Controls.ViewModels.Buttons.Containers;

namespace OneApp.PageModels.Products.Support
{
    public class ProductFeedbackPageModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// Save reads this editor's Value as the feedback reason.
        /// </summary>
        private EditorInputViewModel ExperienceVm = new EditorInputViewModel();
        /// <summary>
        /// The text of this editor is sent as OtherUsage only while the Other checkbox is checked.
        /// </summary>
        private EditorInputViewModel _otherReasonVm = new EditorInputViewModel();
        private readonly System.Lazy<IAppServices> _appServices;
        private readonly System.Lazy<IDialogManager> _dialogManager;
        private readonly System.Lazy<IFeedbackManager> _feedbackManager;
        private readonly IProductList _productList;
        private IProduct _product;
        /// <summary>
        /// Stays null until the user picks a rating; CanSave rejects null.
        /// </summary>
        private int? _selectedRating;
        /// <summary>
        /// The checkbox cells are created in SetupUsageList, and Save reads their values with
        /// null-conditional access.
        /// </summary>
        private CheckboxActionCellViewModel? _usedUSBCPhoneCell;
        private CheckboxActionCellViewModel? _usedUSBCComputerCell;
        private CheckboxActionCellViewModel? _usedBTSingleDeviceCell;
        private CheckboxActionCellViewModel? _usedBTMultiDeviceCell;
        private CheckboxActionCellViewModel? _otherCell;
        private ObservableCollection<CheckboxActionCellViewModel> _productUsageList;
        private bool _otherEditorVisible;
        /// <summary>
        /// This is the navigation parameter key holding the product's jabber id.
        /// </summary>
        public static readonly string JabberIdKey = "ProductFeedbackViewModel";
         public ProductFeedbackPageModel(IProductList productList,
                        System.Lazy<IAppServices> appServices,
                        System.Lazy<IDialogManager> dialogManager,
                        System.Lazy<IFeedbackManager> feedbackManager)
         {
            _productList = productList;
            _appServices = appServices;
            _dialogManager = dialogManager;
            _feedbackManager = feedbackManager;
            PageTitle = FeatureResources.FeedbackTitle;
            ExperienceVm.Lines = 5;
            ExperienceVm.Placeholder = FeatureResources.GeneralWriteYourDescriptionHere;
            // The validator is assigned before ExperienceEditor exists, which is why the
            // validation method checks the editor for null before writing error text.
            ExperienceVm.Validator = ValidateExperienceEditorText;
            ExperienceEditor = new FormFieldViewModel(ExperienceVm);


            _otherReasonVm.Lines = 2;
            _otherReasonVm.Validator = ValidateOtherReasonEditorText;
            OtherEditor = new FormFieldViewModel(_otherReasonVm);
            // The editor stays hidden until the Other checkbox is checked; OtherEditorVisible
            // keeps it in sync.
            OtherEditor.IsVisible = false;

            ContactMeCell = new SwitchActionCellViewModel(FeatureResources.FeedbackContactMe);

            // CanSave is re-evaluated only when SelectedRating's setter raises CanExecuteChanged.
            SaveCommand = new GuardedRelayCommand(Save, CanSave);

            
            // The privacy tag inside the policy text becomes a link that opens the privacy URL in
            // the browser.
            FeedbackPolicyDescription.SetLink(StringExtensions.PrivacyLinkTag, new RelayCommand(OpenPrivacyURL));
            SetupUsageList();
            FooterViewModel.UseHeroButton(FeatureResources.GeneralSubmitFeedback, SaveCommand);
        }

        public FormattedText FeedbackPolicyDescription { get; } = new(FeatureResources.FeedbackPolicyDescription);

        public string FeedbackDescription { get; set; } = string.Empty;

        public int? SelectedRating
        {
            get => _selectedRating;
            set
            {
                _ = Set(ref _selectedRating, value);
                // Example: choosing rating 3 raises the event, CanSave returns true, and the
                // submit button enables.
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        public ObservableCollection<CheckboxActionCellViewModel> ProductUsageList
        {
            get => _productUsageList;
            set => Set(ref _productUsageList, value);
        }

        public bool OtherEditorVisible
        {
            get => _otherEditorVisible;
            set
            {
                _ = Set(ref _otherEditorVisible, value);
                // The setter mirrors the flag onto the editor's own IsVisible, so both stay in
                // step.
                OtherEditor.IsVisible = value;
            }
        }

        public GuardedRelayCommand SaveCommand { get; }

        public int MaxRating => 5;

        public SwitchActionCellViewModel ContactMeCell { get; set; }

        public FormFieldViewModel ExperienceEditor { get; set; }

        public FormFieldViewModel OtherEditor { get; set; }

        public string RatingLabelMinText => FeatureResources.FeedbackRatingMinText;

        public string RatingLabelMaxText => FeatureResources.FeedbackRatingMaxText;

        public string DescribeExperience => FeatureResources.FeedbackDescribeExperience;

        public string ContactMeToggleTitle => FeatureResources.FeedbackMayWeContactYou;

        /// <summary>
        /// A new FormattedText is built on every read. Break keywords become new lines, and colour
        /// tags become spans in the normal and disabled states.
        /// </summary>
        public FormattedText ProductUsageChecklistTitle => new FormattedText(FeatureResources.FeedbackProductUsageChecklistTitle.ReplaceBreakKeywordsWithNewLines())
            .ConvertColorTagsToSpan(SpanState.Normal, SpanState.Disabled);

        public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Default;

        public override bool ShouldShowExitMessage => true;

        private IAppServices AppServices => _appServices.Value;

        private IDialogManager DialogManager => _dialogManager.Value;


        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // The dictionary is indexed directly, so a missing JabberIdKey throws
            // KeyNotFoundException.
            _product = _productList.ResolveByJabberId(parameters[JabberIdKey]);
            return base.OnViewInitializedAsync(parameters);
        }

        private void SetupUsageList()
        {
            FeedbackDescription = FeatureResources.FeedbackDescription.SafeFormat(_product?.FriendlyName);
            _usedUSBCPhoneCell = new CheckboxActionCellViewModel(FeatureResources.FeedbackProductUsageUSBOverPhone);
            _usedUSBCComputerCell = new CheckboxActionCellViewModel(FeatureResources.FeedbackProductUsageUSBOverComputer);
            _usedBTSingleDeviceCell = new CheckboxActionCellViewModel(FeatureResources.FeedbackProductUsageBluetoothOneDevice);
            _usedBTMultiDeviceCell = new CheckboxActionCellViewModel(FeatureResources.FeedbackProductUsageBluetoothMultipleDevices);
            // Only the Other cell gets a CheckedCommand; the other four cells just hold a value
            // for Save.
            _otherCell = new CheckboxActionCellViewModel(FeatureResources.GeneralOther)
            {
                CheckedCommand = new Command<CheckboxActionCellViewModel>(OnOtherChecked)
            };
            ProductUsageList = new ObservableCollection<CheckboxActionCellViewModel>
            {
                _usedUSBCPhoneCell,
                _usedUSBCComputerCell,
                _usedBTSingleDeviceCell,
                _usedBTMultiDeviceCell,
                _otherCell
            };
        }

        /// <summary>
        /// In the dialog, Exit dismisses it and then navigates back, while Stay only dismisses it.
        /// </summary>
        protected override void OnExitSetup()
        {
            var heroViewModel = new HeroDialogViewModel(
                FeatureResources.GeneralAreYouSure,
                FeatureResources.FeedbackExitMessage,
                null,
                null,
                null,
                ProductImageType.Hero2Static,
                null)
            {
                SecondaryButtonViewModel =
                {
                    Text = FeatureResources.GeneralExit,
                    Command = new RelayCommand(GoBack)
                },
                HeroButtonViewModel =
                {
                    Text = FeatureResources.GeneralStay,
                    Command = new RelayCommand(DismissDialogAsync)
                }
            };

            DialogManager.DisplayHeroNofiticationAsDialogAsync(heroViewModel);
        }

        private void OnOtherChecked(CheckboxActionCellViewModel model)
        {
            // Unchecking Other clears its text, so checking it again starts with an empty editor.
            if (!model.Value)
            {
                OtherEditor.Value = string.Empty;
            }

            OtherEditorVisible = model.Value;
        }

        private void OpenPrivacyURL()
        {
            Browser.OpenAsync(Core.Constants.LicenseConstants.PrivacyUrl);
        }

        private Task<bool> ValidateExperienceEditorText(string editorText)
        {
            // A null error means the text fits within 1000 characters and validation passes;
            // otherwise the error is shown on the editor.
            string errorResponse = Validator.ValidateCharacterLength(editorText, 1000);
            if (ExperienceEditor != null && !string.IsNullOrEmpty(errorResponse))
            {
                ExperienceEditor.ErrorText = errorResponse;
            }
            return Task.FromResult(errorResponse == null);
        }

        private Task<bool> ValidateOtherReasonEditorText(string editorText)
        {

            // Same rule as the experience editor, with a 100-character limit.
            string errorResponse = Validator.ValidateCharacterLength(editorText, 100);
            if (OtherEditor != null && !string.IsNullOrEmpty(errorResponse))
            {
                OtherEditor.ErrorText = errorResponse;
            }
            return Task.FromResult(errorResponse == null);
        }

        private async void Save()
        {
            // If no product was resolved, the serial number and the software version are sent as
            // null.
            RegisterNPSFeedback npsFeedback = new RegisterNPSFeedback
            {
                SerialNumber = _product?.ProductInfo.Serial,
                SoftwareVersion = _product == null ? null : VersionHelper.ConvertVersionToString(_product.ProductInfo.ProductSoftwareVersion()),
                Rating = SelectedRating,
                Reason = ExperienceVm.Value,
                UsedUsbcPhone = _usedUSBCPhoneCell?.Value,
                UsedUsbcComputer = _usedUSBCComputerCell?.Value,
                UsedBTSingleDevice = _usedBTSingleDeviceCell?.Value,
                UsedBTMultiDevice = _usedBTMultiDeviceCell?.Value,
                OtherUsage = _otherCell?.Value == true ? _otherReasonVm.Value : null,
                CanBeContacted = ContactMeCell.Value
            };

            // When the send returns false, nothing is shown and the page stays open with its
            // inputs kept.
            bool feedbackResult = await _feedbackManager.Value.SendProductNPSFeedbackAsync(npsFeedback);

            if (feedbackResult)
            {
                AppServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.FeedbackSuccessMessage, NotificationType.Success));
                AppServices.Navigation.GoBack();
            }
        }

        private async void GoBack()
        {
            // The dismissal is awaited first, so the dialog is closed before the navigation goes
            // back.
            await DialogManager.DismissAsync();
            AppServices.Navigation.GoBack();
        }

        private void DismissDialogAsync()
        {
            // The dismissal is started without being awaited.
            DialogManager.DismissAsync();
        }

        /// <summary>
        /// The pattern rejects null and anything outside 1–5. Example: null or 0 gives false, and 5
        /// gives true.
        /// </summary>
        private bool CanSave() =>
             SelectedRating is >= 1 and <= 5;
        
    }
}
