/*
 * Shows one description view whose text is bound to the page model's DescriptionText. The image
 * and content layout come from the image-content archetype.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.TV;

namespace OneApp.Pages.TV;

internal class EnsureTvSetupPage : ImageContentArchetype
{
    private readonly EnsureTvSetupPageModel _viewModel;
    private DescriptionView _description;

    public EnsureTvSetupPage(EnsureTvSetupPageModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;
        GenerateDesign();
        // Must run after GenerateDesign, because binding needs _description to exist.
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
