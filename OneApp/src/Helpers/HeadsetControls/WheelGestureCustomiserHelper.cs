/*
 * Handles volume-wheel gestures for the left and right wheels. Init keeps only the wheel mappings
 * and folds them into one WheelDirMode entry per wheel, whose action names the volume mode (media
 * or world) read from that wheel's directional action. SetGestureAsync accepts only the two mode
 * actions and expands the chosen mode into separate clockwise and counter-clockwise mappings,
 * which it writes to the config manager. When both writes succeed, the wheel's combined entry is
 * updated to the new mode. Until Init runs the manager is null, so every set for a wheel returns
 * false.
 */
namespace OneApp.Helpers.HeadsetControls;

using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;
using OneApp.Logging;


public class WheelGestureCustomiserHelper : GestureCustomiserHelperBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WheelGestureCustomiserHelper));

    private IProductGestureConfigManager _gestureManager;

    public override void Init(
        IProductGestureConfigManager manager,
        List<GestureMapping> mappings)
    {
        _gestureManager = manager;
        // If either wheel's mapping is missing, Mappings ends up empty and later media-volume
        // updates to it are skipped.
        Mappings = CombineWheelMappings(mappings.Where(x => x.Component is GestureComponent.WheelLeft or GestureComponent.WheelRight));
    }

    public override async Task<bool> SetGestureAsync(GestureMapping mapping)
    {
        // The requested action picks the mode, and the component decides the direction pairing
        // below. Any other action, including NotAssigned, is logged and returns false.
        switch (mapping.Action)
        {
            case GestureAction.WorldVolumeWheelDirMode:
                return await SetWorldVolumeActionAsync(mapping);
            case GestureAction.MediaVolumeWheelDirMode:
                return await SetMediaVolumeActionAsync(mapping);
            default:
                _logger.Error($"Gesture not compatible with the wheel component: {mapping}");
                return false;
        }
    }

    private List<GestureMapping> CombineWheelMappings(IEnumerable<GestureMapping> mappings)
    {
        // The result is either empty or holds exactly two entries, left then right.
        List<GestureMapping> result = [];
        // Only the first mapping for each wheel is used, and later mappings for the same wheel are
        // ignored.
        var leftWheelMapping = mappings.FirstOrDefault(x => x.Component == GestureComponent.WheelLeft);
        var rightWheelMapping = mappings.FirstOrDefault(x => x.Component == GestureComponent.WheelRight);

        if (leftWheelMapping == null || rightWheelMapping == null)
        {
            _logger.Error("Mappings are null");
            return result;
        }

        // Example: a left-wheel mapping with MediaVolumeToggleStart becomes a left WheelDirMode
        // mapping with MediaVolumeWheelDirMode and keeps its context.
        result.Add(
            new GestureMapping(
                leftWheelMapping.Component,
                GestureType.WheelDirMode,
                leftWheelMapping.Context,
                ParseWheelAction(leftWheelMapping)));
        result.Add(
            new GestureMapping(
                rightWheelMapping.Component,
                GestureType.WheelDirMode,
                rightWheelMapping.Context,
                ParseWheelAction(rightWheelMapping)));
        return result;
    }

    private GestureAction ParseWheelAction(GestureMapping mapping)
    {
        // Both actions of a mode map to the same result, so either direction's mapping identifies
        // the mode, and an action outside both modes gives NotAssigned.
        return mapping.Action switch
        {
            GestureAction.MediaVolumeWheelDir or GestureAction.MediaVolumeToggleStart => GestureAction.MediaVolumeWheelDirMode,
            GestureAction.WorldVolumeWheelDir or GestureAction.WorldVolumeToggleStart => GestureAction.WorldVolumeWheelDirMode,
            _ => GestureAction.NotAssigned
        };
    }

    private async Task<bool> SetMediaVolumeActionAsync(GestureMapping mapping)
    {
        // The component check comes before the manager check, so a non-wheel mapping throws even
        // when Init has not run.
        if (!mapping.IsWheelComponent())
        {
            throw new ArgumentException($"{mapping} is not left or right wheel", nameof(mapping));
        }

        if (_gestureManager == null)
        {
            _logger.Error("ConfigManager is null");
            return false;
        }

        // For media volume the right wheel gets MediaVolumeWheelDir on clockwise and
        // MediaVolumeToggleStart on counter-clockwise, and the left wheel gets the reverse.
        var turnUpGestureMapping = new GestureMapping(
            mapping.Component,
            GestureType.WheelClockWise,
            mapping.Context,
            mapping.Component == GestureComponent.WheelRight ? GestureAction.MediaVolumeWheelDir : GestureAction.MediaVolumeToggleStart);

        var turnDownGestureMapping = new GestureMapping(
            mapping.Component,
            GestureType.WheelCounterClockWise,
            mapping.Context,
            mapping.Component == GestureComponent.WheelRight ? GestureAction.MediaVolumeToggleStart : GestureAction.MediaVolumeWheelDir);

        // Both writes are attempted in order. A false from either returns false without touching
        // Mappings, even if the other write was already accepted.
        var resTurnUp = await _gestureManager.SetButtonMappingAsync(turnUpGestureMapping);
        var resultTurnDown = await _gestureManager.SetButtonMappingAsync(turnDownGestureMapping);

        if (!resTurnUp || !resultTurnDown)
        {
            return false;
        }

        // If the list has no entry for this component and context the update is skipped, as in
        // the world-volume path.
        Mappings
        .FirstOrDefault(x => x.Component == turnUpGestureMapping.Component && x.Context == turnUpGestureMapping.Context)
        ?.WithAction(GestureAction.MediaVolumeWheelDirMode);
        return true;
    }

    private async Task<bool> SetWorldVolumeActionAsync(GestureMapping mapping)
    {
        if (!mapping.IsWheelComponent())
        {
            throw new ArgumentException($"{mapping} is not left or right wheel", nameof(mapping));
        }

        if (_gestureManager == null)
        {
            _logger.Error("ConfigManager is null");
            return false;
        }

        // World volume uses the opposite pairing from media: clockwise gets WorldVolumeWheelDir on
        // the left wheel and WorldVolumeToggleStart on the right.
        var turnUpGestureMapping = new GestureMapping(
            mapping.Component,
            GestureType.WheelClockWise,
            mapping.Context,
            mapping.Component == GestureComponent.WheelLeft ? GestureAction.WorldVolumeWheelDir : GestureAction.WorldVolumeToggleStart);

        var turnDownGestureMapping = new GestureMapping(
            mapping.Component,
            GestureType.WheelCounterClockWise,
            mapping.Context,
            mapping.Component == GestureComponent.WheelLeft ? GestureAction.WorldVolumeToggleStart : GestureAction.WorldVolumeWheelDir);

        var resTurnUp = await _gestureManager.SetButtonMappingAsync(turnUpGestureMapping);
        var resultTurnDown = await _gestureManager.SetButtonMappingAsync(turnDownGestureMapping);

        if (!resTurnUp || !resultTurnDown)
        {
            return false;
        }

        // The lookup uses only component and context, so it finds the combined entry built in Init
        // whatever mode that entry held before.
        Mappings.FirstOrDefault(x => x.Component == turnUpGestureMapping.Component && x.Context == turnUpGestureMapping.Context)?.WithAction(GestureAction.WorldVolumeWheelDirMode);

        return true;
    }
}
