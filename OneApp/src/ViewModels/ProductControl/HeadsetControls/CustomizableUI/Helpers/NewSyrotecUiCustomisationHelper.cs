/*
 * Builds the radio-option sheets for gesture customisation and writes chosen gesture mappings to a
 * product's gesture configuration. NewSyrotecUiCustomisationHelper is the entry point: at
 * construction it decides whether the product supplies its own action lists or the fixed H100
 * table is used, and it creates one helper per component kind. Each mapping is routed to the first
 * helper whose component check matches. Helpers wrap a config manager through CustomiserHelperBase
 * and may expand one user choice into several device writes, such as palm cover plus palm remove,
 * or wheel turned up plus turned down. Call-context choices are written together with a paired
 * Idle mapping, and Call lookups also offer Idle actions.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Factories;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI.Helpers;

public class NewSyrotecUiCustomisationHelper
{
    private readonly IProduct _product;
    private readonly NewButtonHeadsetCustomiserHelper _buttonHeadsetCustomiserHelper;
    private readonly NewWheelGestureCustomiserHelper _wheelGestureCustomiserHelper;
    private readonly NewTouchGestureCustomiserHelper _touchGestureCustomiserHelper;
    private readonly NewCaseGestureCustomiserHelper? _caseGestureCustomiserHelper;

    /// <summary>
    /// Fallback action table keyed by (component, gesture, context), in that order rather than the
    /// parameter order of GetAvailableActionsForGestureAsync. It is filled only when the product
    /// cannot supply action lists; otherwise it stays empty, so a failed product lookup yields an
    /// empty list.
    /// </summary>
    private Dictionary<(GestureComponent, GestureType, GestureContext), List<GestureAction>> _possibleActions = new();
    /// <summary>
    /// Only Call has an entry: a Call sheet also offers every action available in Idle, as combined
    /// by GetActionsWithMergedContextsAsync.
    /// </summary>
    private static readonly Dictionary<GestureContext, GestureContext[]> MergedContexts = new()
    {
        { GestureContext.Call, new[] { GestureContext.Idle } }
    };

    public NewSyrotecUiCustomisationHelper(IProduct product)
    {
        _product = product;
        if (!SupportsActionListFromProduct(product.ProductInfo))
        {
            _possibleActions = LegacyPossibleActions.CreatePossibleActionsForH100();
        }
        _buttonHeadsetCustomiserHelper = new NewButtonHeadsetCustomiserHelper(product.GestureConfig, _product.ProductType);
        _wheelGestureCustomiserHelper = new NewWheelGestureCustomiserHelper(product.GestureConfig);
        _touchGestureCustomiserHelper = new NewTouchGestureCustomiserHelper(product.GestureConfig);
        // The case helper exists only for earbud products that are also ISyrotecProduct; when it
        // stays null, case mappings fall through to the default arm of SetNewGestureMappingAsync.
        if (product.IsEarbudProduct() && product is ISyrotecProduct syrotecProduct)
        {
            _caseGestureCustomiserHelper
                = new NewCaseGestureCustomiserHelper(syrotecProduct.SyrotecProductCaseManager.ProductCase
                    .GestureConfigManager);
        }
    }
    /// <summary>
    /// With no actions to offer, the sheet still shows the current action as a single preselected
    /// option, so it is never empty.
    /// </summary>
    public RadioGroupViewModel GetSheetOptionModel(List<GestureAction> actions, GestureAction selectedAction)
    {
        var optionModel = new RadioGroupViewModel();
        if (actions.Count == 0)
        {
            optionModel.Add(
                new RadioActionCellViewModel(
                    selectedAction.ToString(),
                    selectedAction.ToText(),
                    true,
                    selectedAction));

            return optionModel;
        }
        // When both call actions are present they collapse into one option whose value is
        // GestureAction.HandlesDualGestures, listed first. Example: actions
        // [DoubleTap_CallAnswerReject, TripleTap_CallReject, X] with TripleTap_CallReject selected
        // gives two options: the combined one (selected), then X (not selected).
        var hasCallAnswer = actions.Contains(GestureAction.DoubleTap_CallAnswerReject);
        var hasCallPreActions = actions.Contains(GestureAction.TripleTap_CallReject);
        if (hasCallAnswer && hasCallPreActions)
        {
            // Where/ToList builds a new list, so the caller's list keeps both call actions.
            actions = actions.Where(a =>
                a != GestureAction.DoubleTap_CallAnswerReject &&
                a != GestureAction.TripleTap_CallReject)
                .ToList();
            var callHangUpSelected = selectedAction is GestureAction.DoubleTap_CallAnswerReject
                or GestureAction.TripleTap_CallReject;
            optionModel.Add(new RadioActionCellViewModel(
                "CallHangUpReject",
                FeatureResources.GeneralCallRejectEndCall,
                callHangUpSelected,
                GestureAction.HandlesDualGestures));
        }

        foreach (var action in actions)
        {
            var selected = selectedAction == action;
            optionModel.Add(new RadioActionCellViewModel(
                action.ToString(),
                action.ToText(),
                selected,
                action)
            { SubTitle = action.ToActionDescription() });
        }

        return optionModel;
    }

    /// <summary>
    /// The near-tap text serves as both id and title. Unlike the action overload, an empty list
    /// produces an empty group.
    /// </summary>
    public RadioGroupViewModel GetSheetOptionModel(List<NearTapDetectionSetting> actions, NearTapDetectionSetting currentMappingNearTapSetting)
    {
        var optionModel = new RadioGroupViewModel();
        foreach (var action in actions)
        {
            var selected = currentMappingNearTapSetting == action;
            optionModel.Add(new RadioActionCellViewModel(
                action.ToText(),
                action.ToText(),
                selected,
                action)
            { SubTitle = action.ToActionDescription() });
        }

        return optionModel;
    }

    /// <summary>
    /// Arms are tried in order and the first matching component check wins. The case arm also needs
    /// the case helper; otherwise the mapping goes straight to the product's config, giving false
    /// without any write when that config is null.
    /// </summary>
    public async Task<bool> SetNewGestureMappingAsync(GestureMapping mapping)
    {
        return mapping switch
        {
            var cm when cm.IsTouchDiskComponent() =>
                await _touchGestureCustomiserHelper.SetGestureAsync(cm),
            var w when w.IsWheelComponent() =>
                await _wheelGestureCustomiserHelper.SetGestureAsync(w),
            var b when b.IsButtonComponent() =>
                await _buttonHeadsetCustomiserHelper.SetGestureAsync(b),
            var b when b.IsCaseComponent() && _caseGestureCustomiserHelper != null =>
                await _caseGestureCustomiserHelper.SetGestureAsync(b),
            _ => _product.GestureConfig != null 
                 && await _product.GestureConfig.SetButtonMappingAsync(mapping)
        };
    }

    /// <summary>
    /// The product's own list is used only when action lists are supported and the list is
    /// non-empty. Otherwise the static table is consulted, which is empty for supporting products,
    /// so the result is then [].
    /// </summary>
    public async Task<List<GestureAction>> GetAvailableActionsForGestureAsync(IProductGestureConfigManager gestureManager, GestureContext context, GestureComponent component, GestureType gesture)
    {
        if (gestureManager != null && SupportsActionListFromProduct(_product.ProductInfo))
        {
            var actions = await gestureManager.GetSupportedActionForGestureAsync(component, context, gesture);
            if (actions?.Any() == true)
            {
                return actions;
            }
        }
        return _possibleActions.TryGetValue((component, gesture, context), out var l) ? l : [];
    }

    /// <summary>
    /// Example: context Call collects Call actions, then Idle actions, and drops duplicates. A
    /// context without a MergedContexts entry returns its own actions, deduplicated. The lookups
    /// run one after another.
    /// </summary>
    public async Task<List<GestureAction>> GetActionsWithMergedContextsAsync(IProductGestureConfigManager gestureManager, GestureContext context, GestureComponent component, GestureType gesture)
    {
        var allActions = new List<GestureAction>();
        
        // Add actions for the original context
        allActions.AddRange(await GetAvailableActionsForGestureAsync(gestureManager, context, component, gesture));
        
        // Add actions for merged contexts
        if (MergedContexts.TryGetValue(context, out var mergedContexts))
        {
            foreach (var mergedContext in mergedContexts)
            {
                var mergedActions = await GetAvailableActionsForGestureAsync(gestureManager, mergedContext, component, gesture);
                allActions.AddRange(mergedActions);
            }
        }
        
        return allActions.Distinct().ToList();
    }

    /// <summary>
    /// A combined call choice becomes two writes: Call with DoubleTap_CallAnswerReject and Idle
    /// with TripleTap_CallReject. Any other Call-context mapping is written as given, and Idle is
    /// cleared to NoAction. Both writes are started before either is awaited, so they may overlap.
    /// </summary>
    public async Task<bool> SetCallGestureMappingAsync(GestureMapping mapping)
    {
        var setTasks = new List<Task<bool>>();
        if (mapping.IsCombinedCallAction())
        {
            setTasks.Add(SetNewGestureMappingAsync(GestureMapping.CloneWith(mapping, context: GestureContext.Call, action: GestureAction.DoubleTap_CallAnswerReject)));
            setTasks.Add(SetNewGestureMappingAsync(GestureMapping.CloneWith(mapping, context: GestureContext.Idle, action: GestureAction.TripleTap_CallReject)));
        }
        else if (mapping.IsCallContext())
        {
            setTasks.Add(SetNewGestureMappingAsync(mapping));
            setTasks.Add(SetNewGestureMappingAsync(GestureMapping.CloneWith(mapping, context: GestureContext.Idle, action: GestureAction.NoAction)));
        }
        // A mapping that is neither combined nor in Call context adds no tasks; WhenAll of nothing
        // gives an empty array, and All returns true without writing anything.
        return (await Task.WhenAll(setTasks)).All(x => x);
    }

    /// <summary>
    /// Null product info or an unrecognised product type means no support. Otherwise the capability
    /// check on the software version decides, except for the DH14 window below.
    /// </summary>
    private bool SupportsActionListFromProduct(ProductInfo? productInfo)
    {
        if (productInfo == null)
        {
            return false;
        }
        var productType = ProductTypeFactory.GetByProductInfo(productInfo);
        var version = productInfo.ProductSoftwareVersion();
        if (productType == null)
        {
            return false;
        }

        //Special case for DH14
        if (productType.Equals(ProductTypeFactory.AllProducts.DH14) && version < new Version(1, 0, 0) && version >= new Version(0, 74, 0))
        {
            return true;
        }
        return productType.Capabilities.PortableAudioCapabilities.SupportsSyrotecUiCustomisationActionOnProduct(productInfo.ProductSoftwareVersion());
    }
}

public class NewButtonHeadsetCustomiserHelper : CustomiserHelperBase
{
    private readonly ProductType _productType;

    public NewButtonHeadsetCustomiserHelper(IProductGestureConfigManager configManager, ProductType productType)
        : base(configManager)
    {
        _productType = productType;
    }

    /// <summary>
    /// Non-button mappings and a null ConfigManager give false without any write. Only DH14 in
    /// Music context takes the paired path; every other case is a single write.
    /// </summary>
    public override async Task<bool> SetGestureAsync(GestureMapping mapping)
    {
        if (!mapping.IsButtonComponent())
        {
            return false;
        }

        if (ConfigManager == null)
        {
            return false;
        }

        var result = false;
        if (mapping.Context == GestureContext.Music
            && _productType?.Equals(ProductTypeFactory.AllProducts.DH14) == true)
        {
            result = await HandleGestureMappingForMusicAndIdleAsync(mapping);
        }
        else
        {
            result = await ConfigManager.SetButtonMappingAsync(mapping);
        }

        return result;
    }

    /// <summary>
    /// Mirrors the music mapping into MusicPaused with the same action, near-tap disabled. Both
    /// writes run in sequence, and the second is attempted even if the first fails; the result is
    /// true only if both succeed.
    /// </summary>
    private async Task<bool> HandleGestureMappingForMusicAndIdleAsync(GestureMapping musicMapping)
    {
        if (ConfigManager == null)
        {
            return false;
        }

        var idleMapping = new GestureMapping(
            musicMapping.Component,
            musicMapping.Gesture,
            GestureContext.MusicPaused,
            musicMapping.Action,
            NearTapDetectionSetting.Disabled);

        var musicMappingSetResult = await ConfigManager.SetButtonMappingAsync(musicMapping);
        var idleMappingSetResult = await ConfigManager.SetButtonMappingAsync(idleMapping);

        return musicMappingSetResult && idleMappingSetResult;
    }
}

public class NewCaseGestureCustomiserHelper : CustomiserHelperBase
{
    public NewCaseGestureCustomiserHelper(IProductGestureConfigManager configManager)
        : base(configManager)
    {
    }

    /// <summary>
    /// Forwards the mapping unchanged, with no component or null check of its own.
    /// </summary>
    public override async Task<bool> SetGestureAsync(GestureMapping mapping)
    {
        return await ConfigManager.SetButtonMappingAsync(mapping);
    }
}

public class NewTouchGestureCustomiserHelper : CustomiserHelperBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(NewTouchGestureCustomiserHelper));

    public NewTouchGestureCustomiserHelper(IProductGestureConfigManager configManager)
        : base(configManager)
    {
    }

    /// <summary>
    /// Palm-cover gestures need a paired remove mapping; every other touch gesture is a single
    /// write.
    /// </summary>
    public override async Task<bool> SetGestureAsync(GestureMapping mapping)
    {
        if (mapping.IsPalmCover())
        {
            return await HandlePalmCoverGestureAsync(mapping);
        }

        return await HandleGestureChangeAsync(mapping);
    }

    /// <summary>
    /// Any component other than the left or right touch panel throws rather than returning false,
    /// so the exception reaches the caller.
    /// </summary>
    private async Task<bool> HandlePalmCoverGestureAsync(GestureMapping mapping)
    {
        
        if (mapping.Component is not (GestureComponent.LeftTouchPanel or GestureComponent.RightTouchPanel))
        {
            throw new ArgumentException($"{mapping.Component} is not left or right touch panel", nameof(mapping));
        }
        if (ConfigManager == null)
        {
            _logger.Error("ConfigManager is null");
            return false;
        }

        // The remove gesture shares the cover's component and context, so covering and uncovering
        // stay consistent.
        var correspondingPalmRemoveGestureMapping = new GestureMapping(mapping.Component,
            GestureType.PalmCoverRemove,
            mapping.Context,
            GetCorrespondingPalmRemoveAction(mapping.Action),
            NearTapDetectionSetting.Disabled);
        // Both writes are attempted in turn; a failure is logged with both results, so a
        // half-applied pair can be seen.
        var palmCoverResult = await ConfigManager.SetButtonMappingAsync(mapping);
        var removeResult = await ConfigManager.SetButtonMappingAsync(correspondingPalmRemoveGestureMapping);

        var result = palmCoverResult && removeResult;
        if (!result)
        {
            _logger.Error($"Error while setting palm gesture. Cover: {palmCoverResult}, Remove: {removeResult}");
        }

        return result;
    }

    /// <summary>
    /// Only PalmCover_VolumeDown changes, becoming PalmRemove_VolumeUp; any other cover action is
    /// reused as the remove action.
    /// </summary>
    private GestureAction GetCorrespondingPalmRemoveAction(GestureAction palmCoverAction)
    {
        return palmCoverAction == GestureAction.PalmCover_VolumeDown
            ? GestureAction.PalmRemove_VolumeUp
            : palmCoverAction;
    }

    private async Task<bool> HandleGestureChangeAsync(GestureMapping mapping)
    {
        if (mapping.Component is not (GestureComponent.LeftTouchPanel or GestureComponent.RightTouchPanel))
        {
            throw new ArgumentException($"{mapping.Component} is not left or right touch panel", nameof(mapping));
        }
        if (ConfigManager == null)
        {
            _logger.Error("ConfigManager is null");
            return false;
        }

        return await ConfigManager.SetButtonMappingAsync(mapping);
    }


}

public class NewWheelGestureCustomiserHelper : CustomiserHelperBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(NewWheelGestureCustomiserHelper));

    public NewWheelGestureCustomiserHelper(IProductGestureConfigManager configManager) 
        : base(configManager)
    {}

    /// <summary>
    /// Only two wheel actions are accepted. Any other action is logged and returns false before the
    /// component is checked, so it never throws.
    /// </summary>
    public override async Task<bool> SetGestureAsync(GestureMapping mapping)
    {
        switch (mapping.Action)
        {
            case GestureAction.WorldVolumeUpDown_NextPreviousTrack:
                return await SetWorldVolumeActionAsync(mapping);

            case GestureAction.MediaVolumeUpDown_SpeedUpDown:
                return await SetMediaVolumeActionAsync(mapping);
            default:
                _logger.Error($"Gesture not compatible with the wheel component: {mapping}");
                return false;
        }
    }

    /// <summary>
    /// Throws for non-wheel mappings, and returns false when ConfigManager is null.
    /// </summary>
    private async Task<bool> SetMediaVolumeActionAsync(GestureMapping mapping)
    {
        if (!mapping.IsWheelComponent())
        {
            throw new ArgumentException($"{mapping} is not left or right wheel", nameof(mapping));
        }

        if (ConfigManager == null)
        {
            _logger.Error("ConfigManager is null");
            return false;
        }
        // Turning up gives volume up on RightHousing; every other component is inverted. Example:
        // on LeftHousing, turning up sets MediaAudioVolumeDown and turning down sets
        // MediaAudioVolumeUp.
        var turnUpGestureMapping = new GestureMapping(mapping.Component, GestureType.WheelTurnedUp,   
            mapping.Context,
            mapping.Component == GestureComponent.RightHousing
                ? GestureAction.MediaAudioVolumeUp
                : GestureAction.MediaAudioVolumeDown, NearTapDetectionSetting.Disabled);

        var turnDownGestureMapping = new GestureMapping(mapping.Component, GestureType.WheelTurnedDown,
            mapping.Context,
            mapping.Component == GestureComponent.RightHousing
                ? GestureAction.MediaAudioVolumeDown
                : GestureAction.MediaAudioVolumeUp, NearTapDetectionSetting.Disabled);

        var resTurnUp = await ConfigManager.SetButtonMappingAsync(turnUpGestureMapping);
        var resTurnDown = await ConfigManager.SetButtonMappingAsync(turnDownGestureMapping);
        return resTurnUp && resTurnDown;
    }

    /// <summary>
    /// Throws for non-wheel mappings, and returns false when ConfigManager is null.
    /// </summary>
    private async Task<bool> SetWorldVolumeActionAsync(GestureMapping mapping)
    {
        if (!mapping.IsWheelComponent())
        {
            throw new ArgumentException($"{mapping} is not left or right wheel", nameof(mapping));
        }
        if (ConfigManager == null)
        {
            _logger.Error("ConfigManager is null");
            return false;
        }
        // The sides are the reverse of the media mapping: LeftHousing turning up gives
        // WorldVolumeUp, and any other component, such as RightHousing, gets WorldVolumeDown for
        // turning up.
        var turnUpGestureMapping = new GestureMapping(mapping.Component, GestureType.WheelTurnedUp,   
            mapping.Context,
            mapping.Component == GestureComponent.LeftHousing
                ? GestureAction.WorldVolumeUp
                : GestureAction.WorldVolumeDown, NearTapDetectionSetting.Disabled);
        var turnDownGestureMapping = new GestureMapping(mapping.Component, GestureType.WheelTurnedDown,
            mapping.Context,
            mapping.Component == GestureComponent.LeftHousing
                ? GestureAction.WorldVolumeDown
                : GestureAction.WorldVolumeUp, NearTapDetectionSetting.Disabled);

        var resTurnUp = await ConfigManager.SetButtonMappingAsync(turnUpGestureMapping);
        var resTurnDown = await ConfigManager.SetButtonMappingAsync(turnDownGestureMapping);
        
        // Both results are already awaited, so the non-short-circuit & gives the same value as &&:
        // true only when both writes succeed.
        return resTurnUp & resTurnDown;
    }
}
