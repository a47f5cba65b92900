/*
 * Selectable cell that shows its state by color. A true Value paints the background in the
 * palette's yellow, and false restores the base grey. A tap and the Android accessibility action
 * both run the bound Command.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.Actions;

public class CheckMarkRadioActionCell : InfoActionCell
{
    public CheckMarkRadioActionCell()
    {
        var tapGesture = new TapGestureRecognizer();
        GestureRecognizers.Add(tapGesture);
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "Command");
        this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, "Command");
            
        this.SetBinding(BackgroundColorProperty, "Value", converter: new BoolToObjectConverter
        {
            TrueObject = RalvinexColors.RalvinexYellow,
            FalseObject = RalvinexColors.ActionGrey
        });
    }
        
    /// <summary>
    /// Chains to the parameterless constructor so every binding exists before the view model
    /// becomes the context.
    /// </summary>
    public CheckMarkRadioActionCell(CheckMarkRadioActionCellViewModel viewModel) : this()
    {
        BindingContext = viewModel;
    }
}
