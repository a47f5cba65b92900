/*
 * Shows a Bluetooth pairings list page whose header holds one body-text view bound to the page
 * model's body text.
 */
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;

namespace OneApp.Pages.Products.Settings;

internal class BluetoothPairingsPage : ListArchetype
{
    private readonly BluetoothPairingsPageModel _viewModel;
    
    public BluetoothPairingsPage(BluetoothPairingsPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        SetupHeader();
    }

    private void SetupHeader()
    {
        BodyTextView bodyTextView = new BodyTextView();
        // The binding uses the property name only, so it resolves against the page's binding
        // context, not against `_viewModel` itself.
        bodyTextView.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.BodyText));
        AddToHeader(bodyTextView);
    }
}
