/*
 * Confirmation page for a design, laid out as a three-row grid: an image on top, then a
 * confirmation text, then the design id text. Each view binds through nameof to a property of the
 * binding context. _pageModel is used only to supply those property names. Layout is set up once
 * in the constructor.
 */
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.JalnoRoShape;

namespace OneApp.Pages.Products.Settings.JalnoRoShape;

public class ShapeConfirmDesignPage : ContentArchetype
{
    ShapeConfirmDesignPageModel _pageModel;

    public ShapeConfirmDesignPage(ShapeConfirmDesignPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;
        SetupDesign();
    }

    private void SetupDesign()
    {
        var image = new CustomImage { Aspect = Aspect.AspectFit };
        image.SetBinding(CustomImage.ImageDataProperty, nameof(_pageModel.ImageData));
        Grid.SetRow(image, 0);

        var confirmationText = new BodyTextView();
        confirmationText.SetBinding(BodyTextView.TextProperty, nameof(_pageModel.DesignConfirmationText));
        Grid.SetRow(confirmationText, 1);

        var designIdText = new BodyTextView();
        // The design id is bound to SpanTextProperty, unlike the confirmation text, which uses
        // TextProperty.
        designIdText.SetBinding(BodyTextView.SpanTextProperty, nameof(_pageModel.DesignIDText));
        Grid.SetRow(designIdText, 2);

        var grid = new Grid
        {
            RowDefinitions =
            [
                new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) },
                new RowDefinition
                {
                    Height = GridLength.Auto
                },
                new RowDefinition
                {
                    Height = GridLength.Auto
                }
            ],
            VerticalOptions = LayoutOptions.Fill,
            Children =
            {
                image,
                confirmationText,
                designIdText,
            }
        };

        Container = grid;
    }
}
