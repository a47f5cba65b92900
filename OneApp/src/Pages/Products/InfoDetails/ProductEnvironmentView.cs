/*
 * Adds the view model's explanation text as a body text view in the header of this list page.
 */
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.InfoDetails;

namespace OneApp.Pages.Products.InfoDetails;

public class ProductEnvironmentView : ListArchetype
{
    public ProductEnvironmentView(ProductEnvironmentViewModel viewModel) : base(viewModel)
    {
        var explanationText = new BodyTextView(viewModel.ExplanationText);

        AddToHeader(explanationText);
    }
}
