/*
 * Shows an update notification dot beside the version text, using a B12 or an H5 label as chosen
 * by UseBigLabel at construction. The dot's visibility binds to HasUpdate and the chosen label's
 * text binds to VersionAsText. Both bindings resolve against the view model, which is set as the
 * binding context first.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Notification;
using OneApp.Controls.ViewModels.Labels;

namespace OneApp.Controls.Views.Labels;

public class VersionLabelView : ContentView
{
    private readonly NotificationDot _hasUpdateNotificationDot = new NotificationDot();
    private readonly H5Label _versionLabel = new H5Label();
    private readonly B12Label _versionLabelBig = new B12Label();

    public VersionLabelView(VersionLabelViewModel viewModel)
    {
        BindingContext = viewModel;

        ControlBaseBinder.SetupControlBaseBindings(this);

        var stackLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal
        };

        Content = stackLayout;

        stackLayout.Children.Add(_hasUpdateNotificationDot);
        // UseBigLabel is read only here, so changing it later does not swap the label.
        if (viewModel.UseBigLabel)
        {
            stackLayout.Children.Add(_versionLabelBig);
        }
        else
        {
            stackLayout.Children.Add(_versionLabel);
        }

        _hasUpdateNotificationDot.SetBinding(IsVisibleProperty, nameof(VersionLabelViewModel.HasUpdate));
        if (viewModel.UseBigLabel)
        {
            _versionLabelBig.SetBinding(Label.TextProperty, nameof(VersionLabelViewModel.VersionAsText));
        }
        else
        {
            _versionLabel.SetBinding(Label.TextProperty, nameof(VersionLabelViewModel.VersionAsText));
        }
    }
}
