using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Gesture;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;

/// <summary>
/// A cell that shows what a gesture does: the gesture's number icon on the left, the icon that
/// opens its choices on the right (none when the mapping cannot be changed) and an optional
/// footnote under the title.
/// </summary>
public class SyrotecUiCustomisationCommandCellDefinition : SyrotecUiCustomisationCellDefinitionBase
{
    public SyrotecUiCustomisationCommandCellDefinition(string title, FontImageEnum? icon, GestureMapping gesture, FontImageEnum? nextIcon, string footNote = null)
        : base(title)
    {
        LeftImage = icon;
        Mapping = gesture;
        RightImage = nextIcon;
        Subtitle = footNote;
    }

    public FontImageEnum? LeftImage { get; }

    public GestureMapping Mapping { get; }

    public FontImageEnum? RightImage { get; }

    public string Subtitle { get; }
}
