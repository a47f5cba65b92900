/*
 * Works out which gesture actions a headset can offer for a given control, gesture and context.
 * The constructor picks a fixed table once per instance: the DH14 product type gets the populated
 * table, and every other or unknown type gets an empty one. GetAvailableActionsForGestureAsync
 * asks the product for its own list first, but only when the product type and firmware version
 * allow it. It falls back to that table when the product cannot be asked or returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Gesture;

namespace OneApp.Helpers.HeadsetControls;

using static GestureComponent;
using static GestureContext;
using static GestureType;
using static GestureAction;

public class HeadsetControlsCustomisationHelper
{
    /// <summary>
    /// Keyed by (component, gesture, context) in that order, which differs from the parameter order
    /// of the public method. A missing key means no actions are offered.
    /// </summary>
    private readonly IDictionary<(GestureComponent, GestureType, GestureContext), List<GestureAction>> _possibleActions;
    private readonly ProductInfo _productInfo;

    public HeadsetControlsCustomisationHelper(ProductInfo productInfo)
    {
        // A null productInfo throws here, so later members can read _productInfo without checks.
        _productInfo = productInfo ?? throw new ArgumentNullException(nameof(productInfo));

        if (ProductTypeFactory.GetByProductInfo(productInfo) is { } pType && pType.Equals(ProductTypeFactory.AllProducts.DH14))
        {
            _possibleActions = PopulatePossibleActionsForH100();
        }
        else
        {
            _possibleActions = PopulateWithEmptyActions();
        }
    }

    public async Task<List<GestureAction>> GetAvailableActionsForGestureAsync(IProductGestureConfigManager? gestureManager, GestureContext context,
        GestureComponent component, GestureType gesture)
    {
        // Without a gesture manager, or when the version check fails, the product is never
        // queried.
        if (gestureManager is not null && SupportsActionListFromProduct())
        {
            var supportedActions = await gestureManager.GetSupportedActionForGestureAsync(component, context, gesture);
            // A null or empty reply is treated as no answer, so the code falls through to the
            // table instead of returning an empty list.
            if (supportedActions?.Any() ?? false)
            {
                return supportedActions;
            }
        }
        // The parameters are reordered to match the key layout. An unmatched combination yields a
        // new empty list rather than null.
        return _possibleActions.TryGetValue((component, gesture, context), out var actions) ? actions : [];
    }
    
    private bool SupportsActionListFromProduct()
    {
        var productType = ProductTypeFactory.GetByProductInfo(_productInfo);
        var productVersion = _productInfo.ProductSoftwareVersion();
        
        // An unrecognised product cannot be queried.
        if (productType is null)
        {
            return false;
        }
        
        // DH14 firmware from 0.74.0 up to but not including 1.0.0 is accepted directly. For
        // example, 0.80.0 returns true here, while 1.2.0 skips this branch and is decided by the
        // capability check below.
        if (productType.Equals(ProductTypeFactory.AllProducts.DH14) && productVersion < new Version(1, 0, 0) && productVersion >= new Version(0, 74, 0))
        {
            return true;
        }
        
        return productType.Capabilities.PortableAudioCapabilities.SupportsSyrotecUiCustomisationActionOnProduct(_productInfo.ProductSoftwareVersion());
    }

    private IDictionary<(GestureComponent, GestureType, GestureContext), List<GestureAction>> PopulateWithEmptyActions()
    {
        // Each call returns a new empty dictionary, so every lookup against it misses.
        return new Dictionary<(GestureComponent, GestureType, GestureContext), List<GestureAction>>();
    }

    private IDictionary<(GestureComponent, GestureType, GestureContext), List<GestureAction>> PopulatePossibleActionsForH100()
    {
        var fullConfiguration = new Dictionary<(GestureComponent component, GestureType gestureType, GestureContext gestureContext), List<GestureAction>>
        {
            // Within each list the actions keep their listed order. The first action for the right
            // slider is ChangePerceivedLoudnessDown, and for the left slider it is
            // ChangePerceivedLoudnessUp.
            [(SliderR, Slide, AncOn)] = [ChangePerceivedLoudnessDown, ChangePerceivedLoudnessUp],
            [(SliderL, Slide, AncOn)] = [ChangePerceivedLoudnessUp, ChangePerceivedLoudnessDown],

            [(EarBudR, SwipeDown, MediaPlayback)] = [VolumeDown, VolumeUp, NoAction],
            [(EarBudR, SwipeUp, MediaPlayback)] = [VolumeUp, VolumeDown, NoAction],
            [(EarBudR, FirstTap, MediaPlayback)] = [PlayPauseMedia, NoAction],
            [(EarBudR, LongTap, MediaPlayback)] = [Assistant, NoAction],

            [(ButtonR, ShortPress, NoAudioMode)] = [NoiseCancelling, AmbientSound, GoBackTenSeconds, NextMedia],
            [(ButtonL, ShortPress, NoAudioMode)] = [NoiseCancelling, AmbientSound, GoBackTenSeconds, NextMedia],
            [(ButtonR, LongPress, MediaPlayback)] = [NextMedia, AmbientSound],
            [(ButtonR, ShortPress, MediaPlayback)] = [NoiseCancelling, AmbientSound],
            [(ButtonL, LongPress, MediaPlayback)] = [NextMedia, AmbientSound],
            [(ButtonL, ShortPress, MediaPlayback)] = [NoiseCancelling, AmbientSound],

            [(EarBudR, SwipeDown, OnCall)] = [ChangeCallVolume, NoAction],
            [(EarBudR, SwipeUp, OnCall)] = [ChangeCallVolume, NoAction],
            [(EarBudR, FirstTap, OnCall)] = [AnswerOrEndCall, NoAction],

            [(EarBudR, SwipeDown, NoAudioMode)] = [StartMedia, NoAction],
            [(EarBudR, SwipeUp, NoAudioMode)] = [StartMedia, NoAction],
            [(EarBudR, FirstTap, NoAudioMode)] = [StartMedia, NoAction],
            [(EarBudR, LongTap, NoAudioMode)] = [Assistant, NoAction],

            [(EarBudL, SwipeDown, MediaPlayback)] = [VolumeDown, VolumeUp, NoAction],
            [(EarBudL, SwipeUp, MediaPlayback)] = [VolumeUp, VolumeDown, NoAction],
            [(EarBudL, FirstTap, MediaPlayback)] = [PlayPauseMedia, NoAction],
            [(EarBudL, LongTap, MediaPlayback)] = [Assistant, NoAction],

            [(EarBudL, SwipeDown, OnCall)] = [ChangeCallVolume, NoAction],
            [(EarBudL, SwipeUp, OnCall)] = [ChangeCallVolume, NoAction],
            [(EarBudL, FirstTap, OnCall)] = [AnswerOrEndCall, NoAction],

            [(EarBudL, SwipeDown, NoAudioMode)] = [StartMedia, NoAction],
            [(EarBudL, SwipeUp, NoAudioMode)] = [StartMedia, NoAction],
            [(EarBudL, FirstTap, NoAudioMode)] = [StartMedia, NoAction],
            [(EarBudL, LongTap, NoAudioMode)] = [Assistant, NoAction],

            [(ButtonR, ShortPress, NoAudioMode)] = [NoiseCancelling, MuteToggle],
            [(ButtonL, ShortPress, NoAudioMode)] = [NoiseCancelling, MuteToggle],
        };

        // The same dictionary instance is kept by the helper and returned by lookups, so a caller
        // changing a returned list changes it for later calls.
        return fullConfiguration;
    }

}
