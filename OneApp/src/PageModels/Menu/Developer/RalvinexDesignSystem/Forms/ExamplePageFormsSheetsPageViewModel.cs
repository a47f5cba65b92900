/*
 * Builds a developer page that lists one action cell per sample sheet or dialog and opens the
 * matching sheet when that cell's command runs. The constructor stores the injected managers,
 * several of them behind Lazy so they are resolved only when a handler first reads Value, then
 * fills ActionList. Most handlers build a one-off sheet model and hand it to the sheet manager.
 * The Bluetooth device handlers instead share _deviceListGroup, so a device deleted there is still
 * gone the next time that sheet opens. Dialog handlers go through ShowDisplayPromptAsync, which
 * maps up to three text/command pairs onto the dialog's buttons.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Models.Products;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Enums.Sheets;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Product;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductSelect;
using OneApp.Interfaces;
using OneApp.Application.Interfaces.Services;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

using Microsoft.Maui.Graphics;
using Core.Enums.Products;
using FlowDirection = Controls.ViewModels.Sheets.FlowDirection;
using Application.Factories;
using Core.Models.Animation;
using Core.Models.FontImage;
using Core.Models.Images;
using Core.Models.Messaging;
using Application.Interfaces.Services;
using Cloud;
using Controls.Enums;
using Controls.ViewModels.Buttons;
using Controls.ViewModels.Dialogs;
using Controls.ViewModels.HeaderMenu;
using Controls.ViewModels.ListItems.ActionCell;
using Controls.ViewModels.SelectableCells;
using Core.Enums.Media;
using Core.Interfaces;
using Core.Interfaces.Managers;
using Core.Interfaces.Managers.Social;
using Core.Interfaces.ReleseNotes;
using Interfaces;
using Layouts.Archetypes;
using Microsoft.Maui.Accessibility;
using Microsoft.Maui.Controls;
using Models.Notifications;
using Application.Providers.ProductSetup;
using Sentry;
using Services;
using Styles;
using SharedPlatforms.Interfaces.Discovery;
using SharedPlatforms.Interfaces.Product.ProductDiscovery;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Application.Interfaces.Providers;
using OneApp.Core.Enums.Product;

/// <summary>
/// Sets PageTitle and ActionList, the two inherited properties the list page is driven by.
/// </summary>
internal class ExamplePageFormsSheetsPageViewModel : ListArchetypeViewModel
{
    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    /// <summary>
    /// The Lazy dependencies are resolved on their first Value access, so building this view model
    /// does not create them; the repository, BLE discovery and setup initializer are passed on
    /// still unresolved to each SetupReadyProduct.
    /// </summary>
    private readonly Lazy<IRepository> _repository;
    private readonly ISheetManager _sheetManager;
    private readonly Lazy<IBleDiscoveryManager> _bleDiscovery;
    private readonly Lazy<IProductSetupInitializer> _productSetupInitializer;

    private readonly IIntroductionSheetManager _introductionSheetManager;
    private readonly Lazy<OneApp.Core.Interfaces.ReleseNotes.IReleaseNotesManager> _releaseNotesManager;

    private readonly Lazy<IProductDiscoveryManager> _productDiscoveryManager;

    private readonly Lazy<IDialogManager> _dialogManager;
    private readonly Lazy<IWeChatAuthenticationManager> _weChatAuthenticationManager;

    /// <summary>
    /// Kept as a field, unlike the other cells, because NavigateToSelectableAnimationCellSheet
    /// reads its InfoValue to decide which animation option starts selected.
    /// </summary>
    private readonly CommandActionCellViewModel _selectableAnimationCell;
    /// <summary>
    /// Null until the Bluetooth sheet is first opened; after that it holds the device list that the
    /// delete dialog and swipe actions remove entries from.
    /// </summary>
    private SelectableCellGroupViewModel _deviceListGroup;

    public ExamplePageFormsSheetsPageViewModel(IAppManagers appManagers, IAppServices appServices, Lazy<IRepository> repository, ISheetManager sheetManager, IIntroductionSheetManager introductionSheetManager, Lazy<IBleDiscoveryManager> bleDiscovery, Lazy<IProductSetupInitializer> productSetupInitializer, Lazy<IProductDiscoveryManager> productDiscoveryManager, Lazy<IReleaseNotesManager> releaseNotesManager, Lazy<IDialogManager> dialogManager, Lazy<IWeChatAuthenticationManager> weChatAuthenticationManager)
    {
        _appManagers = appManagers;
        _repository = repository;
        _sheetManager = sheetManager;
        _bleDiscovery = bleDiscovery;
        _productSetupInitializer = productSetupInitializer;
        _productDiscoveryManager = productDiscoveryManager;
        _weChatAuthenticationManager = weChatAuthenticationManager;
        _releaseNotesManager = releaseNotesManager;
        _dialogManager = dialogManager;
        _appServices = appServices;

        _introductionSheetManager = introductionSheetManager;

        PageTitle = "Sheets";


        // This must be assigned before SetActionList runs, because that method puts this field
        // into the list; called in the other order, the list would hold a null entry.
        _selectableAnimationCell = new CommandActionCellViewModel("Selectable Animation Cell Sheet", new RelayCommand(NavigateToSelectableAnimationCellSheet));

        SetActionList();
    }

    /// <summary>
    /// Sample body text with an inline link tag, used as the description of the notification
    /// dialog.
    /// </summary>
    public string LongerText => "Once Upon a Time is an <link>American</link> fantasy drama television series that premiered" +
                                " on October 23, 2011, on ABC and something else and something else. end.";

    /// <summary>
    /// Reading this property resolves the lazy discovery manager the first time.
    /// </summary>
    public IProductDiscoveryManager ProductDiscoveryManager => _productDiscoveryManager.Value;

    public IReleaseNotesManager ReleaseNotesManager => _releaseNotesManager.Value;

    private IWeChatAuthenticationManager WeChatAuthenticationManager => _weChatAuthenticationManager.Value;

    private void SetActionList()
    {
        // Cells appear in the order they are added here. The two image/video entries share one
        // handler: the second passes true as the command parameter so that OpenNewProductSheet
        // shows the image-only variant.
        var tempActionCollection = new ObservableCollection<ActionCellBaseViewModel>
        {
            new CommandActionCellViewModel("New Product in Home (image/video)", new RelayCommand<bool>(OpenNewProductSheet)),
            new CommandActionCellViewModel("New Product in Home (image only)", new RelayCommand<bool>(OpenNewProductSheet), commandParameter: true),

            new CommandActionCellViewModel("New Product in Home (nearby products)", new RelayCommand(OpenNewProductSheetNearbyAsync)),

            new CommandActionCellViewModel("Alarms Sheet", new RelayCommand(OpenAlarmsSheet)),

            new CommandActionCellViewModel("Introduction Sheet - Long press", new RelayCommand(OpenIntroductionSheetLongPress)),
            new CommandActionCellViewModel("Introduction Sheet - New Home Screen", new RelayCommand(OpenIntroductionSheetNewHomeScreenExperience)),
            new CommandActionCellViewModel("Introduction Sheet - Digital Power Link", new RelayCommand(OpenIntroductionSheetDigitalPowerLink)),

            new CommandActionCellViewModel("Patch notes sheet", new RelayCommand(OpenPatchNotesSheet)),

            _selectableAnimationCell,

            new CommandActionCellViewModel(Unfinished.LocationsAndZones.Text("My products"), new RelayCommand(OpenLocationsSheet)),

            new CommandActionCellViewModel("Bluetooh devices list", new RelayCommand(OpenBluetoothDevicesSheet)),

            new CommandActionCellViewModel("Notification dialog", new RelayCommand(OpenNotificationDialog)),
            new CommandActionCellViewModel("Radio options sheet", new RelayCommand(() => OpenRadioOptionsSheet(false))),
            new CommandActionCellViewModel("Radio options sheet with buttons", new RelayCommand(() => OpenRadioOptionsSheet(false, true))),
            new CommandActionCellViewModel("Radio options sheet (checkboxes)", new RelayCommand(() => OpenRadioOptionsSheet(true))),

            new CommandActionCellViewModel("WechatSheet", new RelayCommand(() => ShowSheetForWeChat(true, string.Empty))),
            new CommandActionCellViewModel("External speaker", new RelayCommand(ShowExternalSpeakerSheet)),
            new CommandActionCellViewModel("Basic selection sheet", new AsyncRelayCommand(ShowBasicSelectionSheetAsync)),


        };
        // ActionList is replaced once as a whole collection rather than filled item by item.
        ActionList = tempActionCollection;
    }

    private async void ShowExternalSpeakerSheet() => await _sheetManager.DisplayExternalSpeakerSwitchExplanationAsync();

    /// <summary>
    /// The campaign flag picks both the text pair and the button labels: with it set, a null header
    /// or description falls back to the competition resources; without it, the sign-in texts are
    /// used. The list entry calls this with the flag set and no header or description, so it always
    /// shows the resource competition texts.
    /// </summary>
    private async void ShowSheetForWeChat(bool shouldShowCampaign, string currentCampaignURL, string campaignHeader = null, string campaignDescription = null)
    {
        var title = string.Empty;
        var description = string.Empty;

        if (shouldShowCampaign)
        {
            title = campaignHeader ?? FeatureResources.WeChatCompetitionHeader;
            description = campaignDescription ?? FeatureResources.WeChatCompetitionDescription;
        }
        else
        {
            title = FeatureResources.WeChatSignIn;
            description = FeatureResources.WeChatConvertDescription;
        }

        var imageTypes = new List<ImageType> { ImageType.Wechat };

        // The same flag chooses the call-to-action and meta button labels, so title, description
        // and buttons always come from the same set.
        var ctaButtonText = shouldShowCampaign ? FeatureResources.WeChatCompetitionTitle : FeatureResources.WeChatConvertMetaText;
        var metaButtonText = shouldShowCampaign ? FeatureResources.WeChatCompetitionButton : FeatureResources.WeChatUseAccount;

        await _sheetManager.DisplayWeChatSheetAsync(title, imageTypes, description, ctaButtonText, metaButtonText, shouldShowCampaign, WeChatAuthenticationManager);
    }

    /// <summary>
    /// The three introduction handlers differ only in the enum value passed to the introduction
    /// sheet manager.
    /// </summary>
    private void OpenIntroductionSheetLongPress()
    {
        _introductionSheetManager.ShowExampleSheet(IntroductionSheetEnum.Longpress);
    }

    private void OpenIntroductionSheetNewHomeScreenExperience()
    {
        _introductionSheetManager.ShowExampleSheet(IntroductionSheetEnum.NewHomeScreenExperience);
    }

    private void OpenIntroductionSheetDigitalPowerLink()
    {
        _introductionSheetManager.ShowExampleSheet(IntroductionSheetEnum.DigitalPowerLink);
    }

    private void OpenPatchNotesSheet()
    {
        // Reading ReleaseNotesManager resolves the lazy manager; the resulting task goes to
        // BackgroundTask.RunNonBlocking instead of being awaited, so this synchronous command
        // handler returns at once.
        BackgroundTask.RunNonBlocking(ReleaseNotesManager.ShowReleaseNotesSheetAsync());
    }

    private void OpenLocationsSheet()
    {
        List<LocationItem> locations = _appManagers.DeviceLocationManager.GetAllDeviceLocations();
        // The property pattern is false both for a null list and for an empty one, so either case
        // falls through to the plain products sheet.
        if (locations is { Count: > 0 })
        {
            // With at least one location the sheet is built from those locations; the sheet
            // manager is also passed in so the sheet view model can use it.
            var locationsViewModel = new MyProductsLocationsSheetViewModel(_appManagers, _appServices, _sheetManager, locations);
            BackgroundTask.RunNonBlocking(_sheetManager.DisplayMyProductsLocationsSheetAsync(locationsViewModel));
        }
        else
        {
            var productsViewModel = new MyProductsSheetViewModel(_appManagers, _appServices, _sheetManager);
            BackgroundTask.RunNonBlocking(_sheetManager.DisplayMyProductsSheetAsync(productsViewModel));
        }
    }

    private void OpenNotificationDialog()
    {
        // The three tuples fill the primary, secondary and destructive buttons in that order: only
        // Ok gets a command, which dismisses the dialog, Discard has a label but no command, and
        // the destructive slot is left empty.
        BackgroundTask.RunNonBlocking(ShowDisplayPromptAsync(
            "Title",
            ImageType.Add,
            LongerText,
            (
                "Ok",
                    new RelayCommand(() =>
                    {
                        _dialogManager.Value.DismissAsync();
                    })
            ),
            ("Discard", null),
            (null, null)));
    }



    /// <summary>
    /// useNewRadioCells switches between check-mark cells and plain radio cells, both built from
    /// the same three ids and labels; in each set only the second option gets true as its third
    /// argument. withButtons adds a footer with primary and hero buttons.
    /// </summary>
    private async void OpenRadioOptionsSheet(bool useNewRadioCells, bool withButtons = false)
    {
        var list = new List<RadioActionCellViewModel>();

        if (useNewRadioCells)
        {
            list.Add(new CheckMarkRadioActionCellViewModel("1", "Option 1", false, null, null));
            list.Add(new CheckMarkRadioActionCellViewModel("2", "Option 2", true, null, null));
            list.Add(new CheckMarkRadioActionCellViewModel("3", "Option 3", false, null, null));
        }
        else
        {
            list.Add(new RadioActionCellViewModel("1", "Option 1", false, null));
            list.Add(new RadioActionCellViewModel("2", "Option 2", true, null));
            list.Add(new RadioActionCellViewModel("3", "Option 3", false, null));
        }

        // Every option goes into one RadioGroupViewModel, which the change handler below reads the
        // selection from.
        var radioGroup = new RadioGroupViewModel("");

        radioGroup.AddItemRange(list);

        // Stays null when withButtons is false, so the sheet model receives no button container.
        FooterButtonContainerViewModel buttonModel = null;
        if (withButtons)
        {
            buttonModel = new FooterButtonContainerViewModel();
            // Both footer buttons run DoNothing; they exist only to show the footer layout.
            buttonModel.UsePrimaryButton("Primary", new Command(DoNothing));
            buttonModel.UseHeroButton("Hero", new Command(DoNothing));
        }

        RadioListSheetModel radioListSheetModel = new RadioListSheetModel(title: "Radio options", "Description", radioGroup, baseButtonContainerViewModel: buttonModel);

        await _sheetManager.DisplayRadioListSheetAsync(radioListSheetModel);

        radioGroup.RadioSelectionHasChanged += (s, e) =>
        {
            // GetSelected may give null, in which case the notification reads "Selected: None
            // selected"; otherwise it shows the title, for example "Selected: Option 2".
            var selected = radioGroup.GetSelected();
            _appManagers.NotificationManager.ShowNotification(new NotificationMessage("Selected: " + (selected?.Title ?? "None selected")));
        };
    }

    private void DoNothing() { }

    /// <summary>
    /// Wraps the fixed TestFoundProduct in a SetupReadyProduct, so this sheet can be shown without
    /// any product being discovered.
    /// </summary>
    private void OpenNewProductSheet(bool imageOnly = false)
    {
        var setUpReadyProduct = new SetupReadyProduct(new TestFoundProduct(), _appManagers, _repository, _bleDiscovery, _productSetupInitializer);

        _sheetManager.DisplayNewProductSheetAsync(setUpReadyProduct, imageOnly);
    }

    //Pick a product in found products and open info sheet
    private async void OpenNewProductSheetNearbyAsync()
    {
        // Names are taken from AllFoundProducts at this moment; the user picks one of them from a
        // select list.
        var productsNames = ProductDiscoveryManager.AllFoundProducts.Select(x => x.FriendlyName).ToList();
        var selectedProduct = await _sheetManager.DisplaySelectListAsync("Products", productsNames, null);

        // A null or empty result means nothing was picked, and no sheet is shown.
        if (string.IsNullOrEmpty(selectedProduct) is false)
        {
            // The product is found again by name, so when two found products share a friendly name
            // the first match is used.
            IFoundProduct product = ProductDiscoveryManager.AllFoundProducts.FirstOrDefault(x => x.FriendlyName == selectedProduct);
            if (product != null)
            {
                SetupReadyProduct setUpReadyProduct = new SetupReadyProduct(product, _appManagers, _repository, _bleDiscovery, _productSetupInitializer); ;
                await _sheetManager.DisplayNewProductSheetAsync(setUpReadyProduct);
            }
        }
    }


    private async void NavigateToSelectableAnimationCellSheet()
    {
        // The third constructor argument of each option is a plain label, and each label is paired
        // with its own Lottie animation type.
        var animationOption = new List<SelectableCellViewModel>
        {
            new SelectableAnimationCellViewModel("Off", null, null, "Off", LottieAnimationTypes.Spatial_Audio_Off),
            new SelectableAnimationCellViewModel("Virtualise", "For stereo content", null, "Virtualise", LottieAnimationTypes.Spatial_Audio_On),
            new SelectableAnimationCellViewModel("Immersive", "For Dolby Atmos content", null, "Immersive", LottieAnimationTypes.Spatial_Audio_On_One),
        };

        // Marks as selected only the option whose CellText equals the action cell's InfoValue;
        // when nothing matches, every option stays unselected.
        animationOption.ForEach(x => x.IsSelected = x.CellText.Equals(_selectableAnimationCell.InfoValue));
        var model = new HeroAnimationListSheetModel("Spatial Audio", "", "", new ObservableCollection<SelectableCellViewModel>(animationOption), ImageType.SkinAudio, null, null);

        await _sheetManager.DisplayHeroAnimationListSheetAsync(model);
    }

    private async void OpenAlarmsSheet()
    {
        // Two sample alarms that differ in switch state and active weekdays, showing how the cell
        // renders on and off alarms.
        List<SelectableCellViewModel> alarms = new()
        {
            new SelectableAlarmCellViewModel("DR P3",
                leftImageSource: "https://upload.wikimedia.org/wikipedia/en/thumb/c/c4/DR_P3_logo_2020.svg/1200px-DR_P3_logo_2020.svg.png", switchValue:true,
                activeDays:new List<DayOfWeek>{DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Friday}),
            new SelectableAlarmCellViewModel("DR P4",
                leftImageSource: "https://upload.wikimedia.org/wikipedia/en/thumb/d/da/DR_P4_logo_2020.svg/1200px-DR_P4_logo_2020.svg.png",
                switchValue:false,
                activeDays: new List<DayOfWeek>{DayOfWeek.Thursday, DayOfWeek.Saturday}),
        };
        // The group adds a trailing "Create Alarm" action cell after the alarm cells; the sheet's
        // result is not used.
        var list = new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(alarms), null,
                new SelectableActionCellViewModel("Create Alarm", LucideImageIcons.PlusBox));

        var alarmsModel = new HeroListSheetModel("Alarms", "", "", new List<SelectableCellGroupViewModel>
            {
                list
            });

        await _sheetManager.DisplayHeroListSheetAsync(alarmsModel);
    }


    private async void OpenBluetoothDevicesSheet()
    {
        // Sample devices: some have a QR code type and some have extra swipe items, each of which
        // shows a notification such as "Edit executed." through ShowTestMessageCommand.
        var deviceList = new ObservableCollection<SelectableCellViewModel>()
        {
            new SwipeableActionCellViewModel("Kim's iPhone", null, null, LucideImageIcons.Phone, ApplicationQRCodeTypes.MelteFenLogo,
                "Kim's iPhone"),
            new SwipeableActionCellViewModel("Kim's MacBook", null, null, LucideImageIcons.Laptop, ApplicationQRCodeTypes.MelteFenLogo,
                "Kim's MacBook"),
            new SwipeableActionCellViewModel("Kim's iPad", null, null, LucideImageIcons.Tablet, null,
                "Kim's iPad"),
            new SwipeableActionCellViewModel("Kim's iPad Pro", null, null, LucideImageIcons.Tablet, ApplicationQRCodeTypes.MelteFenLogo,
                "Kim's iPad Pro", new List<SwipeItemViewModel>
                {
                    new(LucideImageIcons.Pen, RalvinexColors.HighlightBlack, new CommunityToolkit.Mvvm.Input.RelayCommand<string>(ShowTestMessageCommand), "Edit"),
                    new(LucideImageIcons.BatteryLow, RalvinexColors.WarningRed, new CommunityToolkit.Mvvm.Input.RelayCommand<string>(ShowTestMessageCommand), "Low battery"),
                    new(LucideImageIcons.BatteryMedium, RalvinexColors.RalvinexYellow, new CommunityToolkit.Mvvm.Input.RelayCommand<string>(ShowTestMessageCommand), "Mid battery"),
                    new(LucideImageIcons.BatteryCharging, RalvinexColors.IxsavexGreen, new CommunityToolkit.Mvvm.Input.RelayCommand<string>(ShowTestMessageCommand), "Battery full") }),
            new SwipeableActionCellViewModel("Kim's Galaxy S22 Ultra", null, null, LucideImageIcons.Phone, null,
                "Kim's Galaxy S22 Ultra", new List<SwipeItemViewModel>
                {
                    new(LucideImageIcons.Pen, RalvinexColors.HighlightBlack, new CommunityToolkit.Mvvm.Input.RelayCommand<string>(ShowTestMessageCommand), "Edit"),
                }),
        };

        // On the first call _deviceListGroup is null and the freshly built deviceList is used; on
        // later calls the earlier group's List is reused and deviceList is dropped, so removals
        // carry over between openings.
        _deviceListGroup = new SelectableCellGroupViewModel(_deviceListGroup?.List ?? new ObservableCollection<SelectableCellViewModelBase>(deviceList), null,
                new SelectableActionCellViewModel("Pair new device", LucideImageIcons.Plus), null);


        // Numbers each device from its identification object, for example index 0 becomes "1.  "
        // followed by that name. DeleteBluetoothDeviceCommand looks devices up by this exact
        // CellText, so this numbering and the delete lookup must stay in step.
        for (int i = 0; i < _deviceListGroup.List.Count; i++)
        {
            if (_deviceListGroup.List[i] is SwipeableActionCellViewModel currentCell)
            {
                currentCell.CellText = $"{i + 1}.  {currentCell.IdentificationObject}";
                // The trash item is wired to DeleteBluetoothDeviceCommand and built with the
                // numbered text as its last argument, the same text that method matches on.
                currentCell.RightSwipeItems?.Add(new SwipeItemViewModel(LucideImageIcons.Trash, RalvinexColors.HighlightRed, new CommunityToolkit.Mvvm.Input.RelayCommand<string>(DeleteBluetoothDeviceCommand), currentCell.CellText));
            }
        }

        if(_deviceListGroup is { })
        {
            var deviceListModel = new HeroListSheetModel("Bluetooth devices", null, null, new List<SelectableCellGroupViewModel>
            {
                _deviceListGroup,
            });
            // The sheet returns the tapped cell; only a device cell goes on to the edit options
            // sheet, while any other result ends the handler.
            var selectedCell = await _sheetManager.DisplayHeroListSheetAsync(deviceListModel);

            // Leaves a half-second gap between the device sheet closing and the edit sheet
            // opening.
            await Task.Delay(500);

            if (selectedCell is SwipeableActionCellViewModel selectedDevice)
            {
                var editOptions = new List<SelectableCellViewModel>
                {
                    new SelectableActionCellViewModel("Disconnect", null),
                    new SelectableActionCellViewModel("Edit name", null, null, LucideImageIcons.Pen),
                    new SelectableActionCellViewModel("Make Favourite", null, null, LucideImageIcons.Star),
                    new SelectableActionCellViewModel("Remove device", null, null, LucideImageIcons.Trash),
                };
                // Each option's identification object is the option itself.
                editOptions.ForEach(x => x.IdentificationObject = x);

                // The edit sheet's title is the device's identification object as a string, which
                // the removal lookup below compares against to find the device again.
                var editDeviceModel = new HeroListSheetModel(selectedDevice.IdentificationObject?.ToString(), null, null, new List<SelectableCellGroupViewModel>
                {
                    new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(editOptions), null, null, null),
                });

                var selectedOption = await _sheetManager.DisplayHeroListSheetAsync(editDeviceModel);

                // The choice is recognised by comparing CellText with the same literal used to
                // build that option, so both must change together.
                if (selectedOption?.CellText == "Remove device")
                {
                    if (_deviceListGroup?.List?.FirstOrDefault(x => x is SwipeableActionCellViewModel cell && cell.IdentificationObject?.ToString() == editDeviceModel.Title) is SwipeableActionCellViewModel device)
                    {
                        // Removal goes through the same confirmation dialog as the swipe action,
                        // keyed by the device's current numbered CellText.
                        DeleteBluetoothDeviceCommand(device.CellText);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the device whose CellText equals the given text; when none matches, for example
    /// because it was already removed, no dialog is shown.
    /// </summary>
    private async void DeleteBluetoothDeviceCommand(string commandExecuted)
    {
        var item = _deviceListGroup?.List?.FirstOrDefault(x => x is SwipeableActionCellViewModel cell && cell.CellText == commandExecuted) as SwipeableActionCellViewModel;

        if (item is not null)
        {
            // The primary slot is left empty; Cancel only dismisses, and Delete runs DeleteItem
            // for the device found above.
            await ShowDisplayPromptAsync(
            "Confirm delete", null, "Are you sure you want to delete this device?",
            (null, null),
            ("Cancel", new RelayCommand(() => _dialogManager.Value.DismissAsync())),
            ("Delete", new RelayCommand(() => DeleteItem(item))));
        }
    }

    /// <summary>
    /// Dismisses the confirmation dialog first, then removes the cell from the shared list and
    /// confirms with a notification such as "3.  Device name removed."
    /// </summary>
    private void DeleteItem(SwipeableActionCellViewModel item)
    {
        _dialogManager.Value.DismissAsync();
        _deviceListGroup?.List?.Remove(item);

        _appManagers.NotificationManager.ShowNotification(new NotificationMessage($"{item.CellText} removed.", NotificationType.Confirmation));

    }

    private void ShowTestMessageCommand(string commandExecuted)
    {
        _appManagers.NotificationManager.ShowNotification(new NotificationMessage($"{commandExecuted} executed.", NotificationType.Confirmation));
    }

    /// <summary>
    /// Builds one AppDialogViewModel per call and copies each tuple's text and command onto the
    /// primary, secondary and destructive button view models; a (null, null) tuple leaves that
    /// button with null text and command.
    /// </summary>
    private async Task ShowDisplayPromptAsync(
        string title,
        ImageType? featureIcon,
        string descriptionText,
        (string Text, ICommand Command) primaryButton,
        (string Text, ICommand Command) secondaryButton,
        (string Text, ICommand Command) destructiveButton)
    {
        // IsVisible is set here, before the dialog manager is given the model.
        AppDialogViewModel model = new(title)
        {
            IsVisible = true,
            FeatureIcon = featureIcon
        };

        model.DescriptionTextVM.Text = descriptionText;

        model.PrimaryButtonViewModel.Text = primaryButton.Text;
        model.PrimaryButtonViewModel.Command = primaryButton.Command;

        model.DestructiveButtonViewModel.Text = destructiveButton.Text;
        model.DestructiveButtonViewModel.Command = destructiveButton.Command;

        model.SecondaryButtonViewModel.Text = secondaryButton.Text;
        model.SecondaryButtonViewModel.Command = secondaryButton.Command;

        await _dialogManager.Value.DisplayNofiticationAsDialogAsync(model);
    }

    /// <summary>
    /// A fixed Bluetooth-discovered product with CanBeSetup true, so the new product sheet can be
    /// shown without real discovery.
    /// </summary>
    private class TestFoundProduct : IFoundProduct
    {
        public DiscoveryMethod DiscoveryMethod => DiscoveryMethod.Bluetooth;

        public string FriendlyName => "Telvero H95";

        public string BLEName => "Telvero H95";

        public string Serial => "0000";

        public bool CanBeSetup => true;

        public string TypeNumber => "3000";

        /// <summary>
        /// The product type comes from the shared product type factory instead of being built here.
        /// </summary>
        public ProductType GetProductType() => ProductTypeFactory.AllProducts.TelveRoDH3;
    }

    /// <summary>
    /// Run through an AsyncRelayCommand, so the command tracks this task instead of it being
    /// fire-and-forget.
    /// </summary>
    private async Task ShowBasicSelectionSheetAsync()
    {
        // Fills all four button labels so that every button style of the basic selection sheet is
        // shown at once.
        BasicSelectionSheetModel basicSelectionSheetModel = new()
        {
            Title = "Basic Selection Title",
            BodyText = "Basic Selection Description",
            NegativeButtonText = "Cancel",
            DestructiveButtonText = "Destroy",
            PositiveButtonText = "OK",
            HeroButtonText = "Hero",
        };

        await _sheetManager.DisplayBasicSelectionSheetAsync(basicSelectionSheetModel);
    }
}
