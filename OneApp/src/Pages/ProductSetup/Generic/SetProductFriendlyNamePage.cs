/*
 * Builds a form for naming a product, with a header, a name field, a suggestion title and a list
 * of suggestion cells built from a view model collection. The back button is intercepted so that
 * pressing it shows an exit warning dialog instead of navigating away.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.SelectableCells;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Generic;
using OneApp.Utilities.Threading;

namespace OneApp.Pages.ProductSetup.Generic;

internal class SetProductFriendlyNamePage : ContentArchetype
{
    private SetProductFriendlyNameViewModel _viewModel;
    private DescriptionView _descriptionView;
    public SetProductFriendlyNamePage(SetProductFriendlyNameViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        GenerateDesign();
    }

    protected override bool OnBackButtonPressed()
    {
        // The dialog task starts without being awaited, so the handler returns at once.
        BackgroundTask.RunNonBlocking(_viewModel.ShowExitWarningDialogAsync());
        // Returning true tells MAUI the back press was handled, so the default back navigation
        // does not happen.
        return true;
    }

    private void GenerateDesign()
    {
        var appLayout = new StackLayout
        {
            Spacing = 0
        };

        _descriptionView = new DescriptionView();
        appLayout.Children.Add(_descriptionView);
        _descriptionView.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, nameof(_viewModel.HeaderText));

        var productNameFieldView = new FormFieldView
        {
            BindingContext = _viewModel.ProductNameFieldViewModel,
        };

        appLayout.Children.Add(productNameFieldView);

        var suggestionsTitleView = new DescriptionView();
        suggestionsTitleView.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, nameof(_viewModel.SuggestionTitle));
        appLayout.Children.Add(suggestionsTitleView);

        var suggestionsListView = new StackLayout
        {
            Spacing = SharedDimens.Spacing8,
            Margin = new Thickness(SharedDimens.Spacing36, 0)
        };

        // BindableLayout creates one child for each item in SuggestionsToShow and keeps the
        // children in step if the collection raises change notifications.
        BindableLayout.SetItemsSource(suggestionsListView, _viewModel.SuggestionsToShow);
        // Each item becomes a SelectableCell whose binding context is that item.
        BindableLayout.SetItemTemplate(suggestionsListView, new DataTemplate(typeof(SelectableCell)));
        appLayout.Children.Add(suggestionsListView);

        Container = appLayout;
    }
}
