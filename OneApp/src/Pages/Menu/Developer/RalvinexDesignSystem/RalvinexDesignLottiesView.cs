/*
 * Shows the view model's Lotties collection in a vertical grid of three columns, with each cell
 * holding an auto-playing animation above a label. Both views bind to the item itself, so one
 * value sets the animation type and the label text. The constructor must assign the view model
 * field before CreatePageContent reads Lotties from it.
 */
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.General;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem;

public class RalvinexDesignLottiesView : ContentArchetype
{
    private RalvinexDesignLottiesViewModel _designLottiesViewModel;
    public RalvinexDesignLottiesView(RalvinexDesignLottiesViewModel model) : base(model)
    {
        BindingContext = _designLottiesViewModel = model;
        Content = CreatePageContent();
    }

    private View CreatePageContent()
    {
        return new CollectionView
        {
            ItemsSource = _designLottiesViewModel.Lotties,
            ItemsLayout = new GridItemsLayout(3, ItemsLayoutOrientation.Vertical)
            {
                HorizontalItemSpacing = 16,
                VerticalItemSpacing = 16,
            },
            ItemTemplate = CreateItemTemplate()
        };
    }

    private DataTemplate CreateItemTemplate()
    {
        // A fresh grid is built for each item: the star row gives the animation the remaining
        // height and the auto row fits the label.
        return new DataTemplate(() =>
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            var animationViewButton = CreateAnimationView();
            var label = CreateLabel();
            
            grid.Add(animationViewButton, 0, 0);
            grid.Add(label, 0, 1);

            return grid;
        });
    }

    private AppAnimationView CreateAnimationView()
    {
        var view = new AppAnimationView()
        {
            AutoPlay = true,
            RepeatMode = MPowerKit.Lottie.RepeatMode.Reverse,
            HeightRequest = 100,
            WidthRequest = 100,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
        };
        // Path "." binds the whole item, so every entry in Lotties must be a value that
        // AnimationTypeProperty accepts.
        view.SetBinding(AppAnimationView.AnimationTypeProperty, ".");

        return view;
    }

    private Controls.Views.Labels.H5Label CreateLabel()
    {
        var label = new Controls.Views.Labels.H5Label()
        {
            HorizontalTextAlignment = TextAlignment.Center
        };
        
        // Binding the item itself sets the label to the item's string form, which names the
        // animation shown above it.
        label.SetBinding(Label.TextProperty, ".");

        return label;
    }
}
