/*
 * Empty content view that only adds 16 units of top and bottom margin.
 */
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.Views.Images;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.Actions;

public class SmallButtonCell : ContentView
{
  public SmallButtonCell()
  {
    Margin = new Thickness(0, 16);
  }
}
