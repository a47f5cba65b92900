/*
 * Builds a white three-column tab bar for the product, music and radio tabs, with a rounded
 * translucent yellow highlight that slides under the chosen tab. The constructor adds the
 * highlight first and then the three tab containers. Each container's handler rewrites the
 * accessibility descriptions, animates the highlight to that container's X and width, and calls
 * into the view model: navigation for music and radio, and either product selection or the control
 * page for the product tab. The first positive width from layout, and any later change of width,
 * places the highlight by computation from the column width and fades it in.
 */
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

using Grid = Microsoft.Maui.Controls.Grid;
using OneApp.ViewModels.MasterPageComponents;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Views.Labels;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Helpers;
using CommunityToolkit.Mvvm.Input;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.Views.MasterPageComponents;
internal class BottomTabbar : Grid
{
    /// <summary>
    /// _currentTab holds one of these values; its default is Product, because Product is the enum's
    /// zero value.
    /// </summary>
    private enum Tab
    {
        Product,
        Music,
        Radio
    }

    /// <summary>
    /// Starts as Product, so the first layout centres the highlight on column 0 and the first
    /// product tap opens product selection instead of navigating.
    /// </summary>
    private Tab _currentTab;
    /// <summary>
    /// Last width used to place the highlight; OnSizeAllocated skips placement when the width has
    /// not changed.
    /// </summary>
    private double _oldWidth = 0;
    /// <summary>
    /// Product-column highlight widths, chosen by InitSelectedViewLocation according to whether
    /// SelectedProduct is null; 48 is also the highlight's starting height and width.
    /// </summary>
    private double _selectedViewWidthWithProduct = 80;
    private double _selectedViewWidthWithoutProduct = 48;

    private BottomTabbarViewModel _viewModel;
    private PressAndLongPressControl _pressControl;

    private Border _selectedView = new Border();
    private CustomImage _selectedProductImage = new CustomImage();
    private Grid _productContainer = new Grid();
    private ContentView _musicContainer = new ContentView();
    private ContentView _radioContainer = new ContentView();

    public BottomTabbar(BottomTabbarViewModel viewModel)
    {
        _viewModel = viewModel;
        // Gives the "SelectedProduct" bindings set up in SetupProductButton their source.
        BindingContext = _viewModel;

        // The highlight must be added to the grid before the tab containers so that they are drawn
        // on top of it.
        SetupSelf();
        SetupSelectedBackground();
        SetupProductButton();
        SetupMusicButton();
        SetupRadioButton();

        // Lets the view model trigger a refresh of the product image through this view.
        viewModel.ForceUpdateImageCommand = new Command(ForceUpdateImageView);
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Widths of zero or less from early layout passes, and repeats of the same width, are
        // ignored.
        if (width <= 0 || width == _oldWidth)
            return;

        _oldWidth = width;
        InitSelectedViewLocation(width);
    }

    private void SetupSelf()
    {
        BackgroundColor = Colors.White;
        VerticalOptions = LayoutOptions.Fill;
        HorizontalOptions = LayoutOptions.Fill;

        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Star }
        };
    }

    private void SetupSelectedBackground()
    {
        _selectedView.Margin = new Thickness(0, 8, 0, 0);
        _selectedView.BackgroundColor = RalvinexColors.RalvinexYellow.WithAlpha(0.3f);
        _selectedView.VerticalOptions = LayoutOptions.Start;
        _selectedView.HorizontalOptions = LayoutOptions.Start;
        _selectedView.HeightRequest = _selectedViewWidthWithoutProduct;
        _selectedView.WidthRequest = _selectedViewWidthWithoutProduct;
        _selectedView.StrokeThickness = 0;
        _selectedView.StrokeShape = new RoundRectangle { CornerRadius = 24 };
        // Stays hidden until InitSelectedViewLocation fades it in after the first real width.
        _selectedView.Opacity = 0;

        // Spans all three columns with Start alignment, so its translation counts from the bar's
        // left edge and a container's X can be used directly as the target.
        this.AddWithSpan(_selectedView, 0, 0, 1, 3);
    }

    private void SetupProductButton()
    {
        _productContainer.ColumnDefinitions = new ColumnDefinitionCollection()
        {
            new ColumnDefinition { Width = GridLength.Auto },
            new ColumnDefinition { Width = GridLength.Auto },
        };

        _productContainer.HorizontalOptions = LayoutOptions.Center;
        _selectedProductImage.HorizontalOptions = LayoutOptions.Center;
        _selectedProductImage.VerticalOptions = LayoutOptions.Center;
        _selectedProductImage.InputTransparent = true;
        _selectedProductImage.WidthRequest = 40;
        _selectedProductImage.HeightRequest = 40;
        _selectedProductImage.ShouldAnimateOnChange = false;
        _selectedProductImage.ProductImage = ProductImageType.ZaldelioRalvinex4;
        _selectedProductImage.SetBinding(CustomImage.ProductInfoProperty, "SelectedProduct");
        // Shown only while a product is selected; emptyLabel below uses the inverse binding, so
        // either the image or the empty wordmark shows.
        _selectedProductImage.SetBinding(IsVisibleProperty, "SelectedProduct", converter: new IsNotNullConverter());
        Grid.SetColumn(_selectedProductImage, 0);

        ContentView namepartView = null;
        // On idioms other than tablet, a wordmark rotated by -90 degrees sits in the second column
        // beside the image; tablets show the image alone.
        if (!DeviceInfo.Idiom.Equals(DeviceIdiom.Tablet))
        {
            namepartView = new ContentView
            {
                Rotation = -90,
            };
            var namepartLabel = CreateIcon(FontImageEnum.mereLabelWordmarkLogoTelvero);
            namepartLabel.VerticalOptions = LayoutOptions.Center;
            namepartLabel.SetBinding(IsVisibleProperty, "SelectedProduct", converter: new IsNotNullConverter());
            namepartView.Content = namepartLabel;
            Grid.SetColumn(namepartView, 1);
        }

        var emptyLabel = CreateIcon(FontImageEnum.mereLogoWordmarkLogoTelveroWithSpacing);
        emptyLabel.SetBinding(IsVisibleProperty, "SelectedProduct", converter: new IsNullConverter());
        // Fills both columns when no product is selected.
        Grid.SetColumnSpan(emptyLabel, 2);

        _productContainer.HorizontalOptions = LayoutOptions.Center;
        _productContainer.Margin = new Thickness(0, 8, 0, 0);
        _productContainer.Padding = new Thickness(12);
        _productContainer.Children.Add(emptyLabel);
        _productContainer.Children.Add(_selectedProductImage);
        if (namepartView != null)
            _productContainer.Children.Add(namepartView);

        // Sets the starting descriptions with the product tab marked as selected, which matches
        // the default _currentTab.
        UpdateAccessibilityText(_productContainer);

        AccessibilityHelper.SetAccessibilityRole(_productContainer, AccessibilityViewType.Button);
        // A tap runs OnProductSelected, while a long press opens product selection directly,
        // whatever the current tab is.
        _pressControl = new PressAndLongPressControl(_productContainer, new RelayCommand(OnProductSelected), new RelayCommand(OnProductSelectedLongPress));
        _pressControl.OnLoad();
        _productContainer.SetAndroidAction(OnProductSelected);
        this.Add(_productContainer, 0, 0);
    }

    private void SetupMusicButton()
    {
        var icon = CreateIcon(FontImageEnum.mereLabelRackcomMusicGeneralRoom);

        _musicContainer.HorizontalOptions = LayoutOptions.Center;
        _musicContainer.VerticalOptions = LayoutOptions.Center;
        _musicContainer.Margin = new Thickness(0, 8, 0, 0);
        _musicContainer.Padding = new Thickness(12);
        _musicContainer.Content = icon;

        AccessibilityHelper.SetAccessibilityRole(_musicContainer, AccessibilityViewType.Button);

        var pointerGestureRecognizer = new TapGestureRecognizer { Command = new Command(OnMusicClicked) };
        _musicContainer.GestureRecognizers.Add(pointerGestureRecognizer);
        _musicContainer.SetAndroidAction(OnMusicClicked);

        this.Add(_musicContainer, 1, 0);
    }

    private void SetupRadioButton()
    {
        var icon = CreateIcon(FontImageEnum.voiceActivate);

        _radioContainer.HorizontalOptions = LayoutOptions.Center;
        _radioContainer.VerticalOptions = LayoutOptions.Center;
        _radioContainer.Margin = new Thickness(0, 8, 0, 0);
        _radioContainer.Padding = new Thickness(12);
        _radioContainer.Content = icon;

        AccessibilityHelper.SetAccessibilityRole(_radioContainer, AccessibilityViewType.Button);

        var pointerGestureRecognizer = new TapGestureRecognizer { Command = new Command(OnRadioClicked) };
        _radioContainer.GestureRecognizers.Add(pointerGestureRecognizer);
        _radioContainer.SetAndroidAction(OnRadioClicked);

        this.Add(_radioContainer, 2, 0);
    }

    /// <summary>
    /// Icons are input-transparent so that taps reach the container that holds the gesture or press
    /// handler.
    /// </summary>
    private FontImageLabel CreateIcon(FontImageEnum fontImage)
    {
        return new FontImageLabel
        {
            FontImage = fontImage,
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalOptions = LayoutOptions.Center,
            InputTransparent = true,
            TextColor = RalvinexColors.RalvinexBlack
        };
    }

    private void OnProductSelected()
    {
        // The animation is not awaited, so navigation starts while the highlight moves to the
        // container's laid-out bounds.
        BackgroundTask.RunNonBlocking(MoveSelectedViewAsync(_productContainer.X, _productContainer.Width));
        UpdateAccessibilityText(_productContainer);

        // The check runs before _currentTab is updated, so it sees the previous tab: a repeat tap
        // on the product tab opens selection, while a tap from music or radio returns to the
        // control page.
        if (_currentTab == Tab.Product)
            _viewModel.DisplayProductSelect.Execute(null);
        else
            _viewModel.NavigateToControlPage();

        _currentTab = Tab.Product;
    }

    private void OnProductSelectedLongPress()
        => _viewModel.DisplayProductSelect.Execute(null);

    private void OnMusicClicked()
    {
        _currentTab = Tab.Music;

        UpdateAccessibilityText(_musicContainer);

        BackgroundTask.RunNonBlocking(MoveSelectedViewAsync(_musicContainer.X, _musicContainer.Width));
        _viewModel.NavigateToMusic();
    }

    private void OnRadioClicked()
    {
        _currentTab = Tab.Radio;

        UpdateAccessibilityText(_radioContainer);

        BackgroundTask.RunNonBlocking(MoveSelectedViewAsync(_radioContainer.X, _radioContainer.Width));
        _viewModel.NavigateToRadio();
    }

    /// <summary>
    /// Runs the translation and the width change at the same time and completes when both finish; X
    /// is an offset from the highlight's resting position at the left edge.
    /// </summary>
    async Task MoveSelectedViewAsync(double x, double width)
    {
        var translateTask = _selectedView.TranslateTo(x, 0);
        var widthTask = _selectedView.WidthTo(width);

        await Task.WhenAll(translateTask, widthTask);
    }

    /// <summary>
    /// Centres the highlight in the current tab's column. Example: with a width of 360 and the
    /// music tab at width 48, x = 1*360/3 + (120-48)/2 = 156; with the product tab and no product,
    /// x = 0 + (120-48)/2 = 36.
    /// </summary>
    private void InitSelectedViewLocation(double width)
    {
        var selectedWidth = _viewModel.SelectedProduct == null ? _selectedViewWidthWithoutProduct : _selectedViewWidthWithProduct;
        var column = 0;
        if (_currentTab == Tab.Music)
        {
            selectedWidth = _musicContainer.Width;
            column = 1;
        }
        else if (_currentTab == Tab.Radio)
        {
            selectedWidth = _radioContainer.Width;
            column = 2;
        }
        var x = column * width / 3 + (width / 3 - selectedWidth) / 2;
        BackgroundTask.RunNonBlocking(MoveSelectedViewAsync(x, selectedWidth));
        // Not awaited; the first call reveals the highlight, and later calls leave its opacity at
        // 1.
        _selectedView.FadeTo(1);
    }

    private void ForceUpdateImageView()
    {
        _selectedProductImage.ForceUpdateImageView();
    }

    /// <summary>
    /// All three descriptions are reset before the active one gets the "selected" prefix, so only
    /// one tab carries it and repeated taps don't stack the prefix.
    /// </summary>
    private void UpdateAccessibilityText(View activeTab)
    {
        _productContainer.SetDescription(FeatureResources.VoiceOverProductcontrolstab1of3);
        _musicContainer.SetDescription(FeatureResources.VoiceOverMusictab2of3);
        _radioContainer.SetDescription(FeatureResources.VoiceOverRadiotab3of3);
        activeTab.SetDescription($"{FeatureResources.VoiceOverSelected}{activeTab.GetDescription()}");
    }
}
