/*
 * Shows one description view inside the image-content archetype, bound to the page model's
 * DescriptionText.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.TV;

namespace OneApp.Pages.TV;

internal class RestartTvPage : ImageContentArchetype
{
    private readonly RestartTvPageModel _viewModel;
    private DescriptionView _description;

    public RestartTvPage(RestartTvPageModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;
        GenerateDesign();
        // Binding runs second, because it needs the view GenerateDesign creates.
        SetBindings();
    }

    private void GenerateDesign()
    {
        _description = new DescriptionView();
        Container = _description;
    }
    
    private void SetBindings()
    {
        _description.SetBinding(Label.TextProperty, nameof(_viewModel.DescriptionText));
    }
}
