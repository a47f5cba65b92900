/*
 * Builds the edit page for one source as a single vertical stack. The constructor calls each Setup
 * method in turn, and each method appends its views to _stack, so the call order is the on-screen
 * order. Controls bind by property name to the page model, while form fields, switches, the slider
 * and the select input take one of its child view models as their own binding context. The HDMI,
 * gain and directivity groups each sit in a container whose visibility is bound to a page-model
 * flag.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Lists;
using OneApp.Controls.Views.Sliders;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Sources;

namespace OneApp.Pages.Products.Settings.Sources;

public class ProductMozartSourceEditPage : ContentArchetype
{
    private ProductMozartSourceEditPageModel _viewModel;
    private StackLayout _stack = new StackLayout();

    public ProductMozartSourceEditPage(ProductMozartSourceEditPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        _stack.Spacing = 0;

        // Reordering these calls reorders the sections on screen, because every call appends to
        // _stack.
        SetupBody();
        SetupSourceNameEntry();
        SetupSoundModeList();
        SetupListeningPositionList();
        SetupHdmiSettings();
        SetupSourceGain();
        SetupDirectivity();
        SetupResetButton();
        Container = _stack;
    }

    private void SetupBody()
    {
        var bodyText = new BodyTextView();
        bodyText.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.BodyText));
        _stack.Children.Add(bodyText);
    }

    private void SetupSourceNameEntry()
    {
        var name = new FormFieldView();
        // The field's own bindings resolve against SourceCellVM instead of the page model.
        name.BindingContext = _viewModel.SourceCellVM;
        _stack.Children.Add(name);
    }

    private void SetupSoundModeList()
    {
        var soundModeHeader = new InputTitleView();
        soundModeHeader.Margin = new Thickness(16, 4);
        soundModeHeader.SetBinding(Label.TextProperty, nameof(_viewModel.PresetHeaderText));
        _stack.Children.Add(soundModeHeader);

        var soundModeList = new BindableGridLayout();
        soundModeList.Margin = new Thickness(8);
        // The grid's children are generated from the SoundModes collection.
        soundModeList.SetBinding(BindableGridLayout.ItemsProperty, nameof(_viewModel.SoundModes));
        _stack.Children.Add(soundModeList);
    }

    private void SetupListeningPositionList()
    {
        var header = new InputTitleView();
        header.Margin = new Thickness(16, 16, 16, 4);
        header.SetBinding(Label.TextProperty, nameof(_viewModel.ListeningPositionHeaderText));
        // The header hides when ListeningPositionItems is null or empty, but the list below it is
        // still added.
        header.SetBinding(IsVisibleProperty, nameof(_viewModel.ListeningPositionItems),
            converter: new CommunityToolkit.Maui.Converters.IsListNotNullOrEmptyConverter());
        _stack.Children.Add(header);

        var list = new AppSizeAwareCollectionView();
        list.Margin = new Thickness(0, 8);
        list.SetBinding(AppSizeAwareCollectionView.ItemsProperty, nameof(_viewModel.ListeningPositionItems));
        _stack.Children.Add(list);
    }

    private void SetupHdmiSettings()
    {
        var container = new StackLayout();
        container.Margin = new Thickness(0, 16);
        container.Spacing = 0;
        // One binding hides the header and both switches together when IsHdmiInput is false.
        container.SetBinding(IsVisibleProperty, nameof(_viewModel.IsHdmiInput));
        _stack.Children.Add(container);

        var header = new InputTitleView();
        header.Margin = new Thickness(16, 4);
        header.SetBinding(Label.TextProperty, nameof(_viewModel.HdmiSettingsHeader));
        container.Children.Add(header);

        var deepColourSwitch = new SwitchActionCell();
        // Each switch cell gets its own child view model, so two identical cell types show
        // different settings.
        deepColourSwitch.BindingContext = _viewModel.DeepColourSwitchVM;
        container.Children.Add(deepColourSwitch);

        var cecSwitch = new SwitchActionCell();
        cecSwitch.BindingContext = _viewModel.CECSwitchVM;
        container.Children.Add(cecSwitch);
    }

    private void SetupSourceGain()
    {
        var container = new StackLayout();
        container.Margin = new Thickness(0, 16);
        container.Spacing = 0;
        // The header and slider are hidden as a group according to SourceGainIsVisible.
        container.SetBinding(IsVisibleProperty, nameof(_viewModel.SourceGainIsVisible));

        var header = new InputTitleView();
        header.Margin = new Thickness(16, 4);
        header.SetBinding(Label.TextProperty, nameof(_viewModel.VolumeSettingsHeader));
        container.Children.Add(header);

        var slider = new SettingSlider();
        slider.BindingContext = _viewModel.SourceGainVM;
        container.Children.Add(slider);

        // The container is appended only after it is filled, but it keeps the same position in the
        // stack as the HDMI group, which is appended before it is filled.
        _stack.Children.Add(container);
    }

    private void SetupDirectivity()
    {
        var container = new StackLayout();
        container.Margin = new Thickness(0, 16);
        container.Spacing = 0;
        container.SetBinding(IsVisibleProperty, nameof(_viewModel.DirectivityIsVisible));

        var header = new InputTitleView();
        header.Margin = new Thickness(16, 4);
        header.SetBinding(Label.TextProperty, nameof(_viewModel.DirectivitySettingsHeader));
        container.Children.Add(header);

        // The select input reads its options and value from DirectivityVM.
        var select = new SelectInput();
        select.BindingContext = _viewModel.DirectivityVM;
        container.Children.Add(select);

        _stack.Children.Add(container);
    }

    private void SetupResetButton()
    {
        var resetButton = new SmallSecondaryButton();
        // The button's text and command both come from the page model.
        resetButton.VerticalOptions = LayoutOptions.CenterAndExpand;
        resetButton.SetBinding(Button.TextProperty, nameof(_viewModel.ResetButtonText));
        resetButton.SetBinding(Button.CommandProperty, nameof(_viewModel.ResetButtonCommand));
        _stack.Children.Add(resetButton);
    }
}
