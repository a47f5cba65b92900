/*
 * Builds a settings page with a two-segment selector in a header and two grouped lists of action
 * cells below it, all fed by the view model. Tapping a segment runs the view model's command. The
 * page only reacts to the view model's property-change events. When the left or right control
 * collection is reported changed, the matching list view is unloaded and rebuilt in place. Both
 * lists are unloaded when the page view unloads.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.CustomiseGestures;
using OneApp.Views.Cells;
using OneApp.Controls.Views.Tabbars;

public class CustomiseGesturesPage : ContentArchetype
{
    GroupedActionCellsView<CommandActionCellViewModel> _leftControls;
    GroupedActionCellsView<CommandActionCellViewModel> _rightControls;
    readonly CustomiseGesturesViewModel _viewModel;
    StackLayout _root = new();
    StackLayout _headerStack = new();
    StackLayout _contentStack = new();

    public CustomiseGesturesPage(CustomiseGesturesViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        InitUI();
    }

    void InitUI()
    {
        _root.Children.Add(_headerStack);
        _root.Children.Add(_contentStack);

        Container = _root;
        var segmentControl = new SegmentedControl
        {
            Margin = new Thickness(16, 0)
        };
        segmentControl.AddSegment(_viewModel.BluetoothId);
        segmentControl.AddSegment(_viewModel.GamingId);
        // Starts on the Bluetooth segment, so the view model's initial collections are expected to
        // match that segment.
        segmentControl.SelectedSegment = _viewModel.BluetoothId;
        segmentControl.OnTapCommand = _viewModel.ChangeControlSegmentCommand;
        _headerStack.Children.Add(segmentControl);

        _leftControls = new(_viewModel.CurrentLeftControls);
        _rightControls = new(_viewModel.CurrentRightControls);
        // Left is re-inserted at index 0 and right at index 1, so the stack order stays left then
        // right whichever side is rebuilt.
        _viewModel.PropertyChanged += (sender, args) =>
        {
            if (args.PropertyName == nameof(_viewModel.CurrentLeftControls))
            {
                // The old view is unloaded before being dropped, keeping OnLoad and Unload paired
                // for each view instance.
                _leftControls.Unload();
                _contentStack.Children.Remove(_leftControls);
                _leftControls = new(_viewModel.CurrentLeftControls);
                _leftControls.OnLoad();
                _contentStack.Children.Insert(0, _leftControls);
            }
            else if (args.PropertyName == nameof(_viewModel.CurrentRightControls))
            {
                _rightControls.Unload();
                _contentStack.Children.Remove(_rightControls);
                _rightControls = new(_viewModel.CurrentRightControls);
                _rightControls.OnLoad();
                _contentStack.Children.Insert(1, _rightControls);
            }
        };

        // Loaded before being added to the stack, which matches the order used when a list is
        // rebuilt.
        _leftControls.OnLoad();
        _rightControls.OnLoad();

        _contentStack.Children.Add(_leftControls);
        _contentStack.Children.Add(_rightControls);
    }

    protected override void OnViewUnloading()
    {
        base.OnViewUnloading();

        _leftControls.Unload();
        _rightControls.Unload();
    }
}
