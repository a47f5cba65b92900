/*
 * Shows two audio sources side by side in a header info view, followed by a rounded grey pill for
 * the currently active source, all taken from one AudioSourceInfoControlViewModel. The constructor
 * makes that view model the binding context and keeps it in a field. It builds an IconAndLabelView
 * for each source and places the left and right ones in an inner horizontal row. It wraps the
 * active one in a Border whose visibility follows that source's IsVisible, then centres the row
 * and the pill together. A touch hands the view model's tap command, when one is set, to
 * TryExecute.
 */
using System.Windows.Input;

using Microsoft.Maui.Controls.Shapes;

using OneApp.Controls.Effects;
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Specifics;
using OneApp.Styles;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.Views.Specifics;

public class AudioSourceInfoView : ProductControlHeaderInfoViewBase
{
    /// <summary>
    /// Kept so OnTouched can read the tap command without going through BindingContext.
    /// </summary>
    private readonly AudioSourceInfoControlViewModel _infoControlViewModel;

    public AudioSourceInfoView(AudioSourceInfoControlViewModel infoControlViewModel) : base(showDivider: true)
    {
        BindingContext = _infoControlViewModel = infoControlViewModel;
        ControlBaseBinder.SetupControlBaseBindings(this);

        var iconsContainer = new StackLayout
        {
            Spacing = 8,
            Orientation = StackOrientation.Horizontal,
            VerticalOptions = LayoutOptions.Center,
        };

        var leftIconAndLabelView = new IconAndLabelView(infoControlViewModel.LeftSourceViewModel);
        var rightIconAndLabelView = new IconAndLabelView(infoControlViewModel.RightSourceViewModel);

        iconsContainer.Children.Add(leftIconAndLabelView);
        iconsContainer.Children.Add(rightIconAndLabelView);

        var currentSourceContentView = CreateCurrentSourceContentView();
        var currentActiveIconAndLabelView = new IconAndLabelView(infoControlViewModel.CurrentActiveSourceViewModel);
        currentSourceContentView.Content = currentActiveIconAndLabelView;
        // The binding Source is the inner view's BindingContext rather than this view's, so the
        // path resolves there; nameof yields only the final name, IsVisible. Hiding the Border
        // removes the grey background along with the label.
        currentSourceContentView.SetBinding(
            IsVisibleProperty,
            new Binding(nameof(infoControlViewModel.CurrentActiveSourceViewModel.IsVisible))
            {
                Source = currentActiveIconAndLabelView.BindingContext,
            });

        Content = new StackLayout
        {
            Spacing = 8,
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Children = { iconsContainer, currentSourceContentView },
        };
    }

    protected override void OnTouched(TouchBOEventArgs args)
    {
        // A null command is skipped, so a touch without a command does nothing.
        if (_infoControlViewModel.AudioSourceTappedCommand is ICommand command)
        {
            command.TryExecute();
        }
    }

    /// <summary>
    /// Builds a new Border on each call, with a fixed height of 40 and no content; the caller sets
    /// Content afterwards.
    /// </summary>
    private Microsoft.Maui.Controls.Border CreateCurrentSourceContentView() => new()
    {
        BackgroundColor = RalvinexColors.ActionGrey,
        StrokeShape = new RoundRectangle()
        {
            CornerRadius = SharedDimens.SmallCornerRadius,
        },
        VerticalOptions = LayoutOptions.Center,
        HorizontalOptions = LayoutOptions.Center,
        HeightRequest = 40,
        Padding = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing8),
        Effects =
        {
            new ViewScreenBoundsEffect()
        },
    };
}
