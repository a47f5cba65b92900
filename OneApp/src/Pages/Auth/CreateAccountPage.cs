/*
 * Builds the account-creation form as a vertical stack: explanation bullets, then name, email,
 * password, country, birthday and gender fields, then a run of consent checkboxes with their
 * descriptions. Form fields and checkboxes each take a sub-view-model from CreateAccountPageModel
 * as binding context, while labels and descriptions bind by path against the inherited context.
 * The terms, proactive-support and marketing checkboxes are wrapped in a grid.
 * SetCheckboxAccessibilityDescription turns each such grid into a single accessible button whose
 * description merges the header, the checkbox title and its value. The order of the Setup calls in
 * the constructor is the order on screen.
 */
using System.Collections.ObjectModel;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Auth;
using static OneApp.Controls.Styles.SharedDimens;

namespace OneApp.Pages.Auth;

internal class CreateAccountPage : ContentArchetype
{
    /// <summary>
    /// Created at field initialization, so it exists before the constructor assigns it to Container
    /// and fills it.
    /// </summary>
    private readonly StackLayout _container = new();
    private CreateAccountPageModel _model;

    public CreateAccountPage(CreateAccountPageModel model) : base(model)
    {
        _model = model;
        _container.Spacing = 0;

        // Assigned before any children are added; this works because the Setup methods add to this
        // same instance afterwards.
        Container = _container;

        // Each call appends to _container, so this sequence fixes the visual order from top to
        // bottom.
        SetupBodyText();
        SetupNameFields();
        SetupEmailPasswordFields();
        SetupCountriesSpinner();
        SetupDateOfBirth();
        SetupGender();

        // Consent rows follow all input fields; the overseas-transfer and group-sharing rows get
        // no wrapping grid or merged accessibility description, unlike the others.
        SetupTermsAndConditionsSwitch();
        InitializeOverseasTransferSwitch();
        InitializeRalvinexGroupSharingSwitch();
        SetupProactiveSupportSwitch();
        SetupAcceptMarketingEmailSwitch();
    }

    private void SetupBodyText()
    {
        var bulletListView = new BulletListView();
        bulletListView.SetBinding(LabelBase.SpanTextProperty, nameof(CreateAccountPageModel.ExplanationText));
        _container.Children.Add(bulletListView);
    }

    private void SetupNameFields()
    {
        var firstNameFormField = new FormFieldView
        {
            BindingContext = _model.FirstNameFormViewModel
        };
        _container.Children.Add(firstNameFormField);

        var lastNameFormField = new FormFieldView
        {
            BindingContext = _model.LastNameFormViewModel
        };
        _container.Children.Add(lastNameFormField);
    }

    private void SetupEmailPasswordFields()
    {
        var emailFormField = new FormFieldView
        {
            BindingContext = _model.EmailFormViewModel
        };
        _container.Children.Add(emailFormField);

        // Password uses FormPasswordView instead of FormFieldView; its binding context is set the
        // same way.
        var passwordFormField = new FormPasswordView
        {
            BindingContext = _model.PasswordFormViewModel
        };
        _container.Children.Add(passwordFormField);
    }

    private void SetupCountriesSpinner()
    {
        var countryFormView = new FormFieldView
        {
            BindingContext = _model.CountrySelect
        };
        _container.Children.Add(countryFormView);
    }

    private void SetupDateOfBirth()
    {
        var birthdayFormField = new FormFieldView
        {
            BindingContext = _model.BirthdayInput
        };
        _container.Children.Add(birthdayFormField);
    }

    private void SetupGender()
    {
        var genderFormField = new FormFieldView
        {
            BindingContext = _model.GenderSelect
        };
        _container.Children.Add(genderFormField);
    }

    private void SetupTermsAndConditionsSwitch()
    {
        // The grid has two auto-height rows: the header label takes row 0 by default and the
        // checkbox is placed in row 1.
        Grid checkboxGrid = CreateCheckboxGrid();

        var termsOfServiceLabel = new B21Label();
        // Bound rather than assigned, so the label follows later changes to AcceptTermsHeader.
        termsOfServiceLabel.SetBinding(Label.TextProperty, nameof(CreateAccountPageModel.AcceptTermsHeader));
        termsOfServiceLabel.Margin = new Thickness(Spacing16, 0);
        checkboxGrid.Children.Add(termsOfServiceLabel);

        var checkbox = new CheckboxActionCell
        {
            BindingContext = _model.AcceptTermsAndConditionsCheckboxViewModel
        };
        // Without this the checkbox would fall into row 0 and overlap the header label.
        Grid.SetRow(checkbox, 1);
        checkboxGrid.Children.Add(checkbox);

        // The grid has no binding context of its own, so these paths start from the page model.
        // For example, "AcceptTermsAndConditionsCheckboxViewModel.Title" walks from that model
        // into the checkbox view-model, and the header, title and value reach the converter
        // together.
        SetCheckboxAccessibilityDescription(checkboxGrid, nameof(CreateAccountPageModel.AcceptTermsHeader),
            $"{nameof(CreateAccountPageModel.AcceptTermsAndConditionsCheckboxViewModel)}.Title",
            $"{nameof(CreateAccountPageModel.AcceptTermsAndConditionsCheckboxViewModel)}.Value");

        var readMoreText = new DescriptionView();
        readMoreText.SetBinding(LabelBase.SpanTextProperty, nameof(CreateAccountPageModel.TermsAndConditionsExplanationText));
        // Marks this view as the description paired with the checkbox grid before it, for
        // accessibility.
        readMoreText.SetAccessibilityRole(AccessibilityViewType.PairDescription);
        readMoreText.SetBinding(Controls.Helpers.Accessibility.AccessibilityBehaviour.ViewLinksProperty,
            nameof(CreateAccountPageModel.TermsAndConditionsExplanationText));

        // The grid goes in before its description, so the description sits directly below the
        // checkbox it explains.
        _container.Children.Add(checkboxGrid);
        _container.Children.Add(readMoreText);
    }

    private void InitializeOverseasTransferSwitch()
    {
        CheckboxActionCell acceptOverseaTransferSwitch = new()
        {
            BindingContext = _model.AcceptOverseasTransferCheckboxViewModel
        };
        _container.Children.Add(acceptOverseaTransferSwitch);

        var tmpView = new DescriptionView();
        tmpView.SetBinding(LabelBase.SpanTextProperty, nameof(CreateAccountPageModel.AcceptOverseasTransferExplanationText));
        // The description is hidden when UserIsInChina is false; the checkbox itself has no
        // visibility binding.
        tmpView.SetBinding(IsVisibleProperty, nameof(CreateAccountPageModel.UserIsInChina));
        _container.Children.Add(tmpView);
    }

    private void InitializeRalvinexGroupSharingSwitch()
    {
        CheckboxActionCell acceptOverseaTransferSwitch = new()
        {
            BindingContext = _model.AcceptRalvinexGroupSharingCheckboxViewModel
        };
        _container.Children.Add(acceptOverseaTransferSwitch);

        var tmpView = new DescriptionView();
        tmpView.SetBinding(LabelBase.SpanTextProperty, nameof(CreateAccountPageModel.AcceptRalvinexGroupSharingExplanationText));
        // Same rule as the overseas row: only the description depends on UserIsInChina.
        tmpView.SetBinding(IsVisibleProperty, nameof(CreateAccountPageModel.UserIsInChina));
        _container.Children.Add(tmpView);
    }

    private void SetupProactiveSupportSwitch()
    {
        Grid checkboxGrid = CreateCheckboxGrid();

        var acceptProactiveServicesLabel = new B21Label();
        acceptProactiveServicesLabel.SetBinding(Label.TextProperty, nameof(CreateAccountPageModel.ProactiveSupportHeader));
        acceptProactiveServicesLabel.Margin = new Thickness(Spacing16, 0);

        checkboxGrid.Children.Add(acceptProactiveServicesLabel);

        var checkBox = new CheckboxActionCell
        {
            BindingContext = _model.AcceptProactiveServicesCheckboxViewModel
        };
        Grid.SetRow(checkBox, 1);
        checkboxGrid.Children.Add(checkBox);

        // Same three-part description as the terms row, built from ProactiveSupportHeader and the
        // proactive-services checkbox's Title and Value.
        SetCheckboxAccessibilityDescription(checkboxGrid, nameof(CreateAccountPageModel.ProactiveSupportHeader),
            $"{nameof(CreateAccountPageModel.AcceptProactiveServicesCheckboxViewModel)}.Title",
            $"{nameof(CreateAccountPageModel.AcceptProactiveServicesCheckboxViewModel)}.Value");

        var readMoreText = new DescriptionView();
        readMoreText.SetBinding(LabelBase.SpanTextProperty, nameof(CreateAccountPageModel.ProactiveSupportReadMoreText));
        readMoreText.SetAccessibilityRole(AccessibilityViewType.PairDescription);
        readMoreText.SetBinding(Controls.Helpers.Accessibility.AccessibilityBehaviour.ViewLinksProperty,
            nameof(CreateAccountPageModel.ProactiveSupportReadMoreText));
        _container.Children.Add(checkboxGrid);
        _container.Children.Add(readMoreText);
    }

    private void SetupAcceptMarketingEmailSwitch()
    {
        // A plain grid with no row definitions, since there is no header label; it gives the
        // checkbox a wrapper that can carry the merged accessibility description.
        var grid = new Grid();

        var checkbox = new CheckboxActionCell()
        {
            BindingContext = _model.AcceptMarketingNewsCheckboxViewModel
        };

        grid.Children.Add(checkbox);
        // A null title path means the description is built from the checkbox title and value only,
        // with an empty string in the header slot.
        SetCheckboxAccessibilityDescription(grid, null, $"{nameof(CreateAccountPageModel.AcceptMarketingNewsCheckboxViewModel)}.Title",
            $"{nameof(CreateAccountPageModel.AcceptMarketingNewsCheckboxViewModel)}.Value");
        var readMoreText = new DescriptionView();
        readMoreText.SetBinding(LabelBase.SpanTextProperty, nameof(CreateAccountPageModel.MarketingText));
        readMoreText.SetAccessibilityRole(AccessibilityViewType.PairDescription);
        readMoreText.SetBinding(Controls.Helpers.Accessibility.AccessibilityBehaviour.ViewLinksProperty, nameof(CreateAccountPageModel.MarketingText));
        _container.Children.Add(grid);
        _container.Children.Add(readMoreText);
    }

    /// <summary>
    /// Each call returns a new grid, because a view can only have one parent and each consent row
    /// needs its own wrapper.
    /// </summary>
    private Grid CreateCheckboxGrid() => new Grid
    {
        RowDefinitions = new RowDefinitionCollection(
            new RowDefinition
            {
                Height = GridLength.Auto
            },
            new RowDefinition
            {
                Height = GridLength.Auto
            })
    };

    /// <summary>
    /// Gives the wrapper the button role, so the header label and checkbox inside are announced as
    /// one control.
    /// </summary>
    private void SetCheckboxAccessibilityDescription(VisualElement element, string? titleBindingPath, string labelBindingPath, string valueBindingPath)
    {
        element.SetAccessibilityRole(AccessibilityViewType.Button);
        // The description comes from three bindings fed to SemanticCheckboxConverter in a fixed
        // order: header, title, value. With no title path, the first slot binds to an empty string
        // as its source with no path, which yields that empty string and keeps the other two in
        // their positions. All paths resolve against the element's inherited binding context, so
        // they must be relative to the page model.
        var binding = new MultiBinding
        {
            Bindings = new Collection<BindingBase>()
            {
                !string.IsNullOrEmpty(titleBindingPath) ? new Binding(titleBindingPath) : new Binding { Source = string.Empty },
                new Binding(labelBindingPath),
                new Binding(valueBindingPath)
            },
            Converter = new Controls.Converters.Accessibility.SemanticCheckboxConverter()
        };
        element.SetBinding(AccessibilityBehaviour.DescriptionProperty, binding);
    }
}
