/*
 * Keeps a cached list of lock states for four gesture control groups of a Syrotec product and
 * answers queries and updates from it. GetGestureModelsAsync builds the list from the product's
 * lock API, using NotValidated for every entry when there is no API, and derives a navigation
 * summary from it through GestureLockAnalyzer. InitAsync does this once, and only when the
 * product's capability allows locking. Later queries first re-read any entries still NotValidated.
 * A successful lock change updates the cached entry and rebuilds the summary. The list and the
 * summary stay null until GetGestureModelsAsync has run.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Syrotec.Api.Gesture;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;
using OneApp.SharedPortableAudio.Utilities;
using OneApp.Core.Interfaces.Product;

using Task = System.Threading.Tasks.Task;

namespace OneApp.Syrotec.Managers.Gestures;

public class SyrotecGestureCustomisationManager : PortableAudioProductManagerBase, IProductGestureManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecGestureCustomisationManager));
    private readonly ProductInfo _productInfo;
    
    private List<GestureModel>? _listOfGestureModels;
    private GestureCustomisationNavigationModel? _navigationInfoModel;

    public SyrotecGestureCustomisationManager(ProductInfo productInfo)
    {
        _productInfo = productInfo;
    }

    private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

    /// <summary>
    /// Null when there is no Syrotec product, in which case lock queries fall back to NotValidated.
    /// </summary>
    private GestureInteractionLockApi? Api => Product?.GestureInteractionLockApi;

    private bool IsGestureCustomisationSupported
    {
        get
        {
            // CanLockGestures is evaluated against the product's software version; a missing
            // product or product type yields false.
            return Product?.ProductType?.Capabilities.PortableAudioCapabilities.CanLockGestures
                .Invoke(_productInfo.ProductSoftwareVersion()) ?? false;
        }
    }

    public async Task<List<GestureModel>?> GetGestureModelsAsync()
    {
        // Always replaces the cache with four freshly read entries, then recomputes the summary so
        // the two stay consistent.
        _listOfGestureModels = await CreateListOfGesturesAsync();
        
        _navigationInfoModel = GestureLockAnalyzer.CreateNavigationInfoModel(_listOfGestureModels);
        return _listOfGestureModels;
    }

    public async Task<string?> GetAmountOfLocksStatesAsFriendlyTextAsync()
    {
        // If the list was never built nothing is re-read, and the summary passed on is still null.
        await CheckIfGesturesStatusShouldUpdateAsync();
        
        return GestureLockAnalyzer.GetAmountOfLocksStatesAsFriendlyText(_navigationInfoModel);
    }

    public async Task<bool> AreAllGesturesDisabledAsync()
    {
        await CheckIfGesturesStatusShouldUpdateAsync();
        
        // The list is null here if GetGestureModelsAsync has never run.
        return GestureLockAnalyzer.AreAllDisabled(_listOfGestureModels);
    }

    public async Task<bool> SetLockStatusForControlAsync(GesturesGroupControlOption control, bool isUnlocking)
    {
        // With no product or no lock API this returns false without making any call.
        var api = Product?.GestureInteractionLockApi;
        if (api is not null)
        {
            var toLockStatus = isUnlocking ? GesturesControlLockStatus.Unlocked : GesturesControlLockStatus.Locked;
            var result = await api.SetLockStatusForControlAsync(control, toLockStatus);
            // The cache changes only when the call reports success, so a failed call leaves the
            // previous status in place.
            if (result)
            {
                UpdateGesture(control, toLockStatus);
            }

            return result;
        }

        return false;
    }

    public async Task<List<GestureModel>?> CreateListOfGesturesAsync()
    {
        var list = new List<GestureModel>();

        // Used for each entry when Api is null, so a product without the lock API still yields
        // four entries.
        const GesturesControlLockStatus notValidatedLockStatus = GesturesControlLockStatus.NotValidated;

        const GesturesGroupControlOption volumeControl = GesturesGroupControlOption.GesturesVolumeControl;
        const GesturesGroupControlOption callControl = GesturesGroupControlOption.GesturesCallControl;
        const GesturesGroupControlOption mediaControl = GesturesGroupControlOption.GesturesMediaControl;
        const GesturesGroupControlOption sliderControl = GesturesGroupControlOption.GesturesSlider;

        // The four reads are awaited one after another in this fixed order, and Api is
        // re-evaluated for each entry.
        list.Add(new GestureModel(volumeControl, Api is not null ? await Api.GetInteractionLockAsync(volumeControl) : notValidatedLockStatus));
        list.Add(new GestureModel(callControl, Api is not null ? await Api.GetInteractionLockAsync(callControl) : notValidatedLockStatus));
        list.Add(new GestureModel(mediaControl, Api is not null ? await Api.GetInteractionLockAsync(mediaControl) : notValidatedLockStatus));
        list.Add(new GestureModel(sliderControl, Api is not null ? await Api.GetInteractionLockAsync(sliderControl) : notValidatedLockStatus));

        return list;
    }

    protected override async Task InitAsync()
    {
        // Without lock support or an API the cache stays null, and later queries do not build it.
        if (IsGestureCustomisationSupported && Api is not null)
        {
            await GetGestureModelsAsync();
        }
    }

    private async Task CheckIfGesturesStatusShouldUpdateAsync()
    {
        if (_listOfGestureModels is not null && Api is not null)
        {
            foreach (var gestureModel in _listOfGestureModels)
            {
                // Only NotValidated entries are re-read; entries with a known status are not
                // refreshed here.
                if (gestureModel.LockStatus == GesturesControlLockStatus.NotValidated)
                {
                    gestureModel.LockStatus = await Api.GetInteractionLockAsync(gestureModel.ControlOption);
                }
            }
        }
    }

    private void UpdateGesture(GesturesGroupControlOption control, GesturesControlLockStatus lockStatus)
    {
        // Matches the first entry with the same control option; if there is none, the status is
        // not stored, but the summary is still rebuilt.
        var gesture = _listOfGestureModels?.FirstOrDefault(x => control == x.ControlOption);

        if (gesture is not null)
        {
            gesture.LockStatus = lockStatus;
        }

        if (_listOfGestureModels is not null)
        {
            _navigationInfoModel = GestureLockAnalyzer.CreateNavigationInfoModel(_listOfGestureModels);
        }
    }
}
