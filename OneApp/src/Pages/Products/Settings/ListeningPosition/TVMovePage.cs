/*
 * Shows either a floor-stand or a wall-mount TV control that tracks the model's CurrentAngle, with
 * bound info text below it, in a centred grid. The control is created lazily when the view loads,
 * because which one to use depends on IsFloorStand. Its grid cell is row 1 of the middle column,
 * and the info text sits in row 2. On landscape sizes the two side columns take equal margins so
 * the middle column is 500 wide. On portrait sizes the margins collapse to zero.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition;
using OneApp.Views.ListeningPosition;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace OneApp.Pages.Products.Settings.ListeningPosition
{
    class TVMovePage : FixedArchetype
    {
        private TVStandControl _standControl;
        private TVMountControl _mountControl;
        private TVMovePageModel _viewModel;

        private Grid _container = new Grid();
        private H3Label _infoView = new H3Label();

        /// <summary>
        /// These side columns are kept as fields so that OnSizeAllocated can resize them after the
        /// grid is built.
        /// </summary>
        private ColumnDefinition _leftCol = new ColumnDefinition();
        private ColumnDefinition _rightCol = new ColumnDefinition();

        public TVMovePage(TVMovePageModel model):base(model)
        {
            _viewModel = model;
            SetupContainer();
            SetupInfoView();
        }

        protected override void OnViewLoading()
        {
            base.OnViewLoading();

            // The null check creates the control once. Without it, a second OnViewLoading would
            // add another control to the same cell.
            if (_standControl == null && _viewModel.IsFloorStand)
            {
                _standControl = new TVStandControl(_viewModel.Product, true, isCalibration: false);
                _standControl.SetBinding(TVStandControl.AngleProperty, nameof(_viewModel.CurrentAngle));
                SetupControl();
            }

            if (_mountControl == null && !_viewModel.IsFloorStand)
            {
                _mountControl = new TVMountControl(_viewModel.Product);

                // For a left-side mount the control is turned 180 degrees about the Y axis, which
                // shows it mirrored.
                if (_viewModel.IsLeft)
                    _mountControl.RotationY = 180;

                _mountControl.SetBinding(TVMountControl.AngleProperty, nameof(_viewModel.CurrentAngle));
                SetupControl();
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Worked case: width 900 and height 400 give margins of 200 each, so the middle column
            // is 500 wide. When height is at least width, both margins are 0 and the middle column
            // fills the width.
            if (width > height)
            {
                var margin = (width - 500) / 2;
                _leftCol.Width = margin;
                _rightCol.Width = margin;
            }
            else
            {
                _leftCol.Width = 0;
                _rightCol.Width = 0;
            }
        }

        private void SetupContainer()
        {
            _leftCol.Width = 0;
            _rightCol.Width = 0;
            _container.ColumnDefinitions = new()
            {
                _leftCol,
                new ColumnDefinition {Width = GridLength.Star },
                _rightCol
            };
            // Rows 0, 3 and 4 share the leftover height, which pushes the auto-sized rows 1
            // (control) and 2 (info text) above the vertical centre.
            _container.RowDefinitions = new()
            {
                new RowDefinition{ Height = GridLength.Star },
                new RowDefinition{ Height = GridLength.Auto },
                new RowDefinition{ Height = GridLength.Auto },
                new RowDefinition{ Height = GridLength.Star },
                new RowDefinition{ Height = GridLength.Star }
            };

            Container = _container;
        }
        private void SetupInfoView()
        {
            _infoView.SetBinding(Label.TextProperty, nameof(_viewModel.InfoText));
            _infoView.HorizontalTextAlignment = TextAlignment.Center;
            // The arguments are column 1 and row 2, which places the text under the control in the
            // middle column.
            _container.Add(_infoView, 1, 2);
        }

        /// <summary>
        /// Only one of the two controls is ever created, because the two IsFloorStand conditions
        /// exclude each other, so just one goes into row 1.
        /// </summary>
        private void SetupControl()
        {
            if(_standControl != null)
                _container.Add(_standControl, 1, 1);

            if(_mountControl != null)
                _container.Add(_mountControl, 1, 1);
        }
    }
}
