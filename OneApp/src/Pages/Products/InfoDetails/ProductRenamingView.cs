/*
 * Builds a renaming form stacked with no spacing: a header text, an editable name field, a
 * suggestion title and a list of selectable suggestion cells. The texts bind by property name
 * against the view's binding context. The field takes the model's NameEntry as its context, and
 * the suggestion list is generated from SuggestionsToShow with one SelectableCell per item.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.SelectableCells;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.InfoDetails;
using OneApp.Translations;

namespace OneApp.Pages.Products.InfoDetails
{
    public class ProductRenamingView : ContentArchetype
    {
        private ProductRenamingViewModel _viewModel;

        public ProductRenamingView(ProductRenamingViewModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;
            SetupDesign();
        }

        private void SetupDesign()
        {
            var container = new StackLayout
            {
                Spacing = 0
            };

            var headerText = new BodyTextView();
            // Only the property name is given, so the path resolves against the binding context
            // this view inherits, not a fixed source.
            headerText.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.HeaderText));
            container.Children.Add(headerText);

            var formField = new FormFieldView
            {
                BindingContext = _viewModel.NameEntry
            };

            container.Children.Add(formField);

            var suggestionHeaderText = new DescriptionView();
            suggestionHeaderText.SetBinding(DescriptionView.TextProperty, nameof(_viewModel.SuggestionTitle));
            container.Children.Add(suggestionHeaderText);

            // The horizontal margin of Spacing36 indents the suggestions relative to the text
            // above them.
            var suggestionContainer = new StackLayout
            {
                Spacing = SharedDimens.Spacing8,
                Margin = new Thickness(SharedDimens.Spacing36, 0)
            };
            // BindableLayout creates one SelectableCell per item with that item as its binding
            // context, and if the collection raises change notifications, cells are added or
            // removed to match.
            BindableLayout.SetItemsSource(suggestionContainer, _viewModel.SuggestionsToShow);
            BindableLayout.SetItemTemplate(suggestionContainer, new DataTemplate(typeof(SelectableCell)));
            container.Children.Add(suggestionContainer);

            Container = container;
        }
    }
}
