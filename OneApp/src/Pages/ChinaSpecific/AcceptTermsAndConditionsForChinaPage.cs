/*
 * Builds a consent screen with an intro label above a four-row grid. Each row pairs a checkbox
 * with a description label. The constructor stores the page model and then calls PrepareUI, which
 * builds both kinds of control through two helpers and places them by column and row. Ticking a
 * checkbox writes back to a page-model flag through a two-way binding, and each description reads
 * its span text from a matching page-model text property.
 */
using OneApp.Core.Extensions;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Common;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ChinaSpecific;
using OneApp.Strings;

namespace OneApp.Pages.ChinaSpecific;

public class AcceptTermsAndConditionsForChinaPage : ContentArchetype
{
    /// <summary>
    /// Read by CreateCheckbox as each checkbox's BindingContext, so it must be set before PrepareUI
    /// runs.
    /// </summary>
    private readonly AcceptTermsAndConditionsForChinaPageModel _viewModel;

    public AcceptTermsAndConditionsForChinaPage(AcceptTermsAndConditionsForChinaPageModel viewModel) : base(viewModel)
    {
        // This assignment has to come before PrepareUI; in the reverse order every checkbox would
        // get a null BindingContext.
        _viewModel = viewModel;
        PrepareUI();
    }
    private void PrepareUI()
    {
        // The resource text goes through ReplaceBreakKeywordsWithNewLines before display; it is
        // set once and is not bound.
        var acceptanceText = new B11Label
        {
            Text = FeatureResources.AcceptUpdatedTermsContentIfUserIsInChina.ReplaceBreakKeywordsWithNewLines(),
            MaxLines = 0,
        };

        // There is one Auto row per consent item. Column 0 is Auto, so it fits the 30-unit
        // checkbox, and column 1 is Star, so long descriptions take the remaining width and wrap.
        var acceptanceGrid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection() { new() { Height = GridLength.Auto }, new() { Height = GridLength.Auto }, new() { Height = GridLength.Auto }, new() { Height = GridLength.Auto }, },
            ColumnDefinitions = new ColumnDefinitionCollection { new() { Width = GridLength.Auto }, new() { Width = GridLength.Star } },
            RowSpacing = SharedDimens.Spacing16,
            ColumnSpacing = SharedDimens.Spacing8,
        };

        // Using nameof keeps these binding paths tied to the page-model members, so renaming a
        // member breaks the build instead of silently breaking the binding.
        var antiDiscrimination = CreateCheckbox(nameof(AcceptTermsAndConditionsForChinaPageModel.IsGeneralTermsAccepted));
        var overseasTerms = CreateCheckbox(nameof(AcceptTermsAndConditionsForChinaPageModel.IsOverseasTermsAccepted));
        var shareTerms = CreateCheckbox(nameof(AcceptTermsAndConditionsForChinaPageModel.IsShareWithRalvinexGroupTermsAccepted));
        var marketingTerms = CreateCheckbox(nameof(AcceptTermsAndConditionsForChinaPageModel.IsMarketingAccepted));
        
        var antiDiscriminationTextView = CreateDescriptionView(nameof(AcceptTermsAndConditionsForChinaPageModel.GeneralTermsText));
        var overseasTermsTextView = CreateDescriptionView(nameof(AcceptTermsAndConditionsForChinaPageModel.OverseasTermsText));
        var shareTermsTextView = CreateDescriptionView(nameof(AcceptTermsAndConditionsForChinaPageModel.ShareTermsText));
        var marketingTermsTextView = CreateDescriptionView(nameof(AcceptTermsAndConditionsForChinaPageModel.MarketingText));

        // Grid.Add takes the column first and then the row; for example, (1, 2) puts the
        // share-terms text in column 1 of row 2.
        acceptanceGrid.Add(antiDiscrimination, 0, 0);
        acceptanceGrid.Add(antiDiscriminationTextView, 1, 0);
        
        acceptanceGrid.Add(overseasTerms, 0, 1);
        acceptanceGrid.Add(overseasTermsTextView, 1, 1);
        
        acceptanceGrid.Add(shareTerms, 0, 2);
        acceptanceGrid.Add(shareTermsTextView, 1, 2);
        
        acceptanceGrid.Add(marketingTerms, 0, 3);
        acceptanceGrid.Add(marketingTermsTextView, 1, 3);

        var checkboxesContent = new AppStackLayout(StackOrientation.Vertical) 
        {
            Margin = new Thickness(SharedDimens.Spacing24, SharedDimens.Spacing8),
            Spacing = SharedDimens.Spacing32,
            Children = {acceptanceText, acceptanceGrid}
        };

        Container = checkboxesContent;
    }

    /// <summary>
    /// The BindingContext is set explicitly and the mode is TwoWay, so the box shows the model flag
    /// and a tap updates it.
    /// </summary>
    private CheckBox CreateCheckbox(string propertyName)
    {
        var checkbox = new CheckBox
        {
            WidthRequest = 30,
            HeightRequest = 30,
            VerticalOptions = LayoutOptions.Start,
            BindingContext = _viewModel,
            Color = Colors.Black, 
        };
        
        checkbox.SetBinding(CheckBox.IsCheckedProperty, new Binding(propertyName, BindingMode.TwoWay));
        return checkbox;
    }
    
    /// <summary>
    /// No BindingContext is set here, so the SpanText binding resolves against the context the
    /// label inherits from its parent elements.
    /// </summary>
    private LabelBase CreateDescriptionView(string propertyName)
    {
        var acceptanceText = new B11Label
        {
            VerticalOptions = LayoutOptions.Start,
            MaxLines = 0,
            LineBreakMode = LineBreakMode.WordWrap
        };
        acceptanceText.SetBinding(LabelBase.SpanTextProperty, propertyName);
        return acceptanceText;
    }
}
