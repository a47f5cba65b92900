/*
 * Button-like cell that runs its view model's Command when tapped or triggered by the Android
 * accessibility action, flashing the row first. A multi-binding of Title, InfoValue and IsEnabled
 * builds the spoken description. A destructive view model turns the first B11Label red when it
 * becomes the context.
 */
using System.Collections.ObjectModel;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.Actions;

public class CommandActionCell : InfoActionCell
{
    public CommandActionCell(CommandActionCellViewModel viewModel) : this()
    {
        BindingContext = viewModel;
    }

    public CommandActionCell()
    {
        var tapGesture = new TapGestureRecognizer();
        tapGesture.Tapped += TapGestureOnTapped;
        GestureRecognizers.Add(tapGesture);

        var multiBinding = new MultiBinding
        {
            Bindings = new Collection<BindingBase>
        {
            new Binding("Title"),
            new Binding("InfoValue"),
            new Binding("IsEnabled")
        },
            Converter = new SemanticTitleValueConverter()
        };
        this.SetBinding(AccessibilityBehaviour.DescriptionProperty, multiBinding);

        AccessibilityHelper.SetAccessibilityRole(this, AccessibilityViewType.Button);
        // Routes the accessibility action through the tap handler, with the cell as sender.
        AccessibilityHelper.SetAndroidAction(this, () => { TapGestureOnTapped(this, new TappedEventArgs(tapGesture.CommandParameter)); });
    }

    /// <summary>
    /// A destructive cell's title (the first B11Label of the row) turns red.
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is CommandActionCellViewModel { IsDestructive: true }
            && Children.OfType<B11Label>().FirstOrDefault() is { } titleLabel)
        {
            titleLabel.TextColor = RalvinexColors.DeleteRed;
        }
    }

    private async void TapGestureOnTapped(object sender, TappedEventArgs e)
    {
        if (BindingContext is not CommandActionCellViewModel itemViewModel) return;
        if (!IsEnabled) return;

        // In both call paths the sender is the cell. Opacity jumps to 0.5 at once, then fades back
        // to 1 over 250 ms before the command runs.
        await (sender as View)!.FadeTo(0.5, 0);
        await (sender as View)!.FadeTo(1, 250);

        // Tries arguments in order: a non-null CommandParameter, then the view model itself, then
        // null. The first one that CanExecute accepts is used. For example, with a null
        // CommandParameter and a command that accepts the view model, Execute(itemViewModel) runs.
        if (itemViewModel.CommandParameter != null && (itemViewModel.Command?.CanExecute(itemViewModel.CommandParameter) ?? false))
        {
            itemViewModel.Command.Execute(itemViewModel.CommandParameter);
        }
        else if (itemViewModel.Command?.CanExecute(itemViewModel) ?? false)
        {
            itemViewModel.Command.Execute(itemViewModel);
        }
        else if (itemViewModel.Command?.CanExecute(null) ?? false)
        {
            itemViewModel.Command.Execute(null);
        }
        else
        {
            // If there is no command, or none of the arguments is accepted, execution stops in an
            // attached debugger and otherwise nothing happens.
            if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
        }
    }
}
