/*
 * Lays out a header row of three weighted columns in a 1:2:1 ratio: channel up/down, the TV and
 * music source tiles, and volume up/down. Each child is built in SetupSelf from a sub-view-model
 * of the header view model. OnUnload forwards to each child so their display-change subscriptions
 * are released.
 */
namespace OneApp.Views.ProductControl.Remote
{
    using Microsoft.Maui.Controls;
    using OneApp.Controls.Styles;
    using Microsoft.Maui;
    using OneApp.ViewModels.ProductControl.Remote;

    public class RemoteHeaderControlsView : Grid
    {
        private readonly RemoteHeaderControlViewModel _viewModel;

        private RemoteUpDownControl _remotChannelControl;
        private RemoteUpDownControl _remoteVolumeControl;
        private RemoteHeaderSourcesView _remoteHeaderSourcesView;

        public RemoteHeaderControlsView(RemoteHeaderControlViewModel viewModel)
        {
            _viewModel = viewModel;

            SetupSelf();
        }

        public void OnUnload()
        {
            // The null-conditional calls skip any child that was not created.
            _remotChannelControl?.OnUnload();
            _remoteVolumeControl?.OnUnload();
            _remoteHeaderSourcesView?.OnUnload();
        }

        private void SetupSelf()
        {
            VerticalOptions = LayoutOptions.Start;
            HorizontalOptions = LayoutOptions.Center;

            Padding = new Thickness(0);
            ColumnSpacing = SharedDimens.Spacing8;
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
            };

            _remotChannelControl = new RemoteUpDownControl(_viewModel.RemoteChannelControlViewModel);
            // The cast selects the static SetColumn overload that takes a BindableObject.
            SetColumn((BindableObject)_remotChannelControl, 0);
            Children.Add(_remotChannelControl);

            _remoteHeaderSourcesView = new RemoteHeaderSourcesView(_viewModel.RemoteSourcesControlViewModel);
            SetColumn((BindableObject)_remoteHeaderSourcesView, 1);
            Children.Add(_remoteHeaderSourcesView);

            // The volume subclass is stored in a field typed as the base class. OnUnload still
            // reaches its override, which also disposes the volume subscription.
            _remoteVolumeControl = new RemoteUpDownVolumeControl(_viewModel.RemoteVolumeControlViewModel);
            SetColumn((BindableObject)_remoteVolumeControl, 2);
            Children.Add(_remoteVolumeControl);
        }
    }
}
