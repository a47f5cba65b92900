/*
 * Developer page for case analytics, laid out as a four-row grid. A case-state label and an info
 * label take their content from view-model sub-models through AttachViewModel. A list of items
 * binds to Items on the page's binding context. Five buttons at the bottom each attach to their
 * own button view model. The view model drives all behaviour; this class only builds the layout.
 */
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.PageModels.Products.Settings.Developer;

namespace OneApp.Pages.Products.Settings.Developer;

public class DeveloperSyrotecAnalyticsPage : BasePage
{
    public DeveloperSyrotecAnalyticsPage(DeveloperSyrotecAnalyticsPageViewModel viewModel) : base(viewModel)
    {
        var caseStateLabel = new B22Label();
        caseStateLabel.AttachViewModel(viewModel.CaseStateAsTextViewModel);
        Grid.SetRow(caseStateLabel, 0);
        Grid.SetColumn(caseStateLabel, 0);

        var infoLabel = new B22Label();
        infoLabel.AttachViewModel(viewModel.InfoLabelViewModel);
        Grid.SetRow(infoLabel, 1);
        Grid.SetColumn(infoLabel, 0);

        // The DataTemplate calls CreateItemCell for each item; the binding path comes from nameof,
        // so it resolves against the binding context and not against the viewModel parameter.
        var itemsView = new CollectionView { ItemTemplate = new DataTemplate(CreateItemCell) };
        itemsView.SetBinding(ItemsView.ItemsSourceProperty, nameof(viewModel.Items));
        Grid.SetRow(itemsView, 2);
        Grid.SetColumn(itemsView, 0);

        var lookForCaseButton = new SmallPrimaryButton();
        lookForCaseButton.AttachViewModel(viewModel.LookForCaseButtonViewModel);
        var getCaseAnalyticsButton = new SmallPrimaryButton();
        getCaseAnalyticsButton.AttachViewModel(viewModel.GetCaseAnalyticsButtonViewModel);
        var sendAnalyticsButton = new SmallPrimaryButton();
        sendAnalyticsButton.AttachViewModel(viewModel.SendAnalyticsButtonViewModel);
        var deleteAnalyticsButton = new SmallPrimaryButton();
        deleteAnalyticsButton.AttachViewModel(viewModel.DeleteAnalyticsButtonViewModel);
        var fullAnalyticsProcessButton = new SmallPrimaryButton();
        fullAnalyticsProcessButton.AttachViewModel(viewModel.PerformFullAnalyticsProcessCaseButtonViewModel);

        // The buttons stack top to bottom in this order.
        var buttonStack = new StackLayout
        {
            VerticalOptions = LayoutOptions.End,
            Children =
            {
                lookForCaseButton,
                getCaseAnalyticsButton,
                sendAnalyticsButton,
                deleteAnalyticsButton,
                fullAnalyticsProcessButton,
            }
        };
        Grid.SetRow(buttonStack, 3);
        Grid.SetColumn(buttonStack, 0);

        // Rows are 24 and 48 units for the labels, the star row gives the list all leftover
        // height, and the auto row sizes to the buttons.
        Content = new Grid
        {
            RowDefinitions =
            [
                new RowDefinition() { Height = 24 },
                new RowDefinition() { Height = 48 },
                new RowDefinition() { Height = GridLength.Star },
                new RowDefinition() { Height = GridLength.Auto }
            ],

            Children =
            {
                caseStateLabel,
                infoLabel,
                itemsView,
                buttonStack
            }
        };
    }

    private View CreateItemCell()
    {
        var label = new B22Label
        {
            MaxLines = 0
        };
        var cell = new ContentView
        {
            Content = label
        };
        // The "." path binds the label text to the item object itself.
        label.SetBinding(Label.TextProperty, ".");
        return cell;
    }
}
