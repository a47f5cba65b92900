using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.ViewModels.ContextMenu;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Dialogs;

/// <summary>
/// Card listing a context menu's items. A tapped item runs its command and becomes the result of
/// <see cref="TaskCompletionSource"/>, and the overlay holding the menu is dismissed; the selected item is shown in bold.
/// </summary>
public class ContextMenuView : Border
{
    public ContextMenuView(ContextMenuModel model)
    {
        StrokeThickness = 0;
        StrokeShape = new RoundRectangle { CornerRadius = 8 };
        BackgroundColor = RalvinexColors.White;
        Shadow = new Shadow { Radius = 12f, Opacity = 0.07f };
        Padding = new Thickness(0, 8);

        var stack = new VerticalStackLayout();
        foreach (var item in model.ContextMenuItems)
        {
            stack.Children.Add(CreateItemView(item));
        }

        Content = stack;
    }

    public TaskCompletionSource<ContextMenuItemViewModel?> TaskCompletionSource { get; } = new();

    private View CreateItemView(ContextMenuItemViewModel item)
    {
        var label = new B21Label
        {
            Text = item.Text,
            Padding = new Thickness(16, 12),
            TextColor = item.IsDestructive ? RalvinexColors.DeleteRed : RalvinexColors.RalvinexBlack,
            FontAttributes = item.IsSelected ? FontAttributes.Bold : FontAttributes.None
        };

        var tapGesture = new TapGestureRecognizer();
        tapGesture.Tapped += (_, _) =>
        {
            if (item.Command?.CanExecute(item.CommandParameter) == true)
            {
                item.Command.Execute(item.CommandParameter);
            }

            TaskCompletionSource.TrySetResult(item);
            _ = FindOverlay()?.DismissContentAsync(false);
        };
        label.GestureRecognizers.Add(tapGesture);
        return label;
    }

    private OverlayBase? FindOverlay()
    {
        var element = Parent;
        while (element is not null and not OverlayBase)
        {
            element = element.Parent;
        }

        return element as OverlayBase;
    }
}
