/*
 * Keeps a local list of button gesture mappings and writes changes to the headset through the
 * gesture config manager passed to Init. Init must run first. It stores the manager and keeps only
 * button mappings in the Call, Idle and Music contexts. It applies Assistant to single-tap Music
 * and Idle mappings that are set to PlayPauseMusic, then starts a background pass that writes
 * those single-tap mappings to the device. SetGestureAsync writes one mapping, or a Music mapping
 * together with a matching Idle one, and updates the local entry only after the device accepts the
 * write.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;
using OneApp.Utilities.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.Helpers.HeadsetControls;

public class ButtonHeadsetCustomiserHelper : GestureCustomiserHelperBase
{
    /// <summary>
    /// Null until Init runs; SetGestureAsync and the async helpers return early while it is null.
    /// </summary>
    IProductGestureConfigManager _gestureManager;

    public override void Init(IProductGestureConfigManager manager, List<GestureMapping> mappings)
    {
        _gestureManager = manager;
        Mappings = mappings.Where(x => x.IsButtonComponent() && FilterMapping(x)).ToList();

        var singleTapMapping = Mappings.Where(x => x.Context is GestureContext.Music or GestureContext.Idle && x.Gesture == GestureType.SingleTap);
        foreach (var item in singleTapMapping)
        {
            if (item?.Action != null && item.Action == GestureAction.PlayPauseMusic)
                item.WithAction(GestureAction.Assistant);
        }

        // Init doesn't await this task, so it returns before the single-tap mappings have been
        // written to the device.
        BackgroundTask.RunNonBlocking(FurtherMappingsAsync());
    }

    public override async Task<bool> SetGestureAsync(GestureMapping mapping)
    {
        if (!mapping.IsButtonComponent())
            return false;

        if (_gestureManager == null)
            return false;

        var result = false;
        // A Music change is mirrored into the Idle context, so the button acts the same with or
        // without music playing; an Idle mapping set directly is not mirrored back to Music.
        if (mapping.Context == GestureContext.Music)
        {
            return await HandleGestureMappingForMusicAndIdleAsync(mapping);
        }

        result = await _gestureManager.SetButtonMappingAsync(mapping);
        if (result)
        {
            var customisedMapping = Mappings.FirstOrDefault(x => x.Equals(mapping));
            customisedMapping?.WithAction(mapping.Action);
        }

        return result;
    }

    /// <summary>
    /// Mappings in any context other than Call, Idle or Music are dropped from Mappings in Init.
    /// </summary>
    bool FilterMapping(GestureMapping mapping) => mapping.Context switch
    {
        GestureContext.Call => true,
        GestureContext.Idle => true,
        GestureContext.Music => true,
        _ => false,
    };

    async Task FurtherMappingsAsync()
    {
        if (_gestureManager == null)
            return;

        // Init may already have changed these actions to Assistant locally, so Assistant items
        // are written to the device as well.
        var singleTapMapping = Mappings.Where(x => (x.Context == GestureContext.Music || x.Context == GestureContext.Idle) && x.Gesture == GestureType.SingleTap);
        foreach (var item in singleTapMapping)
        {
            if (item?.Action != null && item.Action is GestureAction.PlayPauseMusic or GestureAction.Assistant)
            {
                item.WithAction(GestureAction.Assistant);
                await _gestureManager.SetButtonMappingAsync(item);
            }
        }
    }

    async Task<bool> HandleGestureMappingForMusicAndIdleAsync(GestureMapping musicMapping)
    {
        if (_gestureManager == null)
            return false;

        var idleMapping = new GestureMapping(
            musicMapping.Component,
            musicMapping.Gesture,
            GestureContext.Idle,
            musicMapping.Action);

        // Both writes are attempted even if the first one fails. Mappings changes only if both
        // succeed, so a single failed write returns false and leaves the local list untouched.
        var musicMappingSetResult = await _gestureManager.SetButtonMappingAsync(musicMapping);
        var idleMappingSetResult = await _gestureManager.SetButtonMappingAsync(idleMapping);

        if (musicMappingSetResult && idleMappingSetResult)
        {
            var customisedIdleMapping = Mappings.FirstOrDefault(x => x.Equals(idleMapping));
            customisedIdleMapping?.WithAction(idleMapping.Action);

            var customisedMusicMapping = Mappings.FirstOrDefault(x => x.Equals(musicMapping));
            customisedMusicMapping?.WithAction(musicMapping.Action);
        }

        return musicMappingSetResult && idleMappingSetResult;
    }
}
