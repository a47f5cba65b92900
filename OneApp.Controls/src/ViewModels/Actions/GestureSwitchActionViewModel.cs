/*
 * Presents one gesture control option as a switch cell whose on state means the option is locked.
 * The title and description are picked from translated strings by control option. Any option other
 * than Assistant, Call or Media falls back to the slider strings.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Product.Gesture;
using OneAppTranslations = OneApp.Strings.FeatureResources;

namespace OneApp.Controls.ViewModels.Actions;

public class GestureSwitchActionViewModel : SwitchActionCellViewModel
{
    /// <summary>
    /// The base gets an empty title and an off state, and the constructor replaces both from the
    /// model.
    /// </summary>
    public GestureSwitchActionViewModel(GestureModel model)
        : base(string.Empty, false)
    {
        ControlOption = model.ControlOption;
        // Only Locked turns the switch on; every other lock status leaves it off.
        Value = model.LockStatus == GesturesControlLockStatus.Locked;
        Title = GetControlOptionAsString(model.ControlOption);
    }

    public GesturesGroupControlOption ControlOption { get; }

    /// <summary>
    /// Worked out on each read and never change-notified, which fits because ControlOption has no
    /// setter.
    /// </summary>
    public string Description
    {
        get
        {
            switch (ControlOption)
            {
                case GesturesGroupControlOption.Assistant:
                    return OneAppTranslations.BaldwinGesturesGroupControlOptionAssitantDescription;
                case GesturesGroupControlOption.Call:
                    return OneAppTranslations.BaldwinGesturesGroupControlOptionCallDescription;
                case GesturesGroupControlOption.Media:
                    return OneAppTranslations.BaldwinGesturesGroupControlOptionMediaDescription;
                default:
                    return OneAppTranslations.BaldwinGesturesGroupControlOptionSliderDescription;
            }
        }
    }

    private string GetControlOptionAsString(GesturesGroupControlOption controlOption)
    {
        switch (controlOption)
        {
            case GesturesGroupControlOption.Assistant:
                return OneAppTranslations.BaldwinGesturesGroupControlOptionAssistant;
            case GesturesGroupControlOption.Call:
                return OneAppTranslations.BaldwinGesturesGroupControlOptionCall;
            case GesturesGroupControlOption.Media:
                return OneAppTranslations.BaldwinGesturesGroupControlOptionMedia;
            default:
                return OneAppTranslations.BaldwinGesturesGroupControlOptionSlider;
        }
    }
}
