/*
 * Shows one description view in the image-content archetype. Its text comes from the page model's
 * DescriptionText.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.TV;

namespace OneApp.Pages.TV;

internal class InstallTvAppPage : ImageContentArchetype
{
    private readonly InstallTvAppPageModel _viewModel;
    private DescriptionView _description;

    public InstallTvAppPage(InstallTvAppPageModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;
        GenerateDesign();
        SetBindings();
    }

    private void GenerateDesign()
    {
        _description = new DescriptionView();
        Container = _description;
    }
    
    private void SetBindings()
    {
        // Binds the span text property rather than Label.TextProperty. DescriptionText therefore
        // feeds the view's span text, unlike the other TV setup pages.
        _description.SetBinding(DescriptionView.SpanTextProperty, nameof(_viewModel.DescriptionText));
    }
}
