/*
 * Builds the terms-acceptance screen as one vertical stack: a body text block, then checkbox rows
 * for terms, overseas transfer, group sharing and marketing, each followed by an explanatory
 * description. Each checkbox takes its own sub-view-model from AcceptTermsPageModel as binding
 * context. The descriptions bind by property name, so they resolve against whatever binding
 * context they inherit. The Initialize methods only append to _rootView, so the order of calls in
 * the constructor is the order on screen.
 */
using Microsoft.Extensions.DependencyInjection;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Auth;

using static OneApp.Controls.Styles.SharedDimens;
using static OneApp.Strings.FeatureResources;

namespace OneApp.Pages.Auth;

public class AcceptTermsPage : ContentArchetype
{
    private readonly AcceptTermsPageModel _viewModel;
    private readonly StackLayout _rootView;

    public AcceptTermsPage(AcceptTermsPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        // Zero spacing means the stack adds no gap between rows; any separation has to come from
        // the children themselves.
        _rootView = new StackLayout
        {
            Spacing = 0,
            Orientation = StackOrientation.Vertical
        };

        // Each call appends to _rootView, so reordering these calls reorders the screen; the body
        // text is first so it sits at the top.
        InitializeBodyTextView();
        InitializeTermsAndConditionsSwitch();
        InitializeOverseaTransferSwitch();
        InitializeRalvinexGroupSharingSwitch();
        InitializeAcceptMarketingEmailSwitch();

        Container = _rootView;
    }

    private void InitializeAcceptMarketingEmailSwitch()
    {
        CheckboxActionCell acceptOverseaTransferSwitch = new()
        {
            BindingContext = _viewModel.AcceptMarketingNewsCheckboxViewModel
        };
        _rootView.Children.Add(acceptOverseaTransferSwitch);

        var tmpView = new DescriptionView();
        // The same MarketingText value drives both the visible span text and the links exposed to
        // accessibility, so the two stay in step.
        tmpView.SetBinding(LabelBase.SpanTextProperty, nameof(AcceptTermsPageModel.MarketingText));
        tmpView.SetBinding(Controls.Helpers.Accessibility.AccessibilityBehaviour.ViewLinksProperty, nameof(AcceptTermsPageModel.MarketingText));
        _rootView.Children.Add(tmpView);
    }

    private void InitializeTermsAndConditionsSwitch()
    {
        // The header text comes from a static resource string and is set once, not bound.
        var doYouConsentLabel = new B21Label
        {
            Text = AcceptUpdatedTermsHeader,
            Margin = new Thickness(Spacing16, 0)
        };
        _rootView.Children.Add(doYouConsentLabel);

        CheckboxActionCell acceptTermsSwitch = new()
        {
            BindingContext = _viewModel.AcceptTermsAndConditionsCheckboxViewModel
        };
        _rootView.Children.Add(acceptTermsSwitch);

        var tmpView = new DescriptionView();
        tmpView.SetBinding(LabelBase.SpanTextProperty, nameof(AcceptTermsPageModel.TermsAndConditionsExplanationText));
        tmpView.SetBinding(Controls.Helpers.Accessibility.AccessibilityBehaviour.ViewLinksProperty,
            nameof(AcceptTermsPageModel.TermsAndConditionsExplanationText));
        _rootView.Children.Add(tmpView);
    }

    private void InitializeOverseaTransferSwitch()
    {
        CheckboxActionCell acceptOverseaTransferSwitch = new()
        {
            BindingContext = _viewModel.AcceptOverseasTransferCheckboxViewModel
        };
        _rootView.Children.Add(acceptOverseaTransferSwitch);

        var tmpView = new DescriptionView();
        tmpView.SetBinding(LabelBase.SpanTextProperty, nameof(AcceptTermsPageModel.AcceptOverseasTransferExplanationText));
        // Only this description is tied to UserIsInChina; the checkbox above it stays visible
        // whatever that value is.
        tmpView.SetBinding(IsVisibleProperty, nameof(AcceptTermsPageModel.UserIsInChina));
        _rootView.Children.Add(tmpView);
    }

    private void InitializeRalvinexGroupSharingSwitch()
    {
        CheckboxActionCell acceptOverseaTransferSwitch = new()
        {
            BindingContext = _viewModel.AcceptRalvinexGroupSharingCheckboxViewModel
        };
        _rootView.Children.Add(acceptOverseaTransferSwitch);

        var tmpView = new DescriptionView();
        tmpView.SetBinding(LabelBase.SpanTextProperty, nameof(AcceptTermsPageModel.AcceptRalvinexGroupSharingExplanationText));
        // As with the overseas row, the description hides when UserIsInChina is false, but the
        // checkbox does not.
        tmpView.SetBinding(IsVisibleProperty, nameof(AcceptTermsPageModel.UserIsInChina));
        _rootView.Children.Add(tmpView);
    }

    private void InitializeBodyTextView()
    {
        // Unlike the other rows, the body text gets its model through the constructor rather than
        // through a binding context.
        var bodyText = new BodyTextView(_viewModel.BodyTextModel);
        _rootView.Children.Add(bodyText);
    }
}
