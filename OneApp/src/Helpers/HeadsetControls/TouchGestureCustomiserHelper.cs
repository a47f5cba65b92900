/*
 * Applies gesture changes for the left and right touch panels through a gesture config manager and
 * mirrors successful changes into the Mappings list. Init must run first, because it stores the
 * manager and keeps only the touch-panel mappings. A palm-cover mapping is written together with a
 * paired near-tap mapping for palm removal, and any other gesture is written alone. If a write
 * reports false, the local list is not updated.
 */
namespace OneApp.Helpers.HeadsetControls;

using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;
using OneApp.Logging;


public class TouchGestureCustomiserHelper : GestureCustomiserHelperBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TouchGestureCustomiserHelper));
    private IProductGestureConfigManager _gestureManager;

    public override void Init(IProductGestureConfigManager manager, List<GestureMapping> mappings)
    {
        _gestureManager = manager;
        // Mappings for other components, such as the wheels, are dropped, so the lookups below see
        // only touch panels.
        Mappings = mappings.Where(x => x.Component is GestureComponent.TouchPanelLeft or GestureComponent.TouchPanelRight).ToList();
    }

    public override Task<bool> SetGestureAsync(GestureMapping mapping)
    {
        return mapping.IsPalmCover() ? HandlePalmCoverGestureAsync(mapping) : HandleGestureChangeAsync(mapping);
    }

    private async Task<bool> HandlePalmCoverGestureAsync(GestureMapping mapping)
    {
        // A wrong component throws instead of returning false, so it is treated as a caller error
        // and not as a device failure.
        if (mapping.Component is not GestureComponent.TouchPanelLeft and not GestureComponent.TouchPanelRight)
        {
            throw new ArgumentException($"{mapping.Component} is not left or right touch panel", nameof(mapping));
        }

        if (_gestureManager == null)
        {
            _logger.Error("ConfigManager is null");
            return false;
        }

        // The pair uses the same panel and context. A PalmCover action gets PalmRemove here, and
        // any other action is repeated.
        var correspondingPalmRemoveGestureMapping = new GestureMapping(
            mapping.Component,
            GestureType.NearTap,
            mapping.Context,
            GetCorrespondingPalmRemoveAction(mapping.Action)
        );

        // The two writes run in order, and the second is attempted even when the first reports
        // false.
        var palmCoverResult = await _gestureManager.SetButtonMappingAsync(mapping);
        var palmRemoveResult = await _gestureManager.SetButtonMappingAsync(correspondingPalmRemoveGestureMapping);

        if (!palmCoverResult || !palmRemoveResult)
        {
            _logger.Error($"Error while setting palm gesture. Cover: {palmCoverResult}, Remove: {palmRemoveResult}");
            return false;
        }

        // Entries are matched through GestureMapping.Equals, and if no entry equals a written
        // mapping, that entry of the list is left as it is.
        Mappings.FirstOrDefault(x => x.Equals(mapping))?.WithAction(mapping.Action);
        Mappings.FirstOrDefault(x => x.Equals(correspondingPalmRemoveGestureMapping))?.WithAction(correspondingPalmRemoveGestureMapping.Action);
        return true;
    }

    /// <summary>
    /// Returns palm remove based on palm cover
    /// </summary>
    private GestureAction GetCorrespondingPalmRemoveAction(GestureAction palmCoverAction)
    {
        // Example: PalmCover maps to PalmRemove, while NotAssigned or any other action passes
        // through unchanged.
        return palmCoverAction == GestureAction.PalmCover ? GestureAction.PalmRemove : palmCoverAction;
    }

    private async Task<bool> HandleGestureChangeAsync(GestureMapping mapping)
    {
        if (mapping.Component is not GestureComponent.TouchPanelLeft and not GestureComponent.TouchPanelRight)
        {
            throw new ArgumentException($"{mapping.Component} is not left or right touch panel", nameof(mapping));
        }

        if (_gestureManager == null)
        {
            _logger.Error("ConfigManager is null");
            return false;
        }

        var result = await _gestureManager.SetButtonMappingAsync(mapping);

        if (result)
        {
            // Only after a successful write is the matching entry looked up, and a missing entry
            // is skipped.
            var oldMapping = Mappings.FirstOrDefault(z => z.Equals(mapping));

            oldMapping?.WithAction(mapping.Action);
        }

        return result;
    }
}
