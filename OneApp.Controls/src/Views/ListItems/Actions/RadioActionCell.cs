/*
 * Cell that shows a radio button on the right, with the view model's Value driving its checked
 * state. The button is input-transparent, so every tap lands on the cell's gesture and runs the
 * bound Command; the view model decides what changes. Screen readers get no role from the cell
 * itself. Instead they read a description built by a converter from Title and Value, and the
 * Android action is bound to the same Command.
 */
using System.Collections.ObjectModel;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.Actions;

public class RadioActionCell : InfoActionCell
{
  public RadioActionCell()
  {
    var tapGesture = new TapGestureRecognizer();
    GestureRecognizers.Add(tapGesture);
    tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(RadioActionCellViewModel.Command));

    // InputTransparent stops the button from changing its own state, so selection only changes
    // through the view model.
    var radioButton = new RadioButton()
    {
      InputTransparent = true,
      BackgroundColor = Colors.Transparent,
      HorizontalOptions = LayoutOptions.End,
      VerticalOptions = LayoutOptions.Center,
    };
    AddContentRight(radioButton);

    radioButton.SetBinding(RadioButton.IsCheckedProperty, nameof(RadioActionCellViewModel.Value));
    radioButton.SetBinding(RadioButton.ValueProperty, nameof(RadioActionCellViewModel.Id));
    
    AccessibilityHelper.SetAccessibilityRole(this, AccessibilityViewType.None);
    
    var multiBinding = new MultiBinding()
    {
      Bindings = new Collection<BindingBase>()
      {
        new Binding(nameof(RadioActionCellViewModel.Title)),
        new Binding(nameof(RadioActionCellViewModel.Value)),
      },
      Converter = new SemanticRadioCellConverter()
    };

    SetBinding(AccessibilityBehaviour.DescriptionProperty, multiBinding);
    this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, nameof(RadioActionCellViewModel.Command));
  }

  /// <summary>
  /// Chains to the parameterless constructor, so all bindings exist before the context is assigned.
  /// </summary>
  public RadioActionCell(RadioActionCellViewModel imageRadioCellGood)
    : this()
  {
    BindingContext = imageRadioCellGood;
  }
}
