/*
 * Shows a pill-shaped filter toggle whose text and colours follow the bound view model; tapping it
 * runs the view model's Command.
 */
using OneApp.Controls.Styles;
using OneApp.Helpers;
using OneApp.Styles;
using OneApp.ViewModels.Cells;
using TextButtonViewModel = OneApp.ViewModels.Common.TableFilterButtonCellViewModel;

namespace OneApp.Views.Cells;

public class TableFilterButtonCellView : ContentView
{
    public TableFilterButtonCellView()
    {
        // A CornerRadius of 16 is half the 32 height, which rounds the ends fully.
        var button = new Button
        {
            CornerRadius = 16,
            BackgroundColor = RalvinexColors.White,
            Padding = new Thickness(SharedDimens.Spacing8,  SharedDimens.Spacing4),
            HeightRequest = 32,
            Shadow = null
        };

        // These bindings replace the White background set above. A selected button shows white
        // text on black and an unselected one black text on white; the two converters must stay
        // mirror images of each other so the text stays readable.
        button.SetBinding(BackgroundColorProperty, nameof(TextButtonViewModel.IsSelected),
            converter: new BoolToColorConverter(RalvinexColors.RalvinexBlack, RalvinexColors.White));
        button.SetBinding(Button.TextColorProperty, nameof(TextButtonViewModel.IsSelected),
            converter: new BoolToColorConverter(RalvinexColors.White, RalvinexColors.RalvinexBlack));
        button.SetBinding(Button.TextProperty, nameof(TextButtonViewModel.Text));
        button.SetBinding(Button.CommandProperty, nameof(TextButtonViewModel.Command));

        Content = button;
    }
}
