using OneApp.Controls.Views.Custom;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.ProductControl.Battery;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.Views.Specifics;

/// <summary>
/// Product picture at the top of the product control page, in a three-column grid so badges can
/// be laid over it. An unreachable product is shown at half opacity. For earbuds the picture can
/// follow which parts (case, left and right bud) are connected.
/// </summary>
public class ProductControlHeaderProductImageView : Grid
{
    public static readonly BindableProperty ProductProperty =
        BindableProperty.Create(nameof(Product), typeof(IProduct), typeof(ProductControlHeaderProductImageView), null, propertyChanged: OnProductChanged);

    public static readonly BindableProperty IsReachableProperty =
        BindableProperty.Create(nameof(IsReachable), typeof(bool), typeof(ProductControlHeaderProductImageView), true, propertyChanged: OnIsReachableChanged);

    private const double UnreachableOpacity = 0.5;

    private readonly CustomImage _image = new()
    {
        Aspect = Aspect.AspectFit,
        HorizontalOptions = LayoutOptions.Fill,
        VerticalOptions = LayoutOptions.Fill,
    };

    private double _opacity = 1;

    public ProductControlHeaderProductImageView()
    {
        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Star },
        };

        this.Add(_image, 0, 0);
        Grid.SetColumnSpan(_image, 3);
    }

    public IProduct Product
    {
        get => (IProduct)GetValue(ProductProperty);
        set => SetValue(ProductProperty, value);
    }

    public bool IsReachable
    {
        get => (bool)GetValue(IsReachableProperty);
        set => SetValue(IsReachableProperty, value);
    }

    /// <summary>
    /// Shows the product's front picture again, for example after its asset package was loaded.
    /// </summary>
    public void RefreshImage()
    {
        _image.ProductInfo = null;
        _image.ProductInfo = Product?.ProductInfo;
    }

    /// <summary>
    /// Picks the earbud picture that matches the connected parts; an unknown state shows the
    /// front picture.
    /// </summary>
    public void SetImageFromConnectedBatteries(EarbudElementsConnectedStatesEnum connectedStates)
    {
        _image.ProductImage = connectedStates switch
        {
            EarbudElementsConnectedStatesEnum.CaseOnly => ProductImageType.CaseClosed,
            EarbudElementsConnectedStatesEnum.CaseAndLeftBud => ProductImageType.CaseOpenOneBudOut,
            EarbudElementsConnectedStatesEnum.CaseAndRightBud => ProductImageType.CaseOpenOneBudOut,
            EarbudElementsConnectedStatesEnum.CaseAndBuds => ProductImageType.CaseAndBuds,
            EarbudElementsConnectedStatesEnum.CaseAndBudsCharging => ProductImageType.CaseAndBuds,
            EarbudElementsConnectedStatesEnum.LeftBudOnly => ProductImageType.EarbudLeft,
            EarbudElementsConnectedStatesEnum.RightBudOnly => ProductImageType.EarbudRight,
            EarbudElementsConnectedStatesEnum.BothBudsOnly => ProductImageType.BudsFront,
            _ => ProductImageType.Front,
        };
    }

    /// <summary>
    /// Opacity set while scrolling; an unreachable product stays at half of it.
    /// </summary>
    public void SetOpacity(double opacity)
    {
        _opacity = opacity;
        UpdateOpacity();
    }

    private void UpdateOpacity() => _image.Opacity = IsReachable ? _opacity : _opacity * UnreachableOpacity;

    private static void OnProductChanged(BindableObject bindable, object oldValue, object newValue)
        => ((ProductControlHeaderProductImageView)bindable).RefreshImage();

    private static void OnIsReachableChanged(BindableObject bindable, object oldValue, object newValue)
        => ((ProductControlHeaderProductImageView)bindable).UpdateOpacity();
}
