/*
 * Stacks a SwitchActionCell above a multi-line description label, with no spacing between them.
 * The label's text is bound to Description on the layout's binding context, which both children
 * inherit.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using OneApp.Controls.ViewModels.Actions;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.ListItems.Actions;

public class GestureCustomisationCell : StackLayout
{
    private readonly B21Label _description = new();
    private readonly SwitchActionCell _switchActionView = new();

    public GestureCustomisationCell()
    {
        PrepareBindings();
        PrepareUI();
    }

    private void PrepareUI()
    {
        Spacing = 0;
        Children.Add(_switchActionView);
        Children.Add(_description);

        _description.MaxLines = 0;
        // The bottom margin of 28 separates this block from whatever follows it in the parent
        // list.
        _description.Margin = new Thickness(16, 8, 16, 28);
    }

    private void PrepareBindings()
    {
        _description.SetBinding(Label.TextProperty, nameof(GestureSwitchActionViewModel.Description));
    }
}
