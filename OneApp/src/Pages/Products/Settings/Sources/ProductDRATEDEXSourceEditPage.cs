/*
 * Builds a form for editing one source, stacked top to bottom with no spacing: body text, a name
 * entry field, a titled grid of sound modes, and a titled lip-sync slider. The constructor runs
 * the setup methods in order, and each one appends to the shared _stack, so the order of the calls
 * sets the order on screen. The stack becomes Container only after every child is added.
 * Name-based bindings resolve against the inherited binding context, while the entry field and the
 * slider each get their own sub-model from _viewModel.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Lists;
using OneApp.Controls.Views.Sliders;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Sources;

namespace OneApp.Pages.Products.Settings.Sources;

/// <summary>
/// ProductDRATEDEXSourceEditPage
/// </summary>
public class ProductDRATEDEXSourceEditPage : ContentArchetype
{
    private ProductDRATEDEXSourceEditPageModel _viewModel;
    /// <summary>
    /// Shared by every Setup method; children appear in the order they are added.
    /// </summary>
    private StackLayout _stack = new StackLayout();

    /// <summary>
    /// Initializes a new instance of the ProductDRATEDEXSourceEditPage class.
    /// </summary>
    /// <param name="viewModel">view model</param>
    public ProductDRATEDEXSourceEditPage(ProductDRATEDEXSourceEditPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        // Zero spacing leaves gaps to the margins set on individual children, such as the sound
        // mode title and grid.
        _stack.Spacing = 0;
        SetupBody();
        SetupSourceNameEntry();
        SetupSoundModeList();
        SetupLipSyncSlider();
        Container = _stack;
    }

    private void SetupBody()
    {
        BodyTextView body = new BodyTextView();
        // nameof only supplies the path string, so this binding resolves against whatever
        // BindingContext the body inherits, not against _viewModel directly.
        body.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.BodyText));
        _stack.Children.Add(body);
    }

    private void SetupSourceNameEntry()
    {
        FormFieldView formView = new FormFieldView();
        // Setting BindingContext here stops inheritance, so the field's own bindings resolve
        // against SourceCellVM rather than the page model.
        formView.BindingContext = _viewModel.SourceCellVM;
        _stack.Children.Add(formView);
    }

    private void SetupSoundModeList()
    {
        InputTitleView soundmodeTitle = new InputTitleView();
        soundmodeTitle.Margin = new Thickness(16, 4);
        soundmodeTitle.SetBinding(InputTitleView.TextProperty, nameof(_viewModel.SoundModesHeader));
        _stack.Children.Add(soundmodeTitle);

        BindableGridLayout layout = new BindableGridLayout();
        layout.Margin = new Thickness(8);
        // The grid is filled from the SoundModes collection through a binding, so replacing that
        // property on the model updates the grid.
        layout.SetBinding(BindableGridLayout.ItemsProperty, nameof(_viewModel.SoundModes));
        _stack.Children.Add(layout);
    }

    private void SetupLipSyncSlider()
    {
        InputTitleView lipsyncTitle = new InputTitleView();
        lipsyncTitle.SetBinding(InputTitleView.TextProperty, nameof(_viewModel.LipSyncHeader));
        // Only the title's visibility follows SupportsSoundDelayChange; the slider added below has
        // no visibility binding on this page.
        lipsyncTitle.SetBinding(InputTitleView.IsVisibleProperty, nameof(_viewModel.SupportsSoundDelayChange));
        _stack.Children.Add(lipsyncTitle);

        FloatingSlider lipsyncSlider = new FloatingSlider();
        // The slider reads its values and commands from LipSyncSliderVM rather than from the page
        // model.
        lipsyncSlider.BindingContext = _viewModel.LipSyncSliderVM;
        _stack.Children.Add(lipsyncSlider);
    }
}
