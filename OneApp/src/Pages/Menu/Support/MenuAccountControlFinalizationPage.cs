/*
 * Builds the account-control finalization form in code as a single-column grid with seven
 * auto-height rows. The constructor fills each row with one section from a static builder, and
 * every builder reads only from the page model passed in. Each section wraps a header label and an
 * input, cell or list in its own small grid. The inputs take sub-objects of the model as their
 * binding context. The constructor sets the page's binding context before building, and the
 * products list's by-name binding depends on that. Tapping the store cell runs the model's
 * dealer-selection command.
 */
using OneApp.Controls.ViewModels.ListItems.Actions;
using OneApp.Controls.ViewModels.SelectableCells.DataTemplates;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Account;
using OneApp.Strings;
using OneApp.Controls.Styles;

namespace OneApp.Pages.Menu.Support;

/// <summary>
/// The whole layout is built in code and handed to the archetype through Container, with no markup.
/// </summary>
public class MenuAccountControlFinalizationPage : ContentArchetype
{
    public MenuAccountControlFinalizationPage(MenuAccountControlFinalizationPageModel model) : base(model)
    {
        // Set explicitly so the by-name ItemsSource binding in the products section resolves
        // against this model.
        BindingContext = model;

        // A row spacing of Spacing16 separates the sections, while the builders use Spacing8 or
        // less inside each section.
        var siteGrid = new Grid
        {
            RowSpacing = SharedDimens.Spacing16
        };
        // The single star column makes every section span the full page width.
        siteGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        // The count of seven matches the seven sections added below, so adding a section also
        // needs another row here.
        for (var i = 0; i < 7; i++)
            siteGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        // Sections fill one row each, top to bottom; the last add uses rowIndex without
        // incrementing because nothing follows.
        var rowIndex = 0;
        siteGrid.Add(CreateDescriptionSection(model), 0, rowIndex++);
        siteGrid.Add(CreateEmailsSection(model), 0, rowIndex++);
        siteGrid.Add(CreateServiceReferenceSection(model), 0, rowIndex++);
        siteGrid.Add(CreateCompletionSection(model), 0, rowIndex++);
        siteGrid.Add(CreateCommentsSection(model), 0, rowIndex++);
        siteGrid.Add(CreateStoreSection(model), 0, rowIndex++);
        siteGrid.Add(CreateProductsSection(model), 0, rowIndex);
        // Container is assigned only after all rows are populated.
        Container = siteGrid;
    }

    private static View CreateDescriptionSection(MenuAccountControlFinalizationPageModel model)
    {
        return new BodyTextView
        {
            Text = model.ViewDescriptionText
        };
    }

    private static View CreateEmailsSection(MenuAccountControlFinalizationPageModel model)
    {
        // The grid has two auto rows, with the customer email above the service email.
        var emailGrid = new Grid();
        emailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        emailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        emailGrid.RowSpacing = SharedDimens.Spacing8;
        // The section has a horizontal inset of Spacing16 on both sides and no vertical margin.
        emailGrid.Margin = new Thickness(SharedDimens.Spacing16, 0);

        // MaxLines of 0 is passed so long email addresses are not cut to a fixed line count.
        var customerLabel = new B12Label() { MaxLines = 0 };
        // The label takes its content from the attached view model, not from a Text assignment.
        customerLabel.AttachViewModel(model.CustomerEmail);
        emailGrid.Add(customerLabel, 0, 0);

        var serviceLabel = new B12Label() { MaxLines = 0 };
        serviceLabel.AttachViewModel(model.ServiceEmail);
        emailGrid.Add(serviceLabel, 0, 1);

        return emailGrid;
    }

    private static View CreateServiceReferenceSection(MenuAccountControlFinalizationPageModel model)
    {
        var serviceReferenceGrid = new Grid
        {
            RowSpacing = SharedDimens.Spacing8
        };
        serviceReferenceGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        // The star row lets the editor take the height left in this section after the header.
        serviceReferenceGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        // This header comes straight from the string resources, while the other section headers
        // read their text from the model.
        serviceReferenceGrid.Add(new B12Label() { Text = FeatureResources.AccountTakeoverSummaryViewServiceReferenceHeader, Margin = new Thickness(SharedDimens.Spacing16, 0) }, 0, 0);
        // The editor's binding context is the model's ServiceReference object, so it reads and
        // writes through that object rather than the page.
        serviceReferenceGrid.Add(new EditorInput() { BindingContext = model.ServiceReference }, 0, 1);
        return serviceReferenceGrid;
    }

    private static View CreateCompletionSection(MenuAccountControlFinalizationPageModel model)
    {
        var completionTypeGrid = new Grid
        {
            RowSpacing = SharedDimens.Spacing8
        };
        completionTypeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        completionTypeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        completionTypeGrid.Add(new B12Label() { Text = model.CompletionTypeText, Margin = new Thickness(SharedDimens.Spacing16, 0) }, 0, 0);
        // The select input is bound to the model's SelectedCompletionType object, in the same way
        // the editors use their own objects.
        completionTypeGrid.Add(new SelectInput() { BindingContext = model.SelectedCompletionType }, 0, 1);
        return completionTypeGrid;
    }

    private static View CreateCommentsSection(MenuAccountControlFinalizationPageModel model)
    {
        var commentsGrid = new Grid
        {
            RowSpacing = SharedDimens.Spacing8
        };

        commentsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        // This section uses the same auto-then-star row layout as the service reference section,
        // with ServiceComment as the editor's context.
        commentsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        commentsGrid.Add(new B12Label() { Text = model.CommentsText, Margin = new Thickness(SharedDimens.Spacing16, 0) }, 0, 0);
        commentsGrid.Add(new EditorInput() { BindingContext = model.ServiceComment }, 0, 1);
        return commentsGrid;
    }

    private static View CreateStoreSection(MenuAccountControlFinalizationPageModel model)
    {
        var storeLabel = new B12Label { Text = model.StoreText, Margin = new Thickness(SharedDimens.Spacing16, 0) };
        // Taps go to the dealer-selection command through a gesture recogniser added to the cell.
        var storeInfoActionCell = new InfoActionCell(model.StoreInfoActionCellVM)
        {
            GestureRecognizers =
                {
                    new TapGestureRecognizer
                    {
                        Command = model.OnSelectDealerCommand
                    }
                }
        };

        // A row spacing of zero keeps the store label directly above its action cell.
        var storeGrid = new Grid
        {
            RowSpacing = 0
        };
        storeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        storeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        storeGrid.Add(storeLabel, 0, 0);
        storeGrid.Add(storeInfoActionCell, 0, 1);
        return storeGrid;
    }

    private static View CreateProductsSection(MenuAccountControlFinalizationPageModel model)
    {
        // Unlike the other headers, this label also has a vertical margin of Spacing4.
        var productLabel = new B12Label() { Text = model.ProductsText, Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing4) };
        // The template selector picks a cell template for each item, and items sit 5 units apart
        // in a vertical list.
        var productListCollectionView = new CollectionView
        {
            ItemTemplate = new SelectableCellDataTemplateSelector(),
            Margin = new Thickness(SharedDimens.Spacing16, 0),
            ItemsSource = model.ProductListCellVMs,
            ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                ItemSpacing = 5
            }
        };

        // This binding replaces the ItemsSource set above once the binding context applies, so the
        // list follows the model if the property is swapped.
        productListCollectionView.SetBinding(ItemsView.ItemsSourceProperty, nameof(MenuAccountControlFinalizationPageModel.ProductListCellVMs));

        // The list sits in the star row under the auto header row, matching the editor sections.
        var productGrid = new Grid();
        productGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        productGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        productGrid.Add(productLabel, 0, 0);
        productGrid.Add(productListCollectionView, 0, 1);
        return productGrid;
    }
}
