using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Styles;

namespace OneApp.Controls.Views.Dialogs;

/// <summary>
/// Full-screen error page for an ErrorMessageModel: the product picture (or a warning icon when the
/// model asks for an error image), the title and subtitle centred, and the buttons at the bottom.
/// </summary>
public class ErrorMessageView : Grid
{
    public ErrorMessageView(ErrorMessageModel model)
    {
        BindingContext = model;
        BackgroundColor = RalvinexColors.RalvinexWhite;
        Padding = new Thickness(16, 48, 16, 32);
        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = GridLength.Star },
            new RowDefinition { Height = GridLength.Auto },
        };

        var texts = new VerticalStackLayout { Spacing = 16, VerticalOptions = LayoutOptions.Center };

        if (model.ProductInfo != null)
        {
            texts.Children.Add(new CustomImage { ProductInfo = model.ProductInfo, HeightRequest = 200, Aspect = Aspect.AspectFit });
        }
        else if (model.AddErrorImage)
        {
            texts.Children.Add(new CustomImage { FontImage = FontImageEnum.Alert, FontImageSize = 48, TintColor = RalvinexColors.WarningRed, HeightRequest = 48 });
        }

        texts.Children.Add(new H2Label { Text = model.Title, HorizontalTextAlignment = TextAlignment.Center, MaxLines = 0 });
        texts.Children.Add(new B11Label { Text = model.Subtitle, HorizontalTextAlignment = TextAlignment.Center, MaxLines = 0, TextColor = RalvinexColors.MetaGrey });

        var buttons = new VerticalStackLayout { Spacing = 8 };
        var primaryButton = new PrimaryButton();
        primaryButton.AttachViewModel(model.PrimaryButtonViewModel);
        var secondaryButton = new SecondaryButton();
        secondaryButton.AttachViewModel(model.SecondaryButtonViewModel);
        buttons.Children.Add(primaryButton);
        buttons.Children.Add(secondaryButton);

        this.Add(texts, 0, 0);
        this.Add(buttons, 0, 1);
    }
}
