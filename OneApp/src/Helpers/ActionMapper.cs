/*
 * Looks up which gesture actions a product offers for a control, gesture type and playback
 * context. Each product type maps to one of two private ActionMapper instances, and each wraps a
 * pattern-matching function over a (component, gesture, context) tuple. Callers get a mapper from
 * ForProduct, then call GetActions with a GestureMapping. A null at either step means no actions
 * are defined.
 */
using OneApp.Application.Factories;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Gesture;

namespace OneApp.Helpers;

public class ActionMapper
{
    /// <summary>
    /// Takes the lookup tuple and returns its action list, or null when the combination has no
    /// entry.
    /// </summary>
    private readonly Func<(GestureComponent component, GestureType gesture, GestureContext context), List<GestureAction>?> _getActionsFunc;

    /// <summary>
    /// These lists are shared, so every lookup that hits the same case returns the same instance. A
    /// caller that edits a returned list changes what later lookups see.
    /// </summary>
    private static List<GestureAction> _playActions = [GestureAction.PlayPause, GestureAction.NextTrack, GestureAction.PreviousTrack];
    /// <summary>
    /// _playMuteActions and _gamingTouchBarActionsPortalPs serve only the PS mapper; the other five
    /// lists serve only the DH2 mapper.
    /// </summary>
    private static List<GestureAction> _playMuteActions = [GestureAction.Mute, GestureAction.DecreaseVolume, GestureAction.PlayPause, GestureAction.NextTrack, GestureAction.PreviousTrack];
    private static List<GestureAction> _establishCallActions = [GestureAction.EstablishCallDeclineIncoming, GestureAction.EstablishCallAcceptIncoming];
    private static List<GestureAction> _inCallActions = [GestureAction.DecreaseVolume, GestureAction.EndCall];
    private static List<GestureAction> _gamingTouchBarActionsPortal = [GestureAction.SwitchOutputDevice, GestureAction.WiSAMusicMode];
    private static List<GestureAction> _gamingTouchBarActionsPortalPs = [GestureAction.SwitchOutputDevice];
    private static List<GestureAction> _gamingActions = [GestureAction.SwitchViewMode];

    /// <summary>
    /// Private, so the only instances are the static mappers below.
    /// </summary>
    private ActionMapper(Func<(GestureComponent component, GestureType gesture, GestureContext context), List<GestureAction>?> getActionsFunc)
    {
        _getActionsFunc = getActionsFunc;
    }

    /// <summary>
    /// On DH2 the left and right speakers map to the same list in each context, so a speaker tap
    /// offers the same actions on either side. There are no Button or Idle entries, so those
    /// lookups return null.
    /// </summary>
    private static ActionMapper _portalMapper = new(key => key switch
    {
        (GestureComponent.LeftSpeaker, GestureType.SingleTap, GestureContext.MusicPlaybackPlaying) => _playActions,
        (GestureComponent.RightSpeaker, GestureType.SingleTap, GestureContext.MusicPlaybackPlaying) => _playActions,
        (GestureComponent.LeftSpeaker, GestureType.SingleTap, GestureContext.RingingCallAnnouncement) => _establishCallActions,
        (GestureComponent.RightSpeaker, GestureType.SingleTap, GestureContext.RingingCallAnnouncement) => _establishCallActions,
        (GestureComponent.LeftSpeaker, GestureType.SingleTap, GestureContext.InCall) => _inCallActions,
        (GestureComponent.RightSpeaker, GestureType.SingleTap, GestureContext.InCall) => _inCallActions,
        (GestureComponent.TouchBar, GestureType.ShortTap, GestureContext.TvAndGaming) => _gamingTouchBarActionsPortal,
        (GestureComponent.TouchBar, GestureType.LongTap, GestureContext.TvAndGaming) => _gamingTouchBarActionsPortal,
        (GestureComponent.LeftSpeaker, GestureType.SingleTap, GestureContext.TvAndGaming) => _gamingActions,
        (GestureComponent.RightSpeaker, GestureType.SingleTap, GestureContext.TvAndGaming) => _gamingActions,
        _ => null
    });

    /// <summary>
    /// Outside TvAndGaming the speakers take different roles. For example, a single tap while music
    /// plays gives PlayPause on the left speaker but NextTrack on the right. Cases written with new
    /// List build a fresh list on each call, unlike the shared static lists.
    /// </summary>
    private static ActionMapper _portalPsMapper = new(key => key switch
    {
        (GestureComponent.TouchBar, GestureType.ShortTap, GestureContext.TvAndGaming) => _gamingTouchBarActionsPortalPs,
        (GestureComponent.TouchBar, GestureType.LongTap, GestureContext.TvAndGaming) => _gamingTouchBarActionsPortalPs,
        (GestureComponent.LeftSpeaker, GestureType.SingleTap, GestureContext.TvAndGaming) => _playMuteActions,
        (GestureComponent.RightSpeaker, GestureType.SingleTap, GestureContext.TvAndGaming) => _playMuteActions,
        (GestureComponent.Button, GestureType.ShortTap, GestureContext.TvAndGaming) => new List<GestureAction> { GestureAction.ToggleListeningMode },
        (GestureComponent.Button, GestureType.LongTap, GestureContext.TvAndGaming) => new List<GestureAction> { GestureAction.ToggleVoiceAssistant },
        (GestureComponent.TouchBar, GestureType.ShortTap, GestureContext.MusicPlaybackPlaying) => new List<GestureAction> { GestureAction.SwitchOutputDevice },
        (GestureComponent.TouchBar, GestureType.LongTap, GestureContext.MusicPlaybackPlaying) => new List<GestureAction> { GestureAction.SwitchOutputDevice },
        (GestureComponent.TouchBar, GestureType.ShortTap, GestureContext.InCall) => new List<GestureAction> { GestureAction.SwitchOutputDevice },
        (GestureComponent.TouchBar, GestureType.LongTap, GestureContext.InCall) => new List<GestureAction> { GestureAction.SwitchOutputDevice },
        (GestureComponent.LeftSpeaker, GestureType.SingleTap, GestureContext.MusicPlaybackPlaying) => new List<GestureAction> { GestureAction.PlayPause },
        (GestureComponent.LeftSpeaker, GestureType.SingleTap, GestureContext.RingingCallAnnouncement) => new List<GestureAction> { GestureAction.EstablishCallAcceptIncoming },
        (GestureComponent.LeftSpeaker, GestureType.SingleTap, GestureContext.InCall) => new List<GestureAction> { GestureAction.EndCall },
        (GestureComponent.Button, GestureType.ShortTap, GestureContext.Idle) => new List<GestureAction> { GestureAction.ToggleListeningMode },
        (GestureComponent.Button, GestureType.LongTap, GestureContext.Idle) => new List<GestureAction> { GestureAction.ToggleVoiceAssistant },
        (GestureComponent.RightSpeaker, GestureType.SingleTap, GestureContext.MusicPlaybackPlaying) => new List<GestureAction> { GestureAction.NextTrack },
        (GestureComponent.RightSpeaker, GestureType.SingleTap, GestureContext.RingingCallAnnouncement) => new List<GestureAction> { GestureAction.EstablishCallDeclineIncoming },
        (GestureComponent.RightSpeaker, GestureType.SingleTap, GestureContext.InCall) => new List<GestureAction> { GestureAction.DecreaseVolume },
        _ => null
    });

    /// <summary>
    /// DH2PS and Calranex980 share one mapper, so changing it changes both products. This
    /// dictionary must be declared after the mappers, because static fields initialise in textual
    /// order and an earlier position would store nulls.
    /// </summary>
    private static Dictionary<ProductType, ActionMapper> _mappers = new()
    {
        { ProductTypeFactory.AllProducts.DH2, _portalMapper },
        { ProductTypeFactory.AllProducts.DH2PS, _portalPsMapper },
        { ProductTypeFactory.AllProducts.Calranex980, _portalPsMapper },
    };

    /// <summary>
    /// Returns null for any product type not in the dictionary, so callers must handle products
    /// without gesture mappings.
    /// </summary>
    public static ActionMapper? ForProduct(ProductType productType)
    {
        return _mappers.TryGetValue(productType, out var mapper) ? mapper : null;
    }

    public List<GestureAction>? GetActions(GestureMapping mapping)
    {
        // The element order must match the switch patterns. For example, (TouchBar, LongTap,
        // TvAndGaming) yields [SwitchOutputDevice, WiSAMusicMode] from the DH2 mapper but only
        // [SwitchOutputDevice] from the PS mapper. (Button, ShortTap, Idle) yields null on DH2.
        var id = (mapping.Component, mapping.Gesture, mapping.Context);
        return _getActionsFunc.Invoke(id);
    }
}
