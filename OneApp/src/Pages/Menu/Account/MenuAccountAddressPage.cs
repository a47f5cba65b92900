/*
 * Lays out an address form of six form fields followed by a save button in one stack, shown top to
 * bottom in the order listed. Each field gets its own field model from MenuAccountAddressViewModel
 * as BindingContext, so it reads and edits only that part of the address, and the button runs the
 * view model's SaveCommand.
 */
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Buttons;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Account;
using OneApp.PageModels.Noba;

namespace OneApp.Pages.Menu.Account;

internal class MenuAccountAddressPage : ContentArchetype
{
    private readonly MenuAccountAddressViewModel _viewModel;

    public MenuAccountAddressPage(MenuAccountAddressViewModel viewModel)
        : base(viewModel)
    {
        _viewModel = viewModel;
        PrepareUI();
    }

    private void PrepareUI()
    {
        FormFieldView addressLine1Field = new FormFieldView
        {
            BindingContext = _viewModel.AddressLine1
        };
        FormFieldView addressLine2Field = new FormFieldView
        {
            BindingContext = _viewModel.AddressLine2
        };
        FormFieldView addressZipcodeField = new FormFieldView
        {
            BindingContext = _viewModel.Zipcode
        };
        FormFieldView addressCityField = new FormFieldView
        {
            BindingContext = _viewModel.City
        };
        FormFieldView addressStateField = new FormFieldView
        {
            BindingContext = _viewModel.StateRegion
        };
        FormFieldView addressCountryField = new FormFieldView
        {
            BindingContext = _viewModel.Country
        };

        // Command and Text are plain assignments read once when the page is built, not bindings,
        // so a later change to ButtonText on the view model does not reach the button.
        HeroButton saveButton = new()
        {
            VerticalOptions = LayoutOptions.End,
            Command = _viewModel.SaveCommand,
            Text = _viewModel.ButtonText
        };

        Container = new StackLayout
        {
            Children =
            {
                addressLine1Field,
                addressLine2Field,
                addressZipcodeField,
                addressCityField,
                addressStateField,
                addressCountryField,
                saveButton,
            }
        };
    }
}
