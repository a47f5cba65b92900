/*
 * Builds a fixed informational page for its page model: a description paragraph followed by a
 * smaller clarification text, both taken from string resources, stacked with 16 spacing and inset
 * by a 16 side margin.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Styles.Items;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.GoogleCast;
using OneApp.Strings;

namespace OneApp.Views.ProductSetup.Chromecast;
public class GoogleChromecast2HelpImprovePage : ContentArchetype<GoogleChromecast2HelpImprovePageModel>
{
    public GoogleChromecast2HelpImprovePage(GoogleChromecast2HelpImprovePageModel pageModel) : base(pageModel)
    {
        PrepareUI();
    }

    private void PrepareUI()
    {
        var description = new LongTextB31Label()
        {
            Text = FeatureResources.GoogleCast20HelpImproveDescription
        };
        // Its margin is set to zero so that the stack spacing alone separates it from the
        // description.
        var clarification = new DescriptionView()
        {
            Margin = new Thickness(0),
            Text = FeatureResources.GoogleCast20HelpImproveClarification
        };
        Container = new StackLayout
        {
            Spacing = SharedDimens.Spacing16,
            VerticalOptions = LayoutOptions.Fill,
            Padding = new Thickness(SharedDimens.Spacing4),
            Margin = new Thickness(SharedDimens.Spacing16, 0),
            Children =
            {
                description,
                clarification
            }
        };
    }
}
