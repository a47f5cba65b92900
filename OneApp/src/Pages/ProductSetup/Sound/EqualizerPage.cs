/*
 * Builds the equalizer screen: an outer five-row grid holds an inner grid with the slider control
 * and the frequency labels, plus a debug line. The control's SliderValues is bound two-way to
 * EqualizerValue, so moving a slider writes back to the page model and changes in the model move
 * the sliders. The constructor fills both grids first and assigns the outer grid as Container
 * last.
 */
using CommunityToolkit.Maui.ImageSources;
using OneApp.Controls.Styles;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductSetup.Sound;
using Microsoft.Maui.Controls;
using OneApp.Converters;
using OneApp.Fonts;
using OneApp.SDK.Helpers;
using OneApp.SDK.Helpers.Ixsavex;
using OneApp.Views;
using OneApp.Views.Ixsavex;

namespace OneApp.Pages.ProductSetup.Sound
{
    class EqualizerPage : FixedArchetype
    {
        private readonly EqualizerPageModel _viewModel;
        private readonly Grid _container = new Grid();
        private readonly Grid _equalizerGrid = new Grid();

        public EqualizerPage(EqualizerPageModel model) : base(model)
        {
            _viewModel = model;

            SetupContainer();
            SetupEqContainer();
            CreateLabels();
            CreateDebugLabel();

            Container = _container;
        }

        private void SetupContainer()
        {
            // Outer rows are a 50-unit top gap, a star row 1 for the inner equalizer grid, a
            // 30-unit row 2 for the debug label, then 50 and 8. Rows 3 and 4 get no children here
            // and only act as fixed space at the bottom.
            _container.RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition(50),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(30),
                    new RowDefinition(50),
                    new RowDefinition(8)
                };
        }

        private void SetupEqContainer()
        {
            // The inner rows centre the content: the two star rows split the leftover height
            // evenly around 30 + 322 + 30 = 382 fixed units. The control sits in row 2 and the
            // frequency labels in row 3.
            _equalizerGrid.RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(30) },
                    new RowDefinition { Height = new GridLength(322) },
                    new RowDefinition { Height = new GridLength(30) },
                    new RowDefinition { Height = GridLength.Star }
                };

            Grid.SetRow(_equalizerGrid, 1);

            var control = new EqualizerControl();
            // With TwoWay, slider drags update EqualizerValue and model changes reposition the
            // sliders. The path is just the property name, resolved against the binding context
            // the control inherits.
            control.SetBinding(EqualizerControl.SliderValuesProperty, new Binding(nameof(_viewModel.EqualizerValue), mode: BindingMode.TwoWay));
            Grid.SetRow(control, 2);

            _equalizerGrid.Children.Add(control);
            _container.Children.Add(_equalizerGrid);
        }

        private void CreateLabels()
        {
            // There are seven columns: half-width edges 0 and 6 and five equal columns 1 to 5, one
            // per label. At a width of 600 the star total is 6, so each edge gets 50 and each
            // label column gets 100.
            var bottomLabelGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                    {
                        new ColumnDefinition(new GridLength(0.5, GridUnitType.Star)),
                        new ColumnDefinition(GridLength.Star),
                        new ColumnDefinition(GridLength.Star),
                        new ColumnDefinition(GridLength.Star),
                        new ColumnDefinition(GridLength.Star),
                        new ColumnDefinition(GridLength.Star),
                        new ColumnDefinition(new GridLength(0.5, GridUnitType.Star))
                    }
            };

            // AddWithSpan takes row, column, row span and column span, so each label sits in row 0
            // of its own column, from 1 to 5.
            bottomLabelGrid.AddWithSpan(new Label { Text = "30 Hz", HorizontalTextAlignment = TextAlignment.Center }, 0, 1, 1, 1);
            bottomLabelGrid.AddWithSpan(new Label { Text = "125 Hz", HorizontalTextAlignment = TextAlignment.Center }, 0, 2, 1, 1);
            bottomLabelGrid.AddWithSpan(new Label { Text = "500 Hz", HorizontalTextAlignment = TextAlignment.Center }, 0, 3, 1, 1);
            bottomLabelGrid.AddWithSpan(new Label { Text = "2k Hz", HorizontalTextAlignment = TextAlignment.Center }, 0, 4, 1, 1);
            bottomLabelGrid.AddWithSpan(new Label { Text = "8k Hz", HorizontalTextAlignment = TextAlignment.Center }, 0, 5, 1, 1);

            // Row 3 of the inner grid is the 30-unit row just below the 322-unit control row.
            Grid.SetRow(bottomLabelGrid, 3);

            _equalizerGrid.Children.Add(bottomLabelGrid);
        }

        private void CreateDebugLabel()
        {
            var label = new Label
            {
                Margin = new Thickness(16, 0)
            };

            label.SetBinding(Label.TextProperty, new Binding(nameof(_viewModel.DebugString)));

            // The label shows only while ShowDebug is true. Row 2 of the outer grid keeps its
            // fixed 30 units even while the label is hidden.
            label.SetBinding(VisualElement.IsVisibleProperty, nameof(_viewModel.ShowDebug));
            // This places the label at row 2, column 0, spanning one cell: the 30-unit row under
            // the equalizer area.
            _container.AddWithSpan(label, 2, 0, 1, 1);
        }
    }
}
