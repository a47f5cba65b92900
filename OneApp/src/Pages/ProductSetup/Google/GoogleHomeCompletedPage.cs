/*
 * Shows a completion message whose text is bound to the page model's BodyContent. GenerateDesign
 * must run before SetBindings, because the binding targets the description view that
 * GenerateDesign creates.
 */
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Google;

namespace OneApp.Pages.ProductSetup.Google;

public class GoogleHomeCompletedPage : ImageContentArchetype
{
    private GoogleHomeCompletedPageModel _viewModel;
    private DescriptionView _description = null!;

    public GoogleHomeCompletedPage(GoogleHomeCompletedPageModel viewModel) : base(viewModel, true)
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
        _description.SetBinding(DescriptionView.SpanTextProperty, nameof(_viewModel.BodyContent));
    }
}
