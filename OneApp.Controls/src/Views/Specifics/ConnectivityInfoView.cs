/*
 * Shows a single icon-and-label row as a header info view with a divider, taken from a
 * connectivity view model. A touch hands the view model's TappedCommand, when it is set, to
 * TryExecute.
 */
using System.Windows.Input;

using OneApp.Controls.Effects;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Specifics;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.Views.Specifics;

public class ConnectivityInfoView : ProductControlHeaderInfoViewBase
{
    private readonly ConnectivityInfoControlViewModel _viewModel;

    public ConnectivityInfoView(ConnectivityInfoControlViewModel viewModel) : base(showDivider: true)
    {
        BindingContext = _viewModel = viewModel;
        ControlBaseBinder.SetupControlBaseBindings(this);

        Content = new IconAndLabelView(viewModel.IconAndLabelViewModel);
    }

    protected override void OnTouched(TouchBOEventArgs args)
    {
        // When TappedCommand is null, the touch is ignored.
        if (_viewModel.TappedCommand is ICommand tappedCommand)
        {
            tappedCommand.TryExecute();
        }
    }
}
