/*
 * Builds a page for editing a listening mode from two views stacked in one grid cell. The first is
 * a square IxsaVexControl bound to the page model's Z, ToneTouch and HasAmbience, with a
 * coordinates label. The second is a scrollable list of controls built from the model's grouped
 * sound features. A segmented tab bar above them swaps which view shows, and its row collapses
 * when the model has no advanced page. The constructor builds the layout, and OnInitialized fills
 * the feature list, wiring each control both ways: user edits write to the feature, and the
 * feature's UpdateUICommand pushes model changes back into the control.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Application.Helpers;
using OneApp.Application.Models.Products.ListeningModes;
using OneApp.Controls.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Sliders;
using OneApp.Controls.Views.Tabbars;
using OneApp.Controls.Views.Text;
using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductControl.ListeningModes;
using OneApp.Styles;
using OneApp.Views.Ixsavex;
using OneApp.Views.Custom;

namespace OneApp.Pages.ProductControl.ListeningModes;

/// <summary>
/// Page for editing a listening mode.
/// </summary>
public class EditListeningModePage : FixedArchetype
{
    private const int SliderHeight = 56;
    private readonly EditListeningModePageModel _viewModel;
    private IxsaVexControl _ixsaVexControl;
    private B11Label _ixsaVexCoordinatesLabel;
    /// <summary>
    /// Both segment views sit in the same grid row, and OnSegmentChanged decides which is visible
    /// by toggling IsVisible on each.
    /// </summary>
    private View _firstSegment;
    private View _secondSegment;
    /// <summary>
    /// Created empty by CreateSecondSegment during construction and filled by
    /// InitializeSoundFeatureContainer, so it exists before OnInitialized runs.
    /// </summary>
    private VerticalStackLayout _soundFeatureContainer;
    private ISheetManager _sheetManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="EditListeningModePage"/> class.
    /// </summary>
    /// <param name="viewModel">The associated view model.</param>
    /// <param name="sheetManager">The sheet manager.</param>
    public EditListeningModePage(EditListeningModePageModel viewModel, ISheetManager sheetManager) : base(viewModel)
    {
        // The fields are set before PrepareUI because building the layout reads _viewModel.Pages
        // and HasAdvancedPage; _sheetManager is used only later, when a select cell is tapped.
        _sheetManager = sheetManager;
        _viewModel = viewModel;
        PrepareUI();
    }

    /// <inheritdoc />
    protected override void OnInitialized() 
        => InitializeSoundFeatureContainer();

    /// <summary>
    /// Bindings below that give a property name but no source resolve against the page's inherited
    /// binding context, not against _viewModel directly.
    /// </summary>
    private void PrepareUI()
    {
        var segments = new SegmentedControl
        {
            OnTapCommand = new Command<string>(OnSegmentChanged),
        };
        // The tab bar is hidden when the model reports no advanced page, leaving only the first
        // segment reachable.
        segments.SetBinding(IsVisibleProperty, nameof(_viewModel.HasAdvancedPage));
        
        foreach (var page in _viewModel.Pages)
        {
            segments.AddSegment(page);
        }

        // Pages must hold at least one entry, since First() throws on an empty sequence; the first
        // page matches the first segment, which is the one left visible.
        segments.SelectedSegment = _viewModel.Pages.First();

        _firstSegment = CreateFirstSegment();

        _secondSegment = CreateSecondSegment();
        _secondSegment.IsVisible = false;

        var tabBar = new RowDefinition(48); 
        // The converter maps true to a 48-unit row and false to a zero-height row, so without an
        // advanced page the content row below takes the full height.
        tabBar.SetBinding(RowDefinition.HeightProperty, nameof(_viewModel.HasAdvancedPage), BindingMode.Default, new ObjectToObjectConverter {TrueObject = new GridLength(48), FalseObject = new GridLength(0)});
        var grid = new Grid { 
            RowDefinitions = new RowDefinitionCollection
            {
                tabBar,
                new RowDefinition
                {
                    Height = GridLength.Star,
                }
            }
        };
        
        // AddWithSpan takes the view, then row, then column; both segments go into row 1 and
        // overlap, with visibility choosing which shows.
        grid.AddWithSpan(segments, 0, 0);
        grid.AddWithSpan(_firstSegment, 1, 0);
        grid.AddWithSpan(_secondSegment, 1, 0);
        Container = grid;
    }

    /// <summary>
    /// Writes the Z value reported by the control into the model; ZValue is also bound from the
    /// model, so the control and model stay in step.
    /// </summary>
    private void OnZChanged(float value) 
        => _viewModel.Z = value;

    private View CreateFirstSegment()
    {
        var width = 100.0;
        // MainDisplayInfo reports pixels, so each width below is divided by density to get
        // device-independent units; the initial 100.0 is replaced in every branch.
        var height = DeviceDisplay.Current.MainDisplayInfo.Height;
        var screenWidth = DeviceDisplay.Current.MainDisplayInfo.Width;
        var density = DeviceDisplay.Current.MainDisplayInfo.Density;

        if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
        {
            // On a landscape tablet, the shorter side (height) drives the size: a 2560x1600
            // display at density 2 gives 1600 / 2 * 0.7 = 560 units.
            if (screenWidth > height)
            {
                width = height / density * 0.7;
            }
            else
            {
                // On a portrait tablet of 1600x2560 at density 2, this gives 1600 / 2 * 0.8 = 640
                // units.
                width = screenWidth / density * 0.8;
            }
        }
        else
        {
            // Phones use the full screen width: 1080 pixels at density 2.625 gives about 411
            // units.
            width = screenWidth / density;
        }

        // Width and height are requested equal, so the control is drawn square.
        _ixsaVexControl = new IxsaVexControl
        {
            WidthRequest = width,
            HeightRequest = width,
            ZChangedCommand = new Command<float>(OnZChanged)
        };
        // Pinching is enabled only while the model reports ambience, and the dot position is bound
        // two-way so drags on the control update ToneTouch.
        _ixsaVexControl.SetBinding(IxsaVexControl.PinchEnabledProperty, nameof(_viewModel.HasAmbience));
        _ixsaVexControl.SetBinding(IxsaVexControl.ZValueProperty, nameof(_viewModel.Z));
        _ixsaVexControl.SetBinding(IxsaVexControl.DotPositionProperty, nameof(_viewModel.ToneTouch), BindingMode.TwoWay);

        _ixsaVexCoordinatesLabel = new B11Label
        {
            TextColor = RalvinexColors.RalvinexBlack,
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing24, SharedDimens.Spacing16, 0),
        };
        _ixsaVexCoordinatesLabel.SetBinding(Label.TextProperty, nameof(_viewModel.IxsaVexCoordinates), BindingMode.OneWay);

        // Visibility is read once here and not bound, so later changes to
        // ShowIxsaVexCoordinates do not show or hide the readout.
        _ixsaVexCoordinatesLabel.IsVisible = _viewModel.ShowIxsaVexCoordinates;

        // Neither child is given a row, so both go into the first row, with the label aligned to
        // the top of that cell over the control.
        return new Grid
        {
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition
                {
                    Height = GridLength.Star
                },
                new RowDefinition
                {
                    Height = GridLength.Auto
                }
            },
            Children =
            {
                 _ixsaVexControl,
                 _ixsaVexCoordinatesLabel,
            }
        };
    }

    private View CreateSecondSegment()
    {
        _soundFeatureContainer = new VerticalStackLayout
        {
            Spacing = 0,
        };

        // Scrolling is enabled so long feature lists stay reachable inside the fixed content row.
        return new GestureAwareScrollView
        {
            Content = _soundFeatureContainer,
            IsScrollEnabled = true,
        };
    }

    /// <summary>
    /// Rebuilds the feature list from scratch: nothing happens without an advanced page, and
    /// otherwise the container is cleared first so repeated calls do not add duplicate views.
    /// </summary>
    private void InitializeSoundFeatureContainer()
    {
        if (!_viewModel.HasAdvancedPage) return;
        
        var groupedFeatures = _viewModel.GroupedSoundFeatures;
        _soundFeatureContainer.Children.Clear();

        // A null group list leaves the container empty after the clear above.
        if (groupedFeatures == null) return;
        // firstGroup stays true until a group with features is processed, because empty groups are
        // skipped before it is reset; only that group is passed false for withMargin.
        var firstGroup = true;

        foreach (var group in groupedFeatures)
        {
            // Empty groups get no header at all.
            if (!group.SoundFeatures.Any()) continue;

            var titleView = CreateTitleView(group, !firstGroup);
            _soundFeatureContainer.Children.Add(titleView);

            foreach (var feature in group.SoundFeatures)
            {
                // Features whose type and view type do not match any case yield null, and for
                // those neither a control nor a description is added, while the group header
                // stays.
                var featureView = CreateSoundFeatureView(feature);
                if (featureView != null)
                {
                    featureView.Margin = new Thickness(8, 4);
                    _soundFeatureContainer.Children.Add(featureView);
                    
                    // Each description follows its control directly, so toggling it shows text
                    // right under the matching setting.
                    var description = CreateDescription(feature);
                    _soundFeatureContainer.Children.Add(description);
                }
            }

            firstGroup = false;
        }
    }

    private View CreateDescription(ISoundFeature feature)
    {
        var description = new DescriptionView
        {
            Text = ListeningModeSoundFeatureMapping.GetSoundFeatureDescription(feature.Name, _viewModel.Product.ProductType),
        };
        // The source is set to the feature explicitly because the page's binding context is the
        // page model, not the feature.
        description.SetBinding(IsVisibleProperty, new Binding(nameof(feature.DescriptionVisible), BindingMode.OneWay, source: feature));
        return description;
    }

    /// <summary>
    /// Tapping the header's info icon calls ToggleDescription on the group.
    /// </summary>
    private View CreateTitleView(GroupedSoundFeatures group, bool withMargin) => new SectionHeaderView
    {
        SubTitle = group.GroupName,
        FontImage = FontImageEnum.RalvinexInfo,
        TapFontImageCommand = new Command(() => group.ToggleDescription())
    };

    /// <summary>
    /// Picks a control first by the feature's ViewType and then by the runtime generic type of its
    /// value, returning null when neither matches or a needed range is empty.
    /// </summary>
    private View CreateSoundFeatureView(ISoundFeature feature)
    {
        switch (feature.ViewType)
        {
            case Application.Models.Products.ListeningModes.ListeningModeSoundFeatureViewType.Slider:
                // The double range and value are truncated toward zero for the slider: a range of
                // 0.0 to 10.5 with value 3.7 gives min 0, max 10 and value 3.
                if (feature is Application.ViewModels.Products.ProductControl.ListeningModes.SoundFeatureViewModel<double> sliderFeature && sliderFeature.Range.Any())
                {
                    var slider = new SettingSlider
                    {
                        Title = ListeningModeSoundFeatureMapping.GetFeatureTranslation(feature.Name),
                        MinValue = (int)sliderFeature.Range.Min(),
                        MaxValue = (int)sliderFeature.Range.Max(),
                        Value = (int)sliderFeature.Value,
                    };
                    // The two-way binding converts between the slider's int and the feature's
                    // double; once applied it replaces the Value set in the initializer.
                    slider.SetBinding(BaseSlider.ValueProperty, new Binding(nameof(sliderFeature.Value), BindingMode.TwoWay, new DoubleToIntConverter(), source: sliderFeature));
                    return slider;
                }
                break;

            case Application.Models.Products.ListeningModes.ListeningModeSoundFeatureViewType.NumberSelection:
                // An int-valued feature is tried before a double-valued one; the double branch
                // truncates min, max and value to int in the same way as the Slider case.
                if (feature is Application.ViewModels.Products.ProductControl.ListeningModes.SoundFeatureViewModel<int> intStepSliderFeature && intStepSliderFeature.Range.Any())
                {
                    var slider = new FloatingSlider
                    {
                        Title = ListeningModeSoundFeatureMapping.GetFeatureTranslation(feature.Name),
                        MinValue = intStepSliderFeature.Range.Min(),
                        MaxValue = intStepSliderFeature.Range.Max(),
                        Value = intStepSliderFeature.Value,
                    };
                    slider.SetBinding(BaseSlider.ValueProperty, new Binding(nameof(intStepSliderFeature.Value), BindingMode.TwoWay, source: intStepSliderFeature));
                    return slider;
                }
                else if (feature is Application.ViewModels.Products.ProductControl.ListeningModes.SoundFeatureViewModel<double> doubleStepSliderFeature && doubleStepSliderFeature.Range.Any())
                {
                    var slider = new FloatingSlider
                    {
                        Title = ListeningModeSoundFeatureMapping.GetFeatureTranslation(feature.Name),
                        MinValue = (int)doubleStepSliderFeature.Range.Min(),
                        MaxValue = (int)doubleStepSliderFeature.Range.Max(),
                        Value = (int)doubleStepSliderFeature.Value,
                    };
                    slider.SetBinding(BaseSlider.ValueProperty, new Binding(nameof(doubleStepSliderFeature.Value), BindingMode.TwoWay, source: doubleStepSliderFeature));
                    return slider;
                }
                break;

            case Application.Models.Products.ListeningModes.ListeningModeSoundFeatureViewType.OnOffSwitch:
                if (feature is Application.ViewModels.Products.ProductControl.ListeningModes.SoundFeatureViewModel<string> switchFeature)
                {
                    // Only the exact string "On" counts as switched on; any other value shows the
                    // switch as off.
                    var switchVM = new SwitchWithDescriptionActionCellViewModel(ListeningModeSoundFeatureMapping.GetFeatureTranslation(feature.Name), switchFeature.Value == "On", "");
                    // Lets the feature push a changed value into the switch after the cell has
                    // been built.
                    switchFeature.UpdateUICommand = new Command(() => switchVM.Value = switchFeature.Value == "On");
                    
                    var switchActionCell = new SwitchWithDescriptionActionCell(switchVM);
                    // Writes "On" or "Off" back to the feature; a null argument is written as
                    // "Off".
                    switchVM.ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(newValue => switchFeature.Value = newValue?.Value == true ? "On" : "Off");
                    
                    return switchActionCell;
                }
                break;

            case Application.Models.Products.ListeningModes.ListeningModeSoundFeatureViewType.Select:
                if (feature is Application.ViewModels.Products.ProductControl.ListeningModes.SoundFeatureViewModel<string> selectFeature)
                {
                    var selectTitle = ListeningModeSoundFeatureMapping.GetFeatureTranslation(selectFeature.Name);
                    var cell = new CommandActionCell();
                    var cellVM = new CommandActionCellViewModel(selectTitle, rightImage: ImageType.AssetsImage, value: selectFeature.Value);
                    // Lets the feature refresh the value shown on the cell when it changes outside
                    // this page.
                    selectFeature.UpdateUICommand = new Command(() => cellVM.InfoValue = selectFeature.Value);
                    
                    var navCommand = new Command(async () =>
                    {
                        // Each option string serves as both key and title, and the one equal to
                        // the current value starts selected.
                        var options = selectFeature.Range.Select(option => new RadioActionCellViewModel(option, option, option == selectFeature.Value)).ToList();
                        var viewModels = new RadioGroupViewModel(selectTitle, selectFeature.Name, options);
                        
                        var selectedOption = await _sheetManager.DisplayRadioSelectListAsync(ListeningModeSoundFeatureMapping.GetFeatureTranslation(feature.Name), viewModels);
                        // The chosen option's Title is shown on the cell and stored as the
                        // feature's new value.
                        cellVM.InfoValue = selectedOption.Title;
                        selectFeature.Value = selectedOption.Title;
                    });
                    
                    cellVM.Command = navCommand;
                    cell.BindingContext = cellVM;
                    return cell;
                }
                else if (feature is Application.ViewModels.Products.ProductControl.ListeningModes.SoundFeatureViewModel<IValueText> valueFeature)
                {
                    var title = ListeningModeSoundFeatureMapping.GetFeatureTranslation(valueFeature.Name);
                    var cell = new CommandActionCell();
                    // The cell shows the Text of the current value object rather than the object
                    // itself.
                    var cellVM = new CommandActionCellViewModel(title, rightImage: ImageType.AssetsImage, value: valueFeature.Value.Text);
                    valueFeature.UpdateUICommand = new Command(() => cellVM.InfoValue = valueFeature.Value.Text);
                    
                    var navCommand = new Command(async () =>
                    {
                        // Options are matched to the current value by Text, and each option object
                        // is passed along so the selection returns the original IValueText.
                        var options = valueFeature.Range.Select(option => new RadioActionCellViewModel(option.Text, option.Text, option.Text == valueFeature.Value.Text, option)).ToList();
                        var viewModels = new RadioGroupViewModel(title, valueFeature.Name, options);
                        var selectedOption = await _sheetManager.DisplayRadioSelectListAsync(ListeningModeSoundFeatureMapping.GetFeatureTranslation(feature.Name), viewModels);
                        
                        // The cell and feature change only when the returned item data is an
                        // IValueText; otherwise both keep their previous value.
                        if (selectedOption.ItemData is IValueText selectedValueText)
                        {
                            cellVM.InfoValue = selectedValueText.Text;
                            valueFeature.Value = selectedValueText;
                        }
                    });
                    
                    cellVM.Command = navCommand;
                    cell.BindingContext = cellVM;
                    return cell;
                }
                break;
        }

        return null;
    }
    
    /// <summary>
    /// Shows the segment whose index in Pages matches the tapped key: index 0 shows the feature
    /// control view, index 1 the feature list. An unknown key gives -1 and hides both.
    /// </summary>
    private void OnSegmentChanged(string segmentKey)
    {
        var index = _viewModel.Pages.IndexOf(segmentKey);
        _firstSegment.IsVisible = index == 0;
        _secondSegment.IsVisible = index == 1;
    }
}
