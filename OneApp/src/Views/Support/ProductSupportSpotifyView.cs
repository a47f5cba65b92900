/*
 * Builds a support page that lists each entry of the page model's information list as an action
 * title above a formatted description, followed by a tappable icon. Tapping the icon runs the
 * model's app-opening command. A learn-more link inside each description runs the model's URL
 * command. The finished stack is assigned as the archetype's container.
 */
using OneApp.Layouts.Archetypes;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.PageModels.Features.ProductSetup.Support;
using OneApp.ViewModels.Cells;
using OneApp.Styles;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace OneApp.Views.Support;

public class ProductSupportSpotifyView : ContentArchetype
{
    private readonly ProductSupportSpotifyPageModel _pageModel;

    public ProductSupportSpotifyView(ProductSupportSpotifyPageModel pageModel)
        : base(pageModel)
    {
        _pageModel = pageModel;
        PrepareUI();
    }

    private void PrepareUI()
    {
        var parentLayout = new StackLayout()
        {
            Margin = new Thickness(SharedDimens.Spacing20, SharedDimens.Spacing20, SharedDimens.Spacing20, SharedDimens.Spacing20)
        };

        // Add each list item
        foreach (var list in _pageModel.InformationList)
        {
            var item = ItemView(list.Action, list.Description);
            parentLayout.Children.Add(item);
        }

        // Add the Spotify image
        var imageView = new CustomImage()
        {
            LocalImage = ImageType.SpotifyOutlined,
            TintColor = RalvinexColors.RalvinexBlack,
        };

        // Only the icon is tappable. The text items respond only through the links inside their
        // descriptions.
        var tapGestureRecognizer = new TapGestureRecognizer()
        {
            Command = _pageModel.OpenSpotifyAppCommand
        };

        imageView.GestureRecognizers.Add(tapGestureRecognizer);
        imageView.Margin = new Thickness(SharedDimens.LeftAndRightSpotifyIconPadding, SharedDimens.TopAndBottomSpotifyIconPadding);

        parentLayout.Children.Add(imageView);
        // Assigned once every child has been added.
        Container = parentLayout;
    }

    private View ItemView(string actionText, FormattedText descriptionText)
    {
        var actionLabel = new B12Label
        {
            Text = actionText,
            Margin = new Thickness(0, SharedDimens.Spacing4, 0, SharedDimens.Spacing16),
            MaxLines = 0
        };

        // The description text is cleaned first: quot tags become quotes and break keywords become
        // new lines. The learn-more link tag is then turned into a link that runs the URL command
        // and is shown in the link color.
        var textLabel = new B11Label
        {
            MaxLines = 0,
            LineBreakMode = LineBreakMode.WordWrap,
            SpanText = new FormattedText(descriptionText.Text.ReplaceQuotTagWithQuote().ReplaceBreakKeywordsWithNewLines()).SetLink(StringExtensions.LearnMoreLinkTag, _pageModel.OpenSpotifyUrlCommand, RalvinexColorsExtensions.ConvertToSystemColor(OneApp.Styles.RalvinexColors.SpotifyLinkColor))
        };

        var verticalStackLayout = new StackLayout();
        verticalStackLayout.Children.Add(actionLabel);
        verticalStackLayout.Children.Add(textLabel);

        return verticalStackLayout;
    }
}
