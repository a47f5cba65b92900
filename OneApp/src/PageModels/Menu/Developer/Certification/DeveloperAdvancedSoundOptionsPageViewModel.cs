/*
 * Builds the developer "Advanced" sound list for the product that was selected when the page was
 * created, and navigates from its cells. On load, a connected Syrotec product's sample rate is
 * read and shown as the hi-res audio state, and a spatial-audio cell is added only in internal or
 * debug builds. Each cell runs a guarded navigation command that passes the captured product info.
 * While loaded, the page listens for reachability changes and stops on unload. Missing product
 * info, any other product, or an unrecognised sample rate shows a generic error and navigates
 * back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Enums;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.SpatialAudio;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Manager;
using OneApp.Utilities.Commands;
using static OneApp.Core.Extensions.EnumerableExtensions;
using static OneApp.Core.Models.Product.SpatialAudio.SpatialAudioValues;
using static OneApp.Utilities.Extensions.CommandExtensions;
using SettingsResources = OneApp.Strings.SettingsResources;
using FeatureResources = OneApp.Strings.FeatureResources;

namespace OneApp.PageModels.Menu.Developer.Certification;

/// <summary>
/// Advanced sound settings list for the selected product. It works only for a connected Syrotec
/// product; in every other case it shows an error and goes back.
/// </summary>
public class DeveloperAdvancedSoundOptionsPageViewModel : ListArchetypeViewModel
{
    public const string ProductInfoKey = nameof(ProductInfoKey);

    private readonly IAppServices _appServices;
    private readonly Lazy<IProductList> _productManager;

    /// <summary>
    /// Created once in the constructor and reused by the cells that each load builds.
    /// </summary>
    private readonly GuardedRelayCommand _navigateToHiResAudioCommand;
    private readonly GuardedRelayCommand _navigateToAdvancedSpatialAudioCommand;

    /// <summary>
    /// Both values are taken from the selection at construction only, so a later change of selected
    /// product does not reach this page.
    /// </summary>
    private ProductInfo _productInfo;
    private IProduct _product;

    private CommandActionCellViewModel _hiResAudioCommand;
    private CommandActionCellViewModel _spatialAudioAdvancedCommand;

    /// <summary>
    /// Starts empty so it is never null before load overwrites it with the enabled or disabled
    /// text.
    /// </summary>
    private string _hiResAudioStatus = string.Empty;
    private string _spatialAudioAdvancedStatus = string.Empty;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeveloperAdvancedSoundOptionsPageViewModel));

    public DeveloperAdvancedSoundOptionsPageViewModel(IAppServices appServices,
        IProductManager productManager)
    {
        _appServices = appServices;

        _product = productManager.SelectedProduct;
        // With no selected product, both fields are null; the null info triggers the exit in
        // OnViewInitializedAsync.
        _productInfo = productManager.SelectedProduct?.ProductInfo;

        PageTitle = Unfinished.DH14.DoNotTranslate("Advanced");
        ListArchetypeType = ListArchetypeTypesEnum.CommandActionCellList;

        ItemSelectedCommand = new RelayCommand<ArchetypeGroupedItemViewModel>(ItemSelected);
        _navigateToHiResAudioCommand = new GuardedRelayCommand(NavigateToHiResAudio);
        _navigateToAdvancedSpatialAudioCommand = new GuardedRelayCommand(NavigateToSpatialAudioSettings);
    }

    public RelayCommand<ArchetypeGroupedItemViewModel> ItemSelectedCommand { get; }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Runs before the base initialisation, so the error and back navigation start before the
        // page loads.
        if (_productInfo is null)
        {
            ExitOnSomeError();
        }
        await base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        if (_product is not null)
        {
            // Subscribed on every load and removed in OnDerivedUnloadAsync, so repeated loads and
            // unloads stay paired.
            _product.IsReachableChanged += OnIsReachableChanged;
        }

        // The loading scope covers the awaited sample-rate read and ends when the block exits,
        // including on the early returns.
        using (PageLoader.CreateLoadingScope())
        {

            // Only a connected Syrotec product gets a list; a disconnected one falls through to
            // the error path.
            switch (_product)
            {
                // The switch falls to default for a null product, a non-Syrotec product, or a
                // Syrotec product that is not connected.
                case ISyrotecProduct syrotecProduct when _product.IsConnected:
                {
                    var rateValue = await syrotecProduct.SyrotecSpatialAudio.GetSampleRateAsync();

                    // Convert throws for a null or unknown sample rate, which is shown as an error.
                    try
                    {
                        _hiResAudioStatus = Convert(rateValue);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // Returning here leaves ActionList unset, so no cells appear for an
                        // unrecognised rate.
                        ExitOnSomeError();
                        return;
                    }

                    // For example, a rate of SampleRate.HiRes makes this cell show the
                    // GeneralEnabled text.
                    _hiResAudioCommand = new CommandActionCellViewModel(FeatureResources.GeneralHiResAudio, _navigateToHiResAudioCommand, ImageType.TileFolderSpeaker)
                    {
                        InfoValue = _hiResAudioStatus
                    };

                    _spatialAudioAdvancedCommand = new CommandActionCellViewModel(Unfinished.DH14.DoNotTranslate("Spatial Audio advanced"), _navigateToAdvancedSpatialAudioCommand, ImageType.TileFolderSpeaker)
                    {
                        InfoValue = "Default"
                    };

                    var actionList = new ObservableCollection<ActionCellBaseViewModel>
                    {
                        _hiResAudioCommand
                    };

                    // Release builds therefore show a single cell; internal or debug builds show
                    // two.
                    if (StaticBuildTypeManager.IsInternalOrDebug)
                    {
                        actionList.Add(_spatialAudioAdvancedCommand);
                    }

                    // The list is assigned in one step after it is fully built.
                    ActionList = actionList;
                    return;
                }

                default:
                    ExitOnSomeError();
                    break;
            }
        }
    }

    protected override Task OnDerivedUnloadAsync()
    {
        if (_product is not null)
        {
            // Unsubscribing stops the product from calling into this page after it unloads.
            _product.IsReachableChanged -= OnIsReachableChanged;
        }
        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Every cell's enabled state follows reachability. This assumes ActionList was built, i.e. the
    /// product was a connected Syrotec product when the page loaded.
    /// </summary>
    private void OnIsReachableChanged(object sender, Core.Events.ProductEventArgs eventArgs)
        => ActionList.ForEach(x => x.IsEnabled = eventArgs.Product.IsReachable);

    private void ItemSelected(ArchetypeGroupedItemViewModel item)
    {
        // Cells disabled by OnIsReachableChanged are ignored here, so their navigation never runs.
        if (item.IsEnabled == true)
        {
            item.Command.TryExecute();
        }
    }

    #region - Navigation - 
    /// <summary>
    /// Both navigations pass the info captured at construction, not the current selection.
    /// </summary>
    private void NavigateToHiResAudio()
        => _appServices.Navigation.NavigateToHiResAudio(_productInfo);

    private void NavigateToSpatialAudioSettings()
        => _appServices.Navigation.Developer.NavigateToSpatialAudioSettings(_productInfo);
    #endregion - Navigation - 

    #region - Helper methods -
    /// <summary>
    /// Reached from initialisation, the load's default case, and a failed sample-rate conversion;
    /// every case shows the same GeneralError text.
    /// </summary>
    private void ExitOnSomeError()
    {
        _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.GeneralError, NotificationType.Error));
        _appServices.Navigation.GoBack();
    }

    /// <summary>
    /// Standard maps to the disabled text and HiRes to the enabled text; null or any other value
    /// throws, and OnDerivedLoadAsync catches that and exits.
    /// </summary>
    private string Convert(SampleRate? sampleRate) => sampleRate switch
    {
        SampleRate.Standard => FeatureResources.GeneralDisabled,
        SampleRate.HiRes => FeatureResources.GeneralEnabled,
        _ => throw new ArgumentOutOfRangeException(nameof(sampleRate)),
    };
    #endregion - Helper methods -
}
