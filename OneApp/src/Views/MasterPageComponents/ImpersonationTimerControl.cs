/*
 * Shows a rounded green badge with a white time-remaining label. The badge is visible while the
 * view model's IsVisible is true. Tapping it runs the view model's ShowImpersonationSheetCommand.
 */
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using OneApp.ViewModels.MasterPageComponents;

namespace OneApp.Views.MasterPageComponents;
public class ImpersonationTimerControl : Border
{
    public ImpersonationTimerControl(ImpersonationTimeControlViewModel viewModel)
    {
        BindingContext = viewModel;

        var label = new H4Label
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            TextColor = RalvinexColors.RalvinexWhite,
        };

        // The label's text comes from the view model's TimeRemaingLabelVM, not from a binding on
        // this control.
        label.AttachViewModel(viewModel.TimeRemaingLabelVM);

        this.SetBinding(IsVisibleProperty, "IsVisible");
        StrokeShape = new RoundRectangle
        {
            CornerRadius = SharedDimens.Spacing4
        };
        BackgroundColor = RalvinexColors.RalvinexGreen;
        Padding = new Thickness(SharedDimens.Spacing8, SharedDimens.Spacing8);
        Content = label;

        var tapRecognizer = new TapGestureRecognizer();
        // The command is bound by name, so it resolves against the view model set as
        // BindingContext above.
        tapRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ShowImpersonationSheetCommand");
        GestureRecognizers.Add(tapRecognizer);
    }
}
