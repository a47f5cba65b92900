/*
 * Enums for headset UI customisation: which part is being customised (left, right or case), and
 * which control element, with None as the zero default.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Helpers.HeadsetControls;
using OneApp.Interfaces;
using OneApp.ViewModels.Sheet;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;

public enum SyrotecUiCustomisationPartEnum
{
    Left,
    Right,
    Case
}

public enum SyrotecUiCustomisationElementEnum
{
    None,
    ForcePress,
    ProximityTap
}
