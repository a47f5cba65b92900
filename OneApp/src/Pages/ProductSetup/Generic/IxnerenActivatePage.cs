/*
 * Builds a long vertical registration form with a product image, a title, a description, personal
 * detail fields, a phone row, two consent checkboxes with their explanations, a note about
 * activating later and a loading spinner. The constructor calls one Initialize method per section,
 * and each appends to the shared root stack, so the call order is the on-screen order. Every field
 * gets its own child view model from the page model as its binding context. Container is assigned
 * only after all sections are added.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductSetup.Generic;
using OneApp.Strings;

namespace OneApp.Pages.ProductSetup.Generic;

public class IxnerenActivatePage : ContentArchetype
{
    private readonly IxnerenActivatePageModel _pageModel;
    /// <summary>
    /// Single vertical root that each Initialize method appends to; it becomes the page's
    /// Container.
    /// </summary>
    private readonly AppStackLayout _rootView = new AppStackLayout(StackOrientation.Vertical);

    public IxnerenActivatePage(IxnerenActivatePageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;
        // The product image is added before the title, so it appears at the top of the page.
        InitializeProductImage();
        InitializeTitle();
        InitializeIxnerenDescription();
        InitializeSalutation();
        InitializeFirstName();
        InitializeLastName();
        InitializeEmail();
        InitializeAddress();
        InitializeAreaCodeAndPhoneNumber();
        InitializeIxnerenTermsAndConditions();
        InitializeMarketingTermsAndConditions();
        InitializeActivateIxnerenLater();
        InitializeSpinner();

        Container = _rootView;
    }

    private void InitializeTitle()
    {
        var titleView = new H2Label
        {
            Margin = new Thickness(SharedDimens.Spacing16, 0)
        };
        titleView.AttachViewModel(_pageModel.IxnerenTitleViewModel);
        _rootView.Children.Add(titleView);
    }

    private void InitializeProductImage()
    {
        var productImage = new CustomImage();
        productImage.AttachViewModel(_pageModel.ProductImageViewModel);
        _rootView.Children.Add(productImage);
    }

    private void InitializeIxnerenDescription()
    {
        // The text is set from a resource before the view model is attached, so whatever
        // AttachViewModel applies acts on a label that already has text.
        var ixnerenDescriptionLabel = new B11Label
        {
            MaxLines = 0,
            Margin = new Thickness(SharedDimens.Spacing16, 0),
            Text = FeatureResources.IxnerenGeneralDescription,
        };
        ixnerenDescriptionLabel.AttachViewModel(_pageModel.BodyTextViewModel);
        _rootView.Children.Add(ixnerenDescriptionLabel);
    }

    private void InitializeSalutation()
    {
        var salutationView = new FormFieldView
        {
            BindingContext = _pageModel.SalutationSelectViewModel,
        };
        _rootView.Children.Add(salutationView);
    }

    private void InitializeFirstName()
    {
        var firstNameView = new FormFieldView
        {
            BindingContext = _pageModel.FirstNameViewModel,
        };
        _rootView.Children.Add(firstNameView);
    }

    private void InitializeLastName()
    {
        var lastNameView = new FormFieldView
        {
            BindingContext = _pageModel.LastNameFormViewModel,
        };
        _rootView.Children.Add(lastNameView);
    }

    private void InitializeEmail()
    {
        var emailView = new FormFieldView
        {
            BindingContext = _pageModel.EmailFormViewModel,
        };
        _rootView.Children.Add(emailView);
    }

    private void InitializeAddress()
    {
        // Uses the multiline field variant, unlike the single-line fields above it.
        var addressView = new MultilineFormFieldView
        {
            BindingContext = _pageModel.AddressEntryInputViewModel
        };
        _rootView.Children.Add(addressView);
    }

    private void InitializeAreaCodeAndPhoneNumber()
    {
        // The area code and phone number share one horizontal row, with 16-unit spacing between
        // them.
        var areaCodeView = new FormFieldView
        {
            BindingContext = _pageModel.AreaCodeSelectViewModel,
        };

        var phoneNumberView = new FormFieldView
        {
            BindingContext = _pageModel.PhoneNumberInputViewModel,
            HorizontalOptions = LayoutOptions.FillAndExpand,
        };

        var horizontalStackLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = SharedDimens.Spacing16,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Children =
            {
                areaCodeView,
                phoneNumberView
            }
        };

        _rootView.Children.Add(horizontalStackLayout);
    }

    private void InitializeIxnerenTermsAndConditions()
    {
        var ixnerenTermsAndConditionsCheckbox = new CheckboxActionCell
        {
            BindingContext = _pageModel.AcceptIxnerenTermsAndConditionsCheckboxViewModel,
        };
        _rootView.Children.Add(ixnerenTermsAndConditionsCheckbox);

        // The explanation text under the checkbox is bound by name to the page model through the
        // view's inherited binding context, not to the checkbox's view model.
        var ixnerenTermsAndConditionsDescriptionView = new DescriptionView();
        ixnerenTermsAndConditionsDescriptionView.SetBinding(LabelBase.SpanTextProperty, nameof(_pageModel.IxnerenTermsDescription));
        _rootView.Children.Add(ixnerenTermsAndConditionsDescriptionView);
    }

    private void InitializeMarketingTermsAndConditions()
    {
        var marketingTermsAndConditionsCheckbox = new CheckboxActionCell
        {
            BindingContext = _pageModel.AcceptMarketingConditionsCheckboxViewModel,
        };
        _rootView.Children.Add(marketingTermsAndConditionsCheckbox);

        var marketingTermsAndConditionsDescription = new DescriptionView();
        marketingTermsAndConditionsDescription.SetBinding(LabelBase.SpanTextProperty, nameof(_pageModel.ReceiveMarketingExplanation));
        _rootView.Children.Add(marketingTermsAndConditionsDescription);
    }

    private void InitializeActivateIxnerenLater()
    {
        var ixnerenActivateLaterDescriptionLabel = new B21Label
        {
            MaxLines = 0,
            Margin = new Thickness(16, 0),
            Text = FeatureResources.IxnerenActivateLater,
        };
        _rootView.Children.Add(ixnerenActivateLaterDescriptionLabel);
    }

    private void InitializeSpinner()
    {
        var spinner = new LoadingSpinnerWithDescription(_pageModel.SpinnerViewModel)
        {
            VerticalOptions = LayoutOptions.Center,
        };

        // The wrapper uses CenterAndExpand, so the spinner is placed in any extra vertical space
        // at the end of the form.
        var spinnerStackLayout = new StackLayout
        {
            Children =
            {
                spinner,
            },
            VerticalOptions = LayoutOptions.CenterAndExpand,
        };

        _rootView.Children.Add(spinnerStackLayout);
    }
}
