/*
 * Shows a product's about text at the top of a list page. The shared base class creates a body
 * text view, binds it by name to BodyText and adds it to the header. The three subclasses add
 * nothing else: each only narrows the constructor to one view model type.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.InfoDetails.ProductAboutViewModels;

namespace OneApp.Pages.Products.InfoDetails;

internal abstract class ProductAboutView : ListArchetype
{
    readonly ProductAboutViewModel _viewModel;

    public ProductAboutView(ProductAboutViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        SetupHeader();
    }

    void SetupHeader()
    {
        var contentLabel = new BodyTextView();
        // nameof yields only the string "BodyText", so the binding is resolved against the label's
        // binding context at run time, not against _viewModel itself.
        contentLabel.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.BodyText));
        AddToHeader(contentLabel);
    }
}

internal class MozartProductAboutView : ProductAboutView
{
    public MozartProductAboutView(MozartProductAboutViewModel viewModel) : base(viewModel)
    {
    }
}

internal class CaProductAboutView : ProductAboutView
{
    public CaProductAboutView(CaProductAboutViewModel viewModel) : base(viewModel)
    {
    }
}

internal class PortableProductAboutView : ProductAboutView
{
    public PortableProductAboutView(PortableProductAboutViewModel viewModel) : base(viewModel)
    {
    }
}
