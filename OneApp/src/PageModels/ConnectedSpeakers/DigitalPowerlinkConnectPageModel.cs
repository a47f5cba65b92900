/*
 * Runs a setup step where the user picks secondary speakers to link to the current product over a
 * digital power link, then confirms. On load it builds the candidate list from account products,
 * the existing association and the product's connected outputs, clearing cloud configs that point
 * at this product but are no longer associated. Save enables WiSA on some secondaries, requests
 * the association, and swaps the checkbox cells for in-progress status cells. Completion comes
 * from association-change events, which mark each healthy secondary done, or from a one-minute
 * timer that polls the final status. Both paths end in SetStatusDone, which turns the primary
 * button into a Done command, and _tryingToSaveAndMoveOn gates the event handler so that changes
 * arriving before Save are ignored.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using OneApp.Application.Factories;
using OneApp.Cloud;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Feature;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Product.Wisa;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Mozart.Models;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;
using Command = Microsoft.Maui.Controls.Command;

namespace OneApp.PageModels.ConnectedSpeakers;

/// <summary>
/// The primary product is read from SetupConductor.Parameters in the constructor, so it must be set
/// before this page model is created.
/// </summary>
internal class DigitalPowerlinkConnectPageModel : ListArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DigitalPowerlinkConnectPageModel));
    private readonly IAppManagers _appManagers;
    private readonly ISheetManager _sheetManager;
    private readonly IRepository _repository;
    private readonly IProduct _product;
    private RelayCommand _cancelCommand;
    private RelayCommand _saveCommand;
    /// <summary>
    /// Serials of the secondaries already associated when the page loaded; Save compares them with
    /// the new selection to clear the configs of speakers that were dropped.
    /// </summary>
    private List<string>? _secondariesAssociatedSerials;
    /// <summary>
    /// Products resolved from those serials, with serials that do not resolve removed; they are
    /// listed as preselected cells and left out of the lost-product cleanup.
    /// </summary>
    private List<IProduct>? _secondariesAssociated;
    /// <summary>
    /// One status cell per selected product, created on Save; null before Save and after a failed
    /// Save. A cell whose Animation is non-null is still waiting for its result.
    /// </summary>
    private List<StatusActionCellViewModel<ProductInfo>>? _inProgressCells;
    /// <summary>
    /// The only group in the list; it holds checkbox, info or command cells before a successful
    /// Save and status cells after it.
    /// </summary>
    private GroupedActionCellsViewModel _speakerGroup;
    /// <summary>
    /// Set to 60,000 ms and, once load sets AutoReset to false, fires a single time after a
    /// successful Save to poll the final status if events have not finished the job.
    /// </summary>
    private Timer _timeoutTimer = new Timer(60 * 1000);
    /// <summary>
    /// Set just before the association request; the event handler returns early while it is false,
    /// and it is cleared again by a failed Save or by a timeout that found errors.
    /// </summary>
    private bool _tryingToSaveAndMoveOn = false;

    public DigitalPowerlinkConnectPageModel(IAppManagers appManagers, ISheetManager sheetManager, IRepository repository)
    {
        PageTitle = "Digital Power Link";

        _appManagers = appManagers;
        _sheetManager = sheetManager;
        _repository = repository;
        _product = SetupConductor.Parameters.Product;
        _cancelCommand = new RelayCommand(Cancel);
        _saveCommand = new RelayCommand(Save);
        // The description is formatted with the product type's maximum number of DPL connections,
        // the same limit UpdateCellSelectionState enforces on the checkboxes.
        BodyText = new BodyTextViewModel { Text = FeatureResources.DigitalPowerlinkDescription.SafeFormat(_product.ProductType.Capabilities.TypeCapabilities.NumberOfAvailableDPLConnections), MetaText = FeatureResources.DigitalPowerlinkMetaText };

        _speakerGroup = new GroupedActionCellsViewModel(FeatureResources.GeneralAvailableSpeakers, new List<ActionCellBaseViewModel>());

        ListArchetypeType = ListArchetypeTypesEnum.Primary;

        GroupedList.Add(_speakerGroup);

        FooterViewModel.IsStatic = true;

        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralCancel, _cancelCommand);

        // Confirm starts disabled; the first checkbox change enables it in OnItemSelected.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralConfirm, _saveCommand, false);
    }

    public BodyTextViewModel BodyText { get; }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Hidden;

    /// <summary>
    /// The list is filled before the timer and event are wired; if subscribing to the association
    /// event throws, the exception is only logged at debug level and loading still completes.
    /// </summary>
    protected override async Task OnDerivedLoadAsync()
    {
        await SearchForSpeakersAsync();

        // Attached on each load and detached on each unload, so repeated load and unload pairs do
        // not stack timer handlers.
        _timeoutTimer.Elapsed += OnTimeoutElapsed;
        _timeoutTimer.AutoReset = false;

        try
        {
            _product.SpeakerLink.SpeakerLinkAssociationChanged += SpeakerLink_SpeakerLinkAssociationChanged;
        }
        catch (Exception exc)
        {
            _logger.Debug(() => $"warning {exc}");
        }
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _product.SpeakerLink.SpeakerLinkAssociationChanged -= SpeakerLink_SpeakerLinkAssociationChanged;
        _timeoutTimer.Elapsed -= OnTimeoutElapsed;
        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Builds a secondary role with both channels that names this product's serial as primary,
    /// turns it into a cloud configuration based on the secondary's current one, stores it locally
    /// and uploads it in the background without waiting. Callers in this class never pass
    /// secondarySpeakers, so it stays null.
    /// </summary>
    private void UpdateDeviceConfig(string secondarySerial, List<string>? secondarySpeakers = null)
    {
        var newSecondary = _appManagers.ProductList.ResolveBySerialNumber(secondarySerial);

        var configSecondary = new SpeakerLinkPairRole(SpeakerLinkRole.Secondary, SpeakerLinkChannel.Both, _product.ProductInfo.Serial);
        var spk = new SpeakerLinkProduct(newSecondary, configSecondary);

        var deviceConfig = spk.ToDeviceCloudConfiguration(spk.Product.ProductInfo.DeviceCloudConfiguration, secondarySpeakers);
        spk.Product.ProductInfo.UpdateDeviceCloudConfiguration(deviceConfig);

        BackgroundTask.RunNonBlocking(_repository.UpdateDeviceSetupAsync(spk.Product.ProductInfo.Serial, spk.Product.ProductInfo.DeviceCloudConfiguration));
    }

    /// <summary>
    /// Overload by serial; a serial that does not resolve to a product is ignored.
    /// </summary>
    private void ClearDeviceConfig(string secondarySerial)
    {
        var productToUpdate = _appManagers.ProductList.ResolveBySerialNumber(secondarySerial);
        if (productToUpdate != null)
        {
            ClearDeviceConfig(productToUpdate);
        }
    }

    /// <summary>
    /// Stores the given string as the secondary's IP address and registers the info for
    /// synchronization; an unresolved serial or missing ProductInfo makes it a no-op.
    /// </summary>
    private void SetNewIpAddress(string secondarySerial, string newIp)
    {
        var newSecondary = _appManagers.ProductList.ResolveBySerialNumber(secondarySerial);
        if (newSecondary?.ProductInfo != null)
        {
            newSecondary.ProductInfo.IpAddress = newIp;
            newSecondary.ProductInfo.RegisterForSynchronization();
        }
    }

    /// <summary>
    /// Clears the config locally first, then uploads the cleared config in the background, so the
    /// method returns before the upload finishes.
    /// </summary>
    private void ClearDeviceConfig(IProduct product)
    {
        var configSecondary = product.ProductInfo.DeviceCloudConfiguration.ClearDeviceCloudConfiguration();
        product.ProductInfo.UpdateDeviceCloudConfiguration(configSecondary);

        BackgroundTask.RunNonBlocking(_repository.UpdateDeviceSetupAsync(product.ProductInfo.Serial, product.ProductInfo.DeviceCloudConfiguration));
    }

    /// <summary>
    /// Any change enables Confirm, including unchecking. Checking a product that resolves to a
    /// MozartProduct starts StartLeftTestAsync(60) on it in the background; the connection limit is
    /// then re-applied to all checkboxes.
    /// </summary>
    private void OnItemSelected(CheckboxActionCellViewModel item)
    {
        FooterViewModel.Primary.IsEnabled = true;

        if (item is { Value: true })
        {
            var product = item.ProductInfo;
            if (product is not null)
            {
                if (_appManagers.ProductList.ResolveBySerialNumber(product.Serial) is MozartProduct mozartProduct)
                {
                    BackgroundTask.RunNonBlocking(mozartProduct.AmbientMusic.StartLeftTestAsync(60));
                }
            }
        }

        UpdateCellSelectionState();
    }

    /// <summary>
    /// Disables both footer buttons and every product checkbox, builds the link roles, enables WiSA
    /// where needed and requests the association. An exception from any of those steps leaves
    /// associated false, so the failure branch restores the UI.
    /// </summary>
    private async void Save()
    {
        FooterViewModel.Primary.IsEnabled = false;
        FooterViewModel.Secondary.IsEnabled = false;

        // Only checkbox cells that carry an IProduct count; offline info cells and WiSA command
        // cells are not checkbox cells, so they are never part of the selection.
        var items = _speakerGroup.OfType<CheckboxActionCellViewModel>().Where(x => x.IdentificationObject is IProduct).ToList();

        items.ForEach(s => s.IsEnabled = false);
        var selectedItems = items.Where(x => x.Value).ToList();

        // This product is always the primary on the left channel, and every selected speaker
        // becomes a secondary on the right channel.
        var primarySpeakerLink = new SpeakerLinkProduct(_product, new SpeakerLinkPairRole(SpeakerLinkRole.Primary, SpeakerLinkChannel.Left));

        var secondaries = selectedItems.Select(x => new SpeakerLinkProduct(x.IdentificationObject as IProduct, new SpeakerLinkPairRole(SpeakerLinkRole.Secondary, SpeakerLinkChannel.Right))).ToList();

        var associated = false;
        try
        {
            // Will enable wisa on dpl stata if applicable
            foreach (var item in secondaries)
            {
                // Only these two product types get WiSA switched on, one after another before the link
                // is set; a throw here ends the save as failed.
                if (item.Product.ProductType.Equals(ProductTypeFactory.AllProducts.Seoul) || item.Product.ProductType.Equals(ProductTypeFactory.AllProducts.S58))
                {
                    await item.Product.Wisa.SetWisaSettingAsync(new WisaSettings(true, true));
                }
            }

            // Status cells are built before the request but only shown once it succeeds.
            _inProgressCells = new();
            foreach (var item in selectedItems)
            {
                var itemProduct = item?.IdentificationObject as IProduct;
                if (itemProduct != null)
                {
                    // ProductInfo is only passed on iOS, matching the other cells; elsewhere it stays
                    // null, and the timeout reads it from the cell's product instead.
                    var inProgress = new StatusActionCellViewModel<ProductInfo>(itemProduct, DeviceInfo.Platform == DevicePlatform.iOS ? itemProduct?.ProductInfo : null, LottieAnimationTypes.ZenithCellSync);
                    _inProgressCells.Add(inProgress);
                }
            }

            // Set before awaiting the request so that association events arriving while it is in
            // flight are already processed.
            _tryingToSaveAndMoveOn = true;

            // A false result and a thrown exception both lead to the failure branch.
            associated = await _product.SpeakerLink.SetSpeakerLinkAssociationSurroundAsync(primarySpeakerLink, secondaries);
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Set speaker link association");
        }

        if (associated)
        {
            _speakerGroup.ClearOnUI();

            // For example, with A and B associated before and B and C selected now, A has no
            // matching selected item and its cloud config is cleared, B keeps its config, and C
            // gets one later through UpdateDeviceConfig.
            if (_secondariesAssociatedSerials != null)
            {
                // New association, should not be any with the same speakers
                foreach (var oldSerialNumber in _secondariesAssociatedSerials)
                {
                    var unchanged = selectedItems.FirstOrDefault(x => x.IdentificationObject is IProduct product && product?.ProductInfo?.Serial == oldSerialNumber);

                    // This means it is removed, remove the config
                    if (unchanged is null)
                    {
                        ClearDeviceConfig(oldSerialNumber);
                    }
                }

                // Refresh config
                _appManagers.ProductManager.ReloadProductsList();
            }

            foreach (var item in _inProgressCells)
            {
                _speakerGroup.AddOnUI(item);
            }

            // The button now reads Done but stays disabled, still bound to Save, until
            // SetStatusDone enables it and swaps its command.
            FooterViewModel.Primary.Text = FeatureResources.GeneralDone;

            // Started only after success; the event handler stops it early if every cell finishes
            // first.
            _timeoutTimer.Start();
        }
        else
        {
            // Restores the buttons and checkboxes so the user can retry. Clearing _inProgressCells
            // and the flag makes any late association events do nothing.
            SendErrorMessage(Unfinished.SpeakerLink.Text("Failed to set secondary"));
            _tryingToSaveAndMoveOn = false;

            FooterViewModel.Primary.IsEnabled = true;
            FooterViewModel.Secondary.IsEnabled = true;

            items.ForEach(s => s.IsEnabled = true);
            _inProgressCells = null;
        }
    }

    /// <summary>
    /// Candidates are built in three passes: eligible account products, minus those already
    /// associated, plus lost secondaries whose config is cleared. Speakers that the connected
    /// outputs report as WiSA-linked get a cell that cannot be selected.
    /// </summary>
    private async Task SearchForSpeakersAsync()
    {
        // Eligible means the product supports stereo pairing, is not already in a pair and has the
        // DPL API feature enabled for its info and type.
        var peersOnAccount = _appManagers.ProductList.Products.Where(x => x.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair && !x.ProductInfo.IsInPair && ProductFeatures.StereoPairDigitalPowerLinkApi.IsEnabled(x.ProductInfo, x.ProductType)).ToList();
        _logger.Debug(() => $"DRANOLOR peersOnAccount --- {string.Join(", ", peersOnAccount?.Select(x => x.ProductInfo.Serial))}");

        try
        {
            _logger.Debug(() => "attempt to get updated secondaries");
            var association = await _product.SpeakerLink.GetSpeakerLinkAssociationAsync();
            if (association is not null)
            {
                // Removing associated products from the candidates means each one appears once, as
                // a preselected cell added after the candidates.
                _secondariesAssociatedSerials = association.Secondaries;
                _secondariesAssociated = _secondariesAssociatedSerials?.Select(s => _appManagers.ProductList.ResolveBySerialNumber(s)).ToList();
                _secondariesAssociated = _secondariesAssociated.Where(x => x != null).ToList();
                peersOnAccount = peersOnAccount?.Where(s => _secondariesAssociated?.Any(x => x == s) != true).ToList();
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Get associated speakers");
        }

        try
        {
            // Lost secondaries are products marked secondary whose cloud config names this product
            // as primary, that support stereo pairing with DPL enabled, and that are missing from
            // the current association. Their config is cleared and they become selectable
            // candidates again.
            var productsToClean = _appManagers.ProductList.Products.Where(x =>
            {
                if (x.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair && x.ProductInfo.IsSecondary)
                {
                    if (x.ProductInfo.DeviceCloudConfiguration?.Primary == _product.ProductInfo.Serial)
                    {
                        return ProductFeatures.StereoPairDigitalPowerLinkApi.IsEnabled(x.ProductInfo, x.ProductType);
                    }
                }

                return false;
            }).Except(_secondariesAssociated ?? new List<IProduct>());

            // The query is deferred, so the Count check and the foreach each run the filter over
            // the product list again.
            if (productsToClean.Count() > 0)
            {
                _logger.Info("Cleaning up lost products in DPL, products are: " + string.Join(',', productsToClean.Select(x => x.FriendlyName)));
            }

            foreach (var productToClean in productsToClean)
            {
                ClearDeviceConfig(productToClean);
                peersOnAccount.Add(productToClean);
            }
        }
        catch (Exception exc)
        {
            _logger.Warn(exc, "Something went wrong in cleanup of lost products");
        }

        var connectedSpeakers = await _product.Output.GetConnectedSpeakersAsync(true);

        // Outputs of type SpeakerLink that carry a serial mark speakers already linked over WiSA;
        // CreateActionCell turns those serials into Not Available cells.
        var wisaSpeakers = connectedSpeakers?.Where(x => x.OutputType == OutputType.SpeakerLink && !string.IsNullOrEmpty(x.SerialNumber));

        var wisaSerialNumbers = wisaSpeakers?.Select(x => x.SerialNumber);

        try
        {
            // Unselected candidates are added first and associated speakers after them, checked.
            // Associated cells are built without WiSA serials, so they never become Not Available
            // cells.
            _speakerGroup.ClearOnUI();
            if (peersOnAccount != null)
            {
                foreach (var item in peersOnAccount.Select(s => CreateActionCell(s, wisaSerialNumbers: wisaSerialNumbers)))
                {
                    _speakerGroup.AddOnUI(item);
                }
            }

            if (_secondariesAssociated != null)
            {
                foreach (var item in _secondariesAssociated.Select(s => CreateActionCell(s, true)))
                {
                    _speakerGroup.AddOnUI(item);
                }
            }

            // Applies the limit to the preselected state; for example, with a limit of 2 and two
            // associated speakers, every other checkbox starts disabled.
            UpdateCellSelectionState();
        }
        catch (Exception exc)
        {
            _logger.Debug(() => $"warning {exc}");
        }
    }

    /// <summary>
    /// The cell type is picked in order. A serial among the WiSA serials gives a Not Available cell
    /// that opens an explanation sheet. A product that is unreachable and not preselected gives an
    /// offline info cell, and anything else gives a checkbox, so a preselected but offline speaker
    /// stays visible and can be unchecked.
    /// </summary>
    private ActionCellBaseViewModel CreateActionCell(IProduct product, bool isSelected = false, IEnumerable<string>? wisaSerialNumbers = null)
    {
        if (wisaSerialNumbers?.Contains(product.ProductInfo.Serial) == true)
        {
            return new CommandActionCellViewModel(title: product.ProductInfo.FriendlyName, value: FeatureResources.NotAvailable, rightFontImage: FontImageEnum.ChevronRight)
            {
                ProductInfo = DeviceInfo.Platform == DevicePlatform.iOS ? product.ProductInfo : null,
                IdentificationObject = product,
                Command = new RelayCommand<IProduct>(ShowWisaConnectedSheet),
                CommandParameter = product
            };
        }

        if (!product.IsReachable && !isSelected)
        {
            return new InfoActionCellViewModel(title: product.ProductInfo.FriendlyName, infoValue: FeatureResources.GeneralOffline)
            {
                ProductInfo = DeviceInfo.Platform == DevicePlatform.iOS ? product.ProductInfo : null
            };
        }

        return new CheckboxActionCellViewModel(product.ProductInfo?.FriendlyName ?? "uknown", isSelected)
        {
            ProductInfo = DeviceInfo.Platform == DevicePlatform.iOS ? product.ProductInfo : null,
            IdentificationObject = product,
            CheckedCommand = new Command<CheckboxActionCellViewModel>(OnItemSelected)
        };
    }

    /// <summary>
    /// For each reported secondary that matches an in-progress cell, Good health stops the
    /// animation, shows done, stores a proxy URL if present and writes the secondary's cloud
    /// config; any other health leaves the cell waiting. Once no cell is still animating, the timer
    /// stops and Done is enabled.
    /// </summary>
    private void SpeakerLink_SpeakerLinkAssociationChanged(object? sender, List<SpeakerLinkSecondary>? secondaries)
    {
        _logger.Debug(() => $"Association changed :::: {string.Join(", ", secondaries?.Select(s => $"{s.SerialNumber} {s.BaseUrl} {s.Health}"))}");

        // Covers events before Save and after a failed Save or an errored timeout.
        if (!_tryingToSaveAndMoveOn)
        {
            _logger.Info("Association changed before continue/save is triggered, so don't do anything");
            return;
        }

        if (secondaries is null)
        {
            _logger.Warn("DPL association changed, without secondaries.");
            return;
        }

        foreach (var product in secondaries)
        {
            var status = _inProgressCells?.FirstOrDefault(s => s.Product?.ProductInfo?.Serial == product.SerialNumber);
            if (status is not null)
            {
                var productInfo = status.Product?.ProductInfo;
                if (productInfo is not null)
                {
                    if (product.Health == SpeakerLinkHealth.Good)
                    {
                        status.Animation = null;
                        status.RightImage = ImageType.Done;

                        // Update IP if the secondary is connected through a proxy
                        if (productInfo.Serial != null && product.BaseUrl?.Contains("proxy") == true)
                        {
                            // The whole BaseUrl string is stored as the IP address.
                            SetNewIpAddress(productInfo.Serial, product.BaseUrl);
                        }

                        UpdateDeviceConfig(productInfo.Serial);
                    }
                    else
                    {
                        _logger.Info($"secondary {product.SerialNumber}, has health {product.Health}, so not going to do anything yet");
                    }
                }
            }
        }

        // For example, with two cells, an event reporting only the first as Good leaves the second
        // animating, so nothing finishes; a later event reporting the second as Good completes the
        // step.
        if (_tryingToSaveAndMoveOn && (_inProgressCells == null || !_inProgressCells.Any(s => s.Animation != null)))
        {
            // Then it is done!
            _timeoutTimer.Stop();
            SetStatusDone();
        }
    }

    /// <summary>
    /// Called from both the event handler and the timeout, so the Done command can be assigned
    /// twice; each assignment replaces the previous one.
    /// </summary>
    private void SetStatusDone()
    {
        FooterViewModel.Primary.IsEnabled = true;
        FooterViewModel.Primary.Command = new RelayCommand(Done);
    }

    /// <summary>
    /// Runs once on a timer thread. It fetches the final status and, for each in-progress cell,
    /// stops the animation, then shows done for Good or an error image with a tap that opens a
    /// warning sheet for any other reported state. A cell whose serial is missing from the report
    /// only loses its animation, and UpdateDeviceConfig runs for every cell with info whatever its
    /// state.
    /// </summary>
    private async void OnTimeoutElapsed(object? sender, ElapsedEventArgs e)
    {
        var hasError = false;
        try
        {
            var products = (await _product.SpeakerLink.GetSpeakerLinkAssociationStatusAsync())?.Products;
            // A null status or a null cell list skips the marking entirely, but Done is still
            // enabled below.
            if (products is not null && _inProgressCells is not null)
            {
                _logger.Info("Association setup when into timeout");

                foreach (var item in _inProgressCells)
                {
                    var productInfo = item?.Product?.ProductInfo;

                    if (productInfo is not null)
                    {
                        var product = products.FirstOrDefault(x => x.Serial == productInfo.Serial);

                        _logger.Info($"Speaker {product?.Serial} with final state {product?.State}");
                        item.Animation = null;

                        if (product?.State == SpeakerLinkHealth.Good)
                        {
                            item.RightImage = ImageType.Done;
                        }
                        else if (product != null)
                        {
                            hasError = true;
                            item.RightImage = ImageType.ErrorDelete;
                            item.Command = new RelayCommand<ProductInfo>(OpenWarningSheet);
                            item.CommandParameter = productInfo;
                        }

                        UpdateDeviceConfig(productInfo.Serial);
                    }
                }
            }
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Get speaker link association status");
        }

        MainThread.BeginInvokeOnMainThread(() =>
        {
            // Errors clear the flag, so later events are ignored, and re-enable Cancel; Done is
            // enabled in either case, so the user can move on with failed speakers.
            if (hasError)
            {
                _tryingToSaveAndMoveOn = false;
                FooterViewModel.Secondary.IsEnabled = true;
            }

            SetStatusDone();
        });
    }

    /// <summary>
    /// Advances the setup to its next component once the link step has finished.
    /// </summary>
    private async void Done()
    {
        await SetupConductor.NextComponentAsync();
    }

    private void Cancel()
    {
        // The returned task is not awaited, so Cancel returns before the phase skip completes.
        SetupConductor.SkipCurrentPhaseAsync();
    }

    private void SendErrorMessage(string text)
    {
        _appManagers.NotificationManager.ShowNotification(new NotificationMessage(text, NotificationType.Failed));
    }

    private async void ShowWisaConnectedSheet(IProduct product)
    {
        await _sheetManager.DisplayBasicSelectionSheetAsync(new BasicSelectionSheetModel
        {
            Title = product.FriendlyName,
            BodyText = string.Format(FeatureResources.DPLSpeakerWisaConnected, product.FriendlyName),
            NegativeButtonText = FeatureResources.GeneralDismiss
        });
    }

    /// <summary>
    /// For example, with a limit of 2, two checked boxes disable every unchecked one, and
    /// unchecking one gives 1 &lt; 2, which re-enables all. If the product or its type is null, the
    /// lifted comparison with null is false, so every box is enabled.
    /// </summary>
    private void UpdateCellSelectionState()
    {
        var cellList = _speakerGroup.OfType<CheckboxActionCellViewModel>().ToList();
        var selectedCellsCount = cellList.Count(s => s.Value);

        if (selectedCellsCount >= _product?.ProductType?.Capabilities.TypeCapabilities.NumberOfAvailableDPLConnections)
        {
            cellList.Where(x => !x.Value).ToList().ForEach(x => x.IsEnabled = false);
        }
        else
        {
            cellList.ForEach(x => x.IsEnabled = true);
        }
    }

    /// <summary>
    /// Opened by tapping an errored status cell after the timeout; the sheet call is not awaited.
    /// </summary>
    private void OpenWarningSheet(ProductInfo productInfo)
    {
        _sheetManager.DisplayBasicSelectionSheetAsync(new BasicSelectionSheetModel
        {
            BodyText = string.Format(FeatureResources.DPLBadConnection, productInfo.FriendlyName),
            NegativeButtonText = FeatureResources.GeneralDismiss
        });
    }
}
