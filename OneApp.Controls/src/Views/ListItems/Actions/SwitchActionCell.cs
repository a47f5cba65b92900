/*
 * Info cell with a switch on the right, bound to the view model's Value. Tapping elsewhere on the
 * cell runs the bound Command. The cell itself has no accessibility role. Screen readers instead
 * read a converter-built description combining Title and Value, and Android's accessibility action
 * uses the same Command.
 */
using System.Collections.ObjectModel;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.Actions;

public class SwitchActionCell : InfoActionCell
{
  /// <summary>
  /// Protected so that subclasses can restyle or rebind the switch.
  /// </summary>
  protected readonly Switch _customSwitch;

  public SwitchActionCell()
  {
    var tapGesture = new TapGestureRecognizer();
    GestureRecognizers.Add(tapGesture);
    tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SwitchActionCellViewModel.Command));

    // Unlike the radio cell's button, this switch is not input-transparent, so it can take touches
    // directly.
    _customSwitch = new Switch()
    {
      OnColor = RalvinexColors.RalvinexBlack,
      ThumbColor = RalvinexColors.White,
      VerticalOptions = LayoutOptions.Center,
      HorizontalOptions = LayoutOptions.Center,
      Margin = new Thickness(0, 0, 16, 0)
    };
    AddContentRight(_customSwitch);

    _customSwitch.SetBinding(Switch.IsToggledProperty, nameof(SwitchActionCellViewModel.Value));

    AccessibilityHelper.SetAccessibilityRole(this,
      AccessibilityViewType.None);

    var multiBinding = new MultiBinding()
    {
      Bindings = new Collection<BindingBase>()
      {
        new Binding(nameof(SwitchActionCellViewModel.Title)),
        new Binding(nameof(SwitchActionCellViewModel.Value)),
      },
      Converter = new SemanticSwitchConverter()
    };
    SetBinding(AccessibilityBehaviour.DescriptionProperty, multiBinding);
    this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, nameof(SwitchActionCellViewModel.Command));
  }

  /// <summary>
  /// Chains to the parameterless constructor so that the bindings exist before the context arrives.
  /// </summary>
  public SwitchActionCell(SwitchActionCellViewModel viewModel)
    : this()
  {
    BindingContext = viewModel;
  }
}
