// Stand-in for CommunityToolkit.Maui (not served): selects the whole text of an input view when it
// gets focus.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

public class SelectAllTextBehavior : BaseBehavior<InputView>
{
    protected override void OnAttachedTo(InputView bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.Focused += OnFocused;
    }

    protected override void OnDetachingFrom(InputView bindable)
    {
        bindable.Focused -= OnFocused;
        base.OnDetachingFrom(bindable);
    }

    private static void OnFocused(object? sender, FocusEventArgs e)
    {
        if (sender is InputView view)
        {
            view.CursorPosition = 0;
            view.SelectionLength = view.Text?.Length ?? 0;
        }
    }
}
