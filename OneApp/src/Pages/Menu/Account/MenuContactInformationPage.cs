/*
 * Builds the contact information form: salutation, names, birthday and gender fields, a phone
 * number title, a row pairing an area-code selector with the number field, and a multiline address
 * field. One StackLayout is created first, and each Initialize method appends one child to it, so
 * the call order in InitializeComponent is the order on screen. The page's own BindingContext is
 * the page model, which the phone title binding relies on; every other field binds to its own
 * field model.
 */
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Account;
using OneApp.PageModels.Noba;

namespace OneApp.Pages.Menu.Account;

internal class MenuContactInformationPage : ContentArchetype
{
    private const int _defaultEntryCellHeight = 48;

    private readonly MenuContactInformationPageModel _viewModel;

    private StackLayout _stackLayout;

    public MenuContactInformationPage(MenuContactInformationPageModel viewModel)
        : base(viewModel)
    {
        _stackLayout = new StackLayout();
        // Sets both the field and the page BindingContext; InitializeComponent must come after,
        // since every field it builds reads _viewModel.
        BindingContext = _viewModel = viewModel;
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        _stackLayout.Spacing = 0;
        _stackLayout.VerticalOptions = LayoutOptions.Fill;

        InitializeSalutationField();
        InitializeFirstNameField();
        InitializeLastNameField();
        InitializeBirthdayField();
        InitializeGenderField();
        InitializePhoneNumberTitle();
        InitializePhoneGrid();
        InitializeAddressField();

        Container = _stackLayout;
    }

    private void InitializeSalutationField()
    {
        var salutationField = new FormFieldView
        {
            BindingContext = _viewModel.SalutationSelect
        };
        _stackLayout.Children.Add(salutationField);
    }

    private void InitializeFirstNameField()
    {
        var firstNameField = new FormFieldView
        {
            BindingContext = _viewModel.FirstName
        };
        _stackLayout.Children.Add(firstNameField);
    }

    private void InitializeLastNameField()
    {
        var lastNameField = new FormFieldView
        {
            BindingContext = _viewModel.LastName
        };
        _stackLayout.Children.Add(lastNameField);
    }

    private void InitializeBirthdayField()
    {
        var birthdayField = new FormFieldView
        {
            BindingContext = _viewModel.BirthdayInput
        };
        _stackLayout.Children.Add(birthdayField);
    }

    private void InitializeGenderField()
    {
        var genderField = new FormFieldView
        {
            BindingContext = _viewModel.GenderSelect,
        };

        _stackLayout.Children.Add(genderField);
    }

    private void InitializePhoneNumberTitle()
    {
        var phoneNumberTitle = new InputTitleView();
        // nameof yields "PhoneNumberTitle", which resolves against the page model the title
        // inherits from the page's BindingContext.
        phoneNumberTitle.SetBinding(Label.TextProperty, nameof(_viewModel.PhoneNumberTitle));
        _stackLayout.Children.Add(phoneNumberTitle);
    }

    private void InitializePhoneGrid()
    {
        // Auto sizes column 0 to the area-code selector, and Star gives the number field in column
        // 1 all remaining width; the 8 top padding spaces the row from the title.
        var phoneGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star }
            },
            Padding = new Thickness(left: 0, top: 8, right: 0, bottom: 0),
        };

        SelectInput areaCodeSelect = InitializeAreaCodeSelect();
        FormFieldView phoneNumberField = InitializePhoneNumberField();

        // The selector gets no column and stays in the default column 0.
        Grid.SetColumn(phoneNumberField, 1);

        phoneGrid.Add(areaCodeSelect);
        phoneGrid.Add(phoneNumberField);

        _stackLayout.Children.Add(phoneGrid);
    }
    private SelectInput InitializeAreaCodeSelect()
    {
        // A fixed height request of 48 with Start alignment keeps the selector at the top of the
        // row.
        return new SelectInput
        {
            HeightRequest = _defaultEntryCellHeight,
            VerticalOptions = LayoutOptions.Start,
            BindingContext = _viewModel.AreaCodeSelect,
        };
    }

    private FormFieldView InitializePhoneNumberField()
    {
        return new FormFieldView
        {
            BindingContext = _viewModel.PhoneNumber
        };
    }

    private void InitializeAddressField()
    {
        MultilineFormFieldView multilineFormFieldView = new MultilineFormFieldView
        {
            BindingContext = _viewModel.AddressEntryInput
        };

        _stackLayout.Children.Add(multilineFormFieldView);
    }
}
