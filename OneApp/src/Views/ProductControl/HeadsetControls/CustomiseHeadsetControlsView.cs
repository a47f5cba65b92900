/*
 * Builds the headset controls customisation screen: a left/right side selector and product image
 * in a header, then a selector among touch disc, wheel and button controls, each with its own
 * panel. Every group of cells is created from a view model collection in the constructor before
 * InitUI places them, so InitUI and the Generate methods only arrange views that already exist.
 * All three panels are added at once, and each one is visible only while the view model's
 * CurrentCustomisationElement text equals that panel's id. While a software update is required,
 * the header and content stacks are disabled and bound to an inverted opacity converter, but the
 * update dialog is not.
 */
using CommunityToolkit.Maui.Converters;

using OneApp.Controls.Converters;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Dialogs;
using OneApp.Controls.Views.Tabbars;
using OneApp.Controls.Views.Text;
using OneApp.Core.Dependencies;
using OneApp.Core.Models.FontImage;
using OneApp.Layouts.Archetypes;
using OneApp.ViewModels.ProductControl.HeadsetControls;
using OneApp.Views.Cells;

namespace OneApp.Views.ProductControl.HeadsetControls;

public class CustomiseHeadsetControlsView : ContentArchetype
{
    private readonly CustomiseHeadsetControlsViewModel _viewModel;
    /// <summary>
    /// The cell groups are fields so the constructor can build them from the view model before
    /// InitUI and the Generate methods add them to layouts.
    /// </summary>
    private GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel> _musicTouchControls;
    private GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel> _callTouchControls;
    private GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel> _incomingCallTouchControls;
    private GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.SwitchWithDescriptionActionCellViewModel> _disableTouchControls;
    private GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.ActionCellBaseViewModel> _wheelControls;
    private GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel> _buttonMediaControls;
    private GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel> _buttonCallControls;
    private GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.InfoActionCellViewModel> _buttonNonCustomisableControls;
    private CustomImage _productImage;
    /// <summary>
    /// Root layout holds the header stack, the update dialog, and the content stack, in that order.
    /// </summary>
    private readonly StackLayout _root = new StackLayout();
    private readonly StackLayout _headerStack = new StackLayout();
    private readonly StackLayout _contentStack = new StackLayout();

    public CustomiseHeadsetControlsView(CustomiseHeadsetControlsViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        _musicTouchControls = new GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel>(_viewModel.MusicTouchControls);
        _callTouchControls = new GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel>(_viewModel.CallTouchControls);
        _disableTouchControls = new GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.SwitchWithDescriptionActionCellViewModel>(_viewModel.DisableTouchControls);
        _wheelControls = new GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.ActionCellBaseViewModel>(_viewModel.WheelControls);
        // The 28 unit bottom margin separates the incoming call group from the in-call group that
        // follows it.
        _incomingCallTouchControls = new GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel>(_viewModel.IncomingCallTouchControls)
        {
            Margin = new Thickness(0, 0, 0, 28)
        };
        _buttonMediaControls = new GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel>(_viewModel.ButtonMediaControls);
        // This group is added last in the button panel; the 48 unit bottom margin leaves room at
        // the end of that panel.
        _buttonNonCustomisableControls = new GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.InfoActionCellViewModel>(_viewModel.ButtonNonCustomisableControls)
        {
            Margin = new Thickness(0, 0, 0, 48)
        };
        _buttonCallControls = new GroupedActionCellsView<Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel>(_viewModel.ButtonCallControls);

        // Must run last in the constructor, since it adds the cell groups created above.
        InitUI();
    }

    /// <summary>
    /// Sets the image's requested height to the page width whenever its current height differs,
    /// which keeps the product image square. _productImage is assigned in InitUI from the
    /// constructor, so it exists before any layout pass.
    /// </summary>
    protected override void OnSizeAllocated(double width, double height)
    {
        if (width != _productImage.Height)
        {
            _productImage.HeightRequest = width;
        }
    }

    private void InitUI()
    {
        _root.Children.Add(_headerStack);
        // Runs between adding the header and the content so the update dialog lands between them
        // in _root.
        SetupRequiresSWUpdate();
        _root.Children.Add(_contentStack);
        Container = _root;

        var variantTab = new SegmentedControl
        {
            Margin = new Thickness(16, 0)
        };
        // Segments are keyed by the view model's side ids; the left side is preselected, and each
        // tap passes the tapped id to ChangeSideCommand.
        variantTab.AddSegment(_viewModel.LeftSideId);
        variantTab.AddSegment(_viewModel.RightSideId);
        variantTab.SelectedSegment = _viewModel.LeftSideId;
        variantTab.OnTapCommand = _viewModel.ChangeSideCommand;
        _headerStack.Children.Add(variantTab);

        _productImage = new CustomImage
        {
            ProductInfo = _viewModel.ProductInfo,
            Aspect = Aspect.AspectFit,
        };
        _productImage.AttachViewModel(_viewModel.ImageViewModel);
        _headerStack.Children.Add(_productImage);

        var controlSelector = new SegmentedControl
        {
            Margin = new Thickness(16, 4, 16, 24)
        };
        controlSelector.AddSegment(_viewModel.TouchDiscId);
        controlSelector.AddSegment(_viewModel.WheelId);
        controlSelector.AddSegment(_viewModel.ButtonId);
        controlSelector.OnTapCommand = _viewModel.ChangeCustomisationElementCommand;
        // The initial selection mirrors the view model, so the matching panel is the one visible
        // when the page opens.
        controlSelector.SelectedSegment = _viewModel.CurrentCustomisationElement;
        _contentStack.Children.Add(controlSelector);

        var touchDiscCustomisationUI = GenerateTouchDiscCustomisationUI();
        // Each panel uses its own converter instance holding its id. Example: if
        // CurrentCustomisationElement equals WheelId, only the wheel panel converts to true and is
        // visible, provided the three ids differ.
        touchDiscCustomisationUI.SetBinding(IsVisibleProperty, nameof(_viewModel.CurrentCustomisationElement), converter: new StringToBoolConverter(_viewModel.TouchDiscId));
        _contentStack.Children.Add(touchDiscCustomisationUI);

        var wheelCustomisationView = GenerateWheelCustomisationView();
        wheelCustomisationView.SetBinding(IsVisibleProperty, nameof(_viewModel.CurrentCustomisationElement), converter: new StringToBoolConverter(_viewModel.WheelId));
        _contentStack.Children.Add(wheelCustomisationView);

        var buttonCustomisationView = GenerateButtonCustomisationView();
        buttonCustomisationView.SetBinding(IsVisibleProperty, nameof(_viewModel.CurrentCustomisationElement), converter: new StringToBoolConverter(_viewModel.ButtonId));
        _contentStack.Children.Add(buttonCustomisationView);
    }

    private void SetupRequiresSWUpdate()
    {
        // InvertedBoolConverter flips the flag, so both stacks stop taking input while
        // RequiresSoftwareUpdate is true and are enabled again when it turns false.
        _headerStack.SetBinding(IsEnabledProperty, nameof(_viewModel.RequiresSoftwareUpdate), converter: new InvertedBoolConverter());
        _contentStack.SetBinding(IsEnabledProperty, nameof(_viewModel.RequiresSoftwareUpdate), converter: new InvertedBoolConverter());

        _headerStack.SetBinding(OpacityProperty, nameof(_viewModel.RequiresSoftwareUpdate), converter: new BoolToOpacityConverter {Inverted = true});
        _contentStack.SetBinding(OpacityProperty, nameof(_viewModel.RequiresSoftwareUpdate), converter: new BoolToOpacityConverter {Inverted = true});

        var newSoftwareVersionNotificationDialogView = new MelteFenDialogView();
        newSoftwareVersionNotificationDialogView.AttachViewModel(_viewModel.RequiresUpdateNotificationVM);
        // The dialog is a direct child of _root, not of either stack, so the disabled state and
        // opacity bound above do not apply to it.
        _root.Children.Add(newSoftwareVersionNotificationDialogView);
    }

    private View GenerateTouchDiscCustomisationUI()
    {
        // Order in this panel: music gestures with their description, incoming call gestures,
        // in-call gestures with their description, then the switches that disable touch.
        var touchDiscStack = new StackLayout();

        touchDiscStack.Children.Add(_musicTouchControls);
        touchDiscStack.Children.Add(new DescriptionView{Text = _viewModel.MusicTouchDiskDescriptionText});
        touchDiscStack.Children.Add(_incomingCallTouchControls);
        touchDiscStack.Children.Add(_callTouchControls);
        touchDiscStack.Children.Add(new DescriptionView {Text = _viewModel.CallsTouchDiskDescriptionText});
        touchDiscStack.Children.Add(_disableTouchControls);

        return touchDiscStack;
    }

    private View GenerateWheelCustomisationView()
    {
        var wheelStack = new StackLayout();

        wheelStack.Children.Add(_wheelControls);

        return wheelStack;
    }

    private View GenerateButtonCustomisationView()
    {
        var buttonStack = new StackLayout();

        buttonStack.Children.Add(_buttonMediaControls);
        buttonStack.Children.Add(_buttonCallControls);
        buttonStack.Children.Add(_buttonNonCustomisableControls);

        return buttonStack;
    }

    /// <summary>
    /// Turns a bound value into true only when its text equals the id given at construction; used
    /// to show one panel per customisation element.
    /// </summary>
    private class StringToBoolConverter : IValueConverter
    {
        private string _value;

        public StringToBoolConverter(string value)
        {
            _value = value;
        }
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Calls ToString on the bound value, so it expects a non-null value; the comparison is
            // ordinal and case sensitive.
            return value.ToString().Equals(_value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only source-to-target use is supported; writing back from the view throws.
            throw new NotSupportedException();
        }
    }
}
