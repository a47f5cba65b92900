/*
 * Shows an interactive control for an IxsaVex value and, when the product has DSP controls, a
 * segmented control that switches between that control and a list of advanced switch and command
 * cells. The layout is not built in the constructor but when the page model raises its initialized
 * event. The two views share one grid cell and only their visibility changes when a segment is
 * tapped.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Tabbars;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductControl.ListeningModes;
using OneApp.Views.Ixsavex;

namespace OneApp.Pages.ProductControl.ListeningModes;

public class EditListeningModeAdvancedPage : FixedArchetype
{
    private readonly EditListeningModeAdvancedPageModel _viewModel;

    private View? _firstSegment;
    private View? _secondSegment;

    private string _ixsaVexSegmentKey = "IxsaVex";
    private string _advancedSegmentKey = "Advanced";

    public EditListeningModeAdvancedPage(EditListeningModeAdvancedPageModel model) : base(model)
    {
        _viewModel = model;
        // Building the UI waits for this event so that page-model values such as HasDspControls
        // are read only after initialization.
        _viewModel.OnInitialized += OnInitialized;
    }

    private void OnInitialized(object? sender, EventArgs e)
    {
        PrepareUI();
    }

    private void PrepareUI()
    {
        var ixsaVexControlView = new IxsaVexControl
        {
            ZChangedCommand = new Command<float>((value) =>
            {
                _viewModel.UnlimitedZ = value;
            })
        };
        ixsaVexControlView.SetBinding(IxsaVexControl.PinchEnabledProperty, nameof(_viewModel.PinchEnabled));
        ixsaVexControlView.SetBinding(IxsaVexControl.ZValueProperty, nameof(_viewModel.UnlimitedZ));
        // Only the dot position binds both ways; pinch enablement and Z flow from the page model
        // into the control.
        ixsaVexControlView.SetBinding(IxsaVexControl.DotPositionProperty, nameof(_viewModel.UnlimitedIxsaVex), mode: BindingMode.TwoWay);

        // Row 0 is Auto-sized and reserved for the segmented control, while row 1 takes the
        // remaining height.
        Grid.SetRow(ixsaVexControlView, 1);

        var grid = new Grid
        {
            RowDefinitions =
            [
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star),
            ],
            Children =
            {
                _firstSegment,
                ixsaVexControlView,
            }
        };

        // Without DSP controls the page shows only the IxsaVex control, with no segment switcher
        // and no title binding.
        if (_viewModel.HasDspControls)
        {
            var segmentedControl = new SegmentedControl
            {
                Margin = new Thickness(SharedDimens.Spacing16, 0),
                OnTapCommand = new Command<string>(OnSegmentChanged)
            };

            grid.Children.Add(segmentedControl);
            grid.Children.Add(_secondSegment);

            var upmixView = new SwitchWithDescriptionActionCell(_viewModel.UpmixSwitchVM);
            var virtualizeView = new SwitchWithDescriptionActionCell(_viewModel.VirtualizeSwitchVM);
            var lfeTunnigView = new SwitchWithDescriptionActionCell(_viewModel.LfeTunningSwitchVM);
            var contentProcessingView = new CommandActionCell(_viewModel.ContentProcessingVM);

            // This view starts hidden and sits in the same row as the IxsaVex control;
            // OnSegmentChanged makes exactly one of them visible.
            var secondSegment = new VerticalStackLayout
            {
                IsVisible = false,
                Margin = new Thickness(0, SharedDimens.Spacing16, 0, 0),
                Children =
                {
                    upmixView,
                    virtualizeView,
                    lfeTunnigView,
                    contentProcessingView,
                }
            };
            Grid.SetRow(secondSegment, 1);

            grid.Children.Add(secondSegment);

            // Both fields are assigned here, and OnSegmentChanged is reachable only through this
            // segmented control, so the handler always finds them set.
            _firstSegment = ixsaVexControlView;
            _secondSegment = secondSegment;

            // The keys serve both as segment labels and as values compared in OnSegmentChanged, so
            // renaming one changes both.
            segmentedControl.AddSegment(_ixsaVexSegmentKey);
            segmentedControl.AddSegment(_advancedSegmentKey);
            segmentedControl.SelectedSegment = _ixsaVexSegmentKey;

            this.SetBinding(TitleProperty, nameof(_viewModel.ListButtonTitle));
        }

        Container = grid;
    }

    /// <summary>
    /// A key matching neither constant hides both views.
    /// </summary>
    private void OnSegmentChanged(string segmentKey)
    {
        _firstSegment!.IsVisible = segmentKey == _ixsaVexSegmentKey;
        _secondSegment!.IsVisible = segmentKey == _advancedSegmentKey;
    }
}
