/*
 * Builds the page that asks the user to accept updated terms: a body text block, then a header
 * with a terms checkbox and its explanation, then a marketing checkbox with its description, all
 * in one vertical layout. The constructor creates _rootView first, and each Initialize method
 * appends to it, so the order of the calls below is the order on screen.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Account;
using OneApp.PageModels.Noba;
using OneApp.Strings;
using OneApp.Utilities.Helpers;
using OneApp.Views.ListItems.Actions;
using OneApp.Views.Text;

namespace OneApp.Pages.Menu.Account;

public class AcceptUpdatedTermsPage : ContentArchetype
{
    private readonly AcceptUpdatedTermsPageModel _viewModel;
    private readonly StackLayout _rootView;

    public AcceptUpdatedTermsPage(AcceptUpdatedTermsPageModel viewModel)
        : base(viewModel)
    {
        _viewModel = viewModel;
        _rootView = new StackLayout
        {
            Spacing = 0,
            Orientation = StackOrientation.Vertical
        };

        InitializeBodyTextView();
        InitializeTermsAndConditionsSwitch();
        InitializeAcceptMarketingEmailSwitch();
        Container = _rootView;
    }

    private void InitializeAcceptMarketingEmailSwitch()
    {
        _rootView.Children.Add(new CheckboxActionCell
        {
            BindingContext = _viewModel.AcceptMarketingNewsCheckboxViewModel
        });
        DescriptionView descriptionView = new DescriptionView();
        // The path names a page-model property, so it is resolved against the BindingContext this
        // view inherits from its parent, not the checkbox model set on the cell above it.
        descriptionView.SetBinding(LabelBase.SpanTextProperty, nameof(AcceptUpdatedTermsPageModel.MarketingText));
        _rootView.Children.Add(descriptionView);
    }

    private void InitializeTermsAndConditionsSwitch()
    {
        // The header has a horizontal margin only, with zero top and bottom.
        _rootView.Children.Add(new B21Label
        {
            Text = FeatureResources.AcceptUpdatedTermsHeader,
            Margin =  new Thickness(OneApp.Controls.Styles.SharedDimens.Spacing16, 0),
        });
        _rootView.Children.Add(new CheckboxActionCell
        {
            BindingContext = _viewModel.AcceptTermsAndConditionsCheckboxViewModel
        });

        DescriptionView descriptionView = new DescriptionView();
        descriptionView.SetBinding(LabelBase.SpanTextProperty, nameof(AcceptUpdatedTermsPageModel.TermsAndConditionsExplanationText));
        _rootView.Children.Add(descriptionView);
    }

    private void InitializeBodyTextView()
    {
        var bodyTextView = new BodyTextView(_viewModel.BodyTextModel);
        _rootView.Children.Add(bodyTextView);
    }
}
