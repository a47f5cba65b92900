/*
 * Builds the terms and privacy page as a single stack: the illustration, a fixed introduction, a
 * description whose text comes from the page model, and a learn-more note. Only the description is
 * data-bound; the other texts are set once from string resources.
 */
using OneApp.Controls.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.Styles.Items;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.GoogleCast;
using OneApp.Strings;

namespace OneApp.Views.ProductSetup.Chromecast;

public class GoogleChromecast2TermsAndPrivacyPage : ContentArchetype
{
    public GoogleChromecast2TermsAndPrivacyPage(GoogleChromecast2TermsAndPrivacyPageModel pageModel) : base(pageModel)
    {
        PrepareUI(pageModel);
    }

    private void PrepareUI(GoogleChromecast2TermsAndPrivacyPageModel pageModel)
    {
        var watchAndListenSource = new CustomImage
        {
            LocalImage = ImageType.WatchAndListen
        };
        var intro = new LongTextB31Label()
        {
            Text = FeatureResources.GoogleCast20TermsAndPrivacyIntroduction
        };
        var description = new LongTextB31Label();
        // The same TermsAndPrivacyDescription value feeds both the displayed span text and the
        // accessibility behaviour's view-links property, so the links offered to assistive tools
        // come from the same source as the visible text.
        description.SetBinding(LongTextB31Label.SpanTextProperty, nameof(GoogleChromecast2TermsAndPrivacyPageModel.TermsAndPrivacyDescription));
        description.SetBinding(Controls.Helpers.Accessibility.AccessibilityBehaviour.ViewLinksProperty, nameof(GoogleChromecast2TermsAndPrivacyPageModel.TermsAndPrivacyDescription));

        // A zero margin leaves the stack spacing alone to place this note.
        var learnMoreLabel = new DescriptionView()
        {
            Margin = new Thickness(0),
            Text = FeatureResources.GoogleCast20TermsAndPrivacyLearnMore
        };

        Container = new StackLayout
        {
            Spacing = SharedDimens.Spacing16,
            VerticalOptions = LayoutOptions.Fill,
            Padding = new Thickness(SharedDimens.Spacing4),
            Margin = new Thickness(SharedDimens.Spacing16, 0),
            Children =
            {
                watchAndListenSource,
                intro,
                description,
                learnMoreLabel,
            }
        };
    }
}
