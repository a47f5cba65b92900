/*
 * Immutable description of one swipe action: its font glyph, background colour, command with
 * parameter, whether invoking it dismisses, and where its icon sits.
 */
using System.Windows.Input;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.ListItems.Action;
using Color = Microsoft.Maui.Graphics.Color;

namespace OneApp.Controls.ViewModels.SelectableCells;

public class SwipeItemViewModel
{
    /// <summary>
    /// dismissOnInvoked is nullable and defaults to false, so null is a separate third value that
    /// is passed through unchanged. iconPositionNearCell also defaults to false.
    /// </summary>
    public SwipeItemViewModel(FontImageEnum image, Color backgroundColor, ICommand command, object commandParameter, bool? dismissOnInvoked = false, bool iconPositionNearCell = false)
    {
        Image = image;
        BackgroundColor = backgroundColor;
        Command = command;
        CommandParameter = commandParameter;
        DismissOnInvoked = dismissOnInvoked;
        IconPositionNearCell = iconPositionNearCell;
    }

    public FontImageEnum Image { get; }
    public Color BackgroundColor { get; }
    public ICommand Command { get; }
    public object CommandParameter { get; }

    public bool? DismissOnInvoked { get; }

    /// <summary>
    /// The icon sits at the item's edge next to the cell instead of in its middle.
    /// </summary>
    public bool IconPositionNearCell { get; }
}
