/*
 * Builds the table of actions that may be assigned to each gesture on one headset model, keyed by
 * touch component, gesture kind and the call context in which the gesture fires. A single static
 * factory method builds and returns a new dictionary on every call, so a caller that edits the
 * returned lists or entries does not change what the next caller receives. Each value is an
 * ordered list of the actions allowed for that key. The table does not cover every combination of
 * component, gesture and context, so a lookup for an unlisted combination finds no entry.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Gesture;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI.Helpers
{
    /// <summary>
    /// Holds no state and only exposes the factory. Keys are value tuples of three enums, which
    /// compare by value, so a caller can look up a freshly built tuple such as (Surface,
    /// Tap_count_1, On_call) and match the stored entry. The element names Component, GestureCode
    /// and Context make the tuple easier to read but play no part in equality.
    /// </summary>
    public static class LegacyPossibleActions
    {
        // Legacy gestures version
        public static Dictionary<(GestureComponent Component, GestureType GestureCode, GestureContext Context), List<GestureAction>> CreatePossibleActionsForH100() =>
            new Dictionary<(GestureComponent Component, GestureType GestureCode, GestureContext Context), List<GestureAction>>
            {
                // Entries use index initializers, so each line calls the dictionary's setter. A
                // repeated key therefore replaces the earlier value instead of throwing, as an
                // Add-style collection initializer would. The (Left_Surface, Swipe_backward,
                // On_call) key is first set to ForceAncTransparencyCycle and ForceAncOff and then,
                // on the second-to-last line, to ForceAncTransparencyCycle and Silence, so the
                // returned dictionary holds only the Silence list; the Right_Surface key behaves
                // the same way. That leaves 30 distinct keys from 32 lines. Any new line with an
                // existing key silently overrides the earlier one. The Surface and Surface_2
                // entries repeat the same lists for the same gestures and contexts, so a change to
                // one component's options has to be made again for the other. The two long-press
                // lists hold the same two actions in reversed order, and the forward swipes
                // outside a call offer ForceAncOff as their only action.
                [(GestureComponent.Left_earpiece, GestureType.Long_press, GestureContext.Any)] = new List<GestureAction> { GestureAction.VoiceAssistant, GestureAction.None },
                [(GestureComponent.Right_earpiece, GestureType.Long_press, GestureContext.Any)] = new List<GestureAction> { GestureAction.None, GestureAction.VoiceAssistant },
                [(GestureComponent.Surface, GestureType.Tap_count_3, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.PreviousTrack, GestureAction.NextTrack, GestureAction.Off },
                [(GestureComponent.Surface, GestureType.Tap_count_2, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.NextTrack, GestureAction.PreviousTrack, GestureAction.Off },
                [(GestureComponent.Surface, GestureType.Tap_count_1, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.PlayPause, GestureAction.Off },
                [(GestureComponent.Surface, GestureType.Double_tap_1, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.ForceAncToggle, GestureAction.Off },
                [(GestureComponent.Left_Surface, GestureType.Swipe_backward, GestureContext.On_call)] = new List<GestureAction> { GestureAction.ForceAncTransparencyCycle, GestureAction.ForceAncOff },
                [(GestureComponent.Right_Surface, GestureType.Swipe_backward, GestureContext.On_call)] = new List<GestureAction> { GestureAction.ForceAncTransparencyCycle, GestureAction.ForceAncOff },
                [(GestureComponent.Left_Surface, GestureType.Swipe_forward, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.ForceAncOff },
                [(GestureComponent.Left_Surface, GestureType.Swipe_backward, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.ForceAncTransparencyCycle, GestureAction.ForceAncOff },
                [(GestureComponent.Right_Surface, GestureType.Swipe_forward, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.ForceAncOff },
                [(GestureComponent.Right_Surface, GestureType.Swipe_backward, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.ForceAncTransparencyCycle, GestureAction.ForceAncOff },
                [(GestureComponent.Surface, GestureType.Tap_count_3, GestureContext.Incoming_call)] = new List<GestureAction> { GestureAction.RejectCall, GestureAction.Off },
                [(GestureComponent.Surface, GestureType.Tap_count_2, GestureContext.Incoming_call)] = new List<GestureAction> { GestureAction.RejectCall, GestureAction.Off },
                [(GestureComponent.Surface, GestureType.Tap_count_1, GestureContext.Incoming_call)] = new List<GestureAction> { GestureAction.AnswerCall, GestureAction.Off },
                [(GestureComponent.Surface, GestureType.Tap_count_3, GestureContext.On_call)] = new List<GestureAction> { GestureAction.HangupCall, GestureAction.Off },
                [(GestureComponent.Surface, GestureType.Tap_count_2, GestureContext.On_call)] = new List<GestureAction> { GestureAction.HangupCall, GestureAction.Off },
                [(GestureComponent.Surface, GestureType.Tap_count_1, GestureContext.On_call)] = new List<GestureAction> { GestureAction.HangupCall, GestureAction.Off },
                [(GestureComponent.Surface, GestureType.Double_tap_1, GestureContext.On_call)] = new List<GestureAction> { GestureAction.ForceAncToggle, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Tap_count_3, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.PreviousTrack, GestureAction.NextTrack, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Tap_count_2, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.NextTrack, GestureAction.PreviousTrack, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Tap_count_1, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.PlayPause, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Double_tap_1, GestureContext.Not_on_call)] = new List<GestureAction> { GestureAction.ForceAncToggle, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Tap_count_3, GestureContext.Incoming_call)] = new List<GestureAction> { GestureAction.RejectCall, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Tap_count_2, GestureContext.Incoming_call)] = new List<GestureAction> { GestureAction.RejectCall, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Tap_count_1, GestureContext.Incoming_call)] = new List<GestureAction> { GestureAction.AnswerCall, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Tap_count_3, GestureContext.On_call)] = new List<GestureAction> { GestureAction.HangupCall, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Tap_count_2, GestureContext.On_call)] = new List<GestureAction> { GestureAction.HangupCall, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Tap_count_1, GestureContext.On_call)] = new List<GestureAction> { GestureAction.HangupCall, GestureAction.Off },
                [(GestureComponent.Surface_2, GestureType.Double_tap_1, GestureContext.On_call)] = new List<GestureAction> { GestureAction.ForceAncToggle, GestureAction.Off },
                [(GestureComponent.Left_Surface, GestureType.Swipe_backward, GestureContext.On_call)] = new List<GestureAction> { GestureAction.ForceAncTransparencyCycle, GestureAction.Silence },
                [(GestureComponent.Right_Surface, GestureType.Swipe_backward, GestureContext.On_call)] = new List<GestureAction> { GestureAction.ForceAncTransparencyCycle, GestureAction.Silence }
            };
    }
}
