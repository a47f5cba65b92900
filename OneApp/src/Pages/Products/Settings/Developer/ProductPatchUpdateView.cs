/*
 * A content view that shows a vertical stack with no spacing: a header text read from the view
 * model, then a form field bound to the view model's software-version entry model.
 */
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Developer;

namespace OneApp.Pages.Products.Settings.Developer;

public class ProductPatchUpdateView : ContentArchetype
{
    private ProductPatchUpdateViewModel _viewModel;

    public ProductPatchUpdateView(ProductPatchUpdateViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        CreateUiElements();
    }

    private void CreateUiElements()
    {
        var layout = new StackLayout { Spacing = 0 };

        // HeaderText is copied once at build time, so later changes to it do not update the view.
        var headerText = new BodyTextView { Text = _viewModel.HeaderText };
        layout.Children.Add(headerText);

        // The form field's binding context is the entry sub-model, so its bindings resolve against
        // that object.
        var softwareVersionEntry = new FormFieldView { BindingContext = _viewModel.SoftwareVersionEntry };
        layout.Children.Add(softwareVersionEntry);

        Container = layout;
    }
}
