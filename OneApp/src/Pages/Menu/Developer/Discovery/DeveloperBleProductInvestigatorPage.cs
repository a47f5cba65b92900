using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.Discovery;
using OneApp.Views.Layouts;

namespace OneApp.Pages.Menu.Developer.Discovery;

/// <summary>
/// Lists nearby Bluetooth products and case information for investigation; tapping an item runs
/// that item's command.
/// </summary>
public class DeveloperBleProductInvestigatorPage : BasePage
{
    public DeveloperBleProductInvestigatorPage(DeveloperBleProductInvestigatorPageViewModel viewModel) : base(viewModel)
    {
        var grid = new Grid();
        // Content is the grid, so the safe area margin set below moves the whole page below the
        // status and navigation bars.
        Content = grid;
        
        var internalScrollView = new ScrollView
        {
            Padding = new Thickness(12, 0),
        };

        grid.Children.Add(internalScrollView);

        var stackLayout = new StackLayout();
        internalScrollView.Content = stackLayout;
        
        var textBle = new B22Label { MaxLines = 0 };
        textBle.AttachViewModel(viewModel.ToolsBleProductHelper.InfoLabelViewModel);
        var textCase = new B21Label { MaxLines = 0 };
        textCase.AttachViewModel(viewModel.ToolsBleCaseHelper.InfoLabelViewModel);

        stackLayout.Children.Add(textBle);
        stackLayout.Children.Add(textCase);
        
        var itemsStackLayout = new StackLayout();

        // Bound directly to the view model's collection instance; only changes made to that same
        // collection are reflected in the list.
        BindableLayout.SetItemsSource(itemsStackLayout, viewModel.Items);
        BindableLayout.SetItemTemplate(itemsStackLayout, new DataTemplate(CreateItemView));

        stackLayout.Children.Add(itemsStackLayout);
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        
        // Drops the content by the top inset plus the navigation bar height, for example 24 + 56 =
        // 80, so the first label is not hidden behind the bars.
        Content.Margin = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
    }

    private ItemView CreateItemView()
    {
        return new ItemView();
    }

    private class ItemView : ContentView
    {
        public ItemView()
        {
            var stackLayout = new StackLayout { VerticalOptions = LayoutOptions.Start };
            Content = stackLayout;
            
            var tapGesture = new TapGestureRecognizer();

            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(DeveloperDeviceInvestigatorItemViewModel.Command));
            // "." passes the item view model itself as the command parameter, so a single command
            // can tell which item was tapped.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty,".");

            stackLayout.GestureRecognizers.Add(tapGesture);

            var title = new B22Label { MaxLines = 0};
            title.SetBinding(Label.TextProperty, nameof(DeveloperDeviceInvestigatorItemViewModel.Title));
            stackLayout.Children.Add(title);
            
            var info = new B21Label { MaxLines = 0};
            info.SetBinding(Label.TextProperty, nameof(DeveloperDeviceInvestigatorItemViewModel.Info));
            stackLayout.Children.Add(info);
        }
    }
}
