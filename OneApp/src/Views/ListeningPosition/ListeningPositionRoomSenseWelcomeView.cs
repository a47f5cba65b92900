/*
 * Lays out a welcome screen in four rows: a description at the top, a looping animation in the
 * flexible middle row with the product image centred over it, and two warning notes underneath.
 * The bindable Product drives only the image. Each non-null assignment copies the product's info
 * into the image and picks the CA44 artwork for that product type, or the front view for any other
 * type.
 */
using MPowerKit.Lottie;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Text;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Images;
using OneApp.Extensions;
using OneApp.Strings;
using OneApp.Styles;
using Grid = Microsoft.Maui.Controls.Grid;

namespace OneApp.Views.ListeningPosition;

public class ListeningPositionRoomSenseWelcomeView : Grid
{
    private readonly BodyTextView _initialDescription = new();
    private readonly AppAnimationView _initialAnimation = new();
    private readonly CustomImage _initialProductImage = new();

    private readonly ListeningPositionRoomSenseNoteView _note1 = new();
    private readonly ListeningPositionRoomSenseNoteView _note2 = new();

    /// <summary>
    /// Setting Product to null leaves the image as it was, because OnProductChanged acts only when
    /// the new value is an IProduct.
    /// </summary>
    public static readonly BindableProperty ProductProperty = BindableProperty.Create("Product", typeof(IProduct), typeof(ListeningPositionRoomSenseWelcomeView), null, propertyChanged: OnProductChanged);

    public ListeningPositionRoomSenseWelcomeView()
    {
        SetupView();
    }

    public IProduct Product
    {
        get => (IProduct)GetValue(ProductProperty);
        set => SetValue(ProductProperty, value);
    }

    private static void OnProductChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is ListeningPositionRoomSenseWelcomeView view)
        {
            if (newValue is IProduct product)
            {
                view._initialProductImage.ProductInfo = product.ProductInfo;
                // Only the CA44 product type gets its own image type; every other product falls
                // back to the front image.
                if (product?.ProductType == Application.Factories.ProductTypeFactory.AllProducts.CA44)
                {
                    view._initialProductImage.ProductImage = ProductImageType.CA44;
                }
                else
                {
                    view._initialProductImage.ProductImage = ProductImageType.Front;
                }
            }
        }
    }

    private void SetupView()
    {
        // The Auto rows size to the description and the two notes, and the single star row takes
        // all the remaining height for the animation and the product image.
        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Star },
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Auto }
        };
        RowSpacing = 0;

        _initialDescription.Text = FeatureResources.AutomaticRoleAssignmentStatusText;
        this.Add(_initialDescription, 0, 0);

        _initialAnimation.AnimationType = LottieAnimationTypes.Confused;
        _initialAnimation.RepeatMode = RepeatMode.Infinite;
        _initialAnimation.AutoPlay = true;
        _initialAnimation.HorizontalOptions = LayoutOptions.Center;
        _initialAnimation.VerticalOptions = LayoutOptions.Center;
        // This fixed 375 by 375 request means the animation's size does not follow the height of
        // the star row.
        _initialAnimation.HeightRequest = 375;
        _initialAnimation.WidthRequest = 375;
        this.Add(_initialAnimation, 0, 1);

        _initialProductImage.VerticalOptions = LayoutOptions.Center;
        _initialProductImage.HorizontalOptions = LayoutOptions.Center;
        _initialProductImage.Margin = 32;
        // Because it is added after the animation into the same cell, the product image draws on
        // top of it, and the 32 margin on every side keeps it inset from the cell edges.
        this.Add(_initialProductImage, 0, 1);

        // Each note gets its own Auto row, so the two warnings stack below the middle row in this
        // order.
        _note1.SetText(FeatureResources.AutomaticRoleAssignmentWarningRoomSenseInProgress);
        this.Add(_note1, 0, 2);

        _note2.SetText(FeatureResources.AutomaticRoleAssignmentWarningStandBetween);
        this.Add(_note2, 0, 3);
    }
}
