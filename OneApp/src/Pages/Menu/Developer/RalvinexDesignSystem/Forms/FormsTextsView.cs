/*
 * Demo page that lists fifteen text component samples in one zero-spacing stack: headlines, body
 * texts, section headers, a description and bulleted lists. Most samples take their strings from
 * the view model. Several section headers and bulleted-list headers reuse the same strings with
 * different property combinations to show each variant. Every sample goes through AddView, which
 * places a divider above it.
 */
using OneApp.Controls.ViewModels.Text;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Text;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;
using Color = Microsoft.Maui.Graphics.Color;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsTextsView : ContentArchetype
{
    private readonly StackLayout _rootStack;

    public FormsTextsView(FormsTextsViewModel viewModel)
        : base(viewModel)
    {
        _rootStack = new StackLayout {Spacing = 0};
        Container = _rootStack;

        var headlineView = new HeadlineView {Text = viewModel.Headline};
        AddView(headlineView);

        // The nested initializers set Text on HeadlineVM and MetaHeadlineVM objects the new view
        // model already holds instead of creating them, so both must be non-null after
        // construction or this line throws NullReferenceException.
        var ralvinexHeadlineView = new RalvinexHeadline(new RalvinexHeadlineViewModel
            {HeadlineVM = {Text = "Headline"}, MetaHeadlineVM = {Text = "Meta headline text"}});
        AddView(ralvinexHeadlineView);

        var lowSpacingHeadline = new HeadlineView {LowSpacing = true, Text = viewModel.HeadlineLowSpacing};
        AddView(lowSpacingHeadline);

        var bodyText = new BodyTextView {Text = viewModel.BodyText};
        AddView(bodyText);

        // This body text gets its content from a view model passed to the constructor instead of
        // from the Text property.
        var bodyWithVmText = new BodyTextView(viewModel.BodyTextVM);
        AddView(bodyWithVmText);

        var bodyWithMetaText = new BodyTextView {Text = viewModel.BodyText, MetaText = viewModel.BodyMetaText};
        AddView(bodyWithMetaText);

        var sectionHeader = new SectionHeaderView {Title = viewModel.SectionHeaderText};
        AddView(sectionHeader);

        var sectionHeaderWithFontImage = new SectionHeaderView
            {SubTitle = viewModel.SectionHeaderSubtitleText, FontImage = viewModel.SectionHeaderImage};
        AddView(sectionHeaderWithFontImage);

        var sectionHeaderWithSubTitle = new SectionHeaderView {SubTitle = viewModel.SectionHeaderSubtitleText};
        AddView(sectionHeaderWithSubTitle);

        var sectionHeaderWithSubTitleAndTitle = new SectionHeaderView
        {
            Title = viewModel.SectionHeaderText, SubTitle = viewModel.SectionHeaderSubtitleText
        };
        AddView(sectionHeaderWithSubTitleAndTitle);

        var sectionHeaderWithFontImageSubTitleAndTitle = new SectionHeaderView
        {
            Title = viewModel.SectionHeaderText,
            SubTitle = viewModel.SectionHeaderSubtitleText,
            FontImage = viewModel.SectionHeaderImage
        };
        AddView(sectionHeaderWithFontImageSubTitleAndTitle);

        var description = new DescriptionView {Text = viewModel.ActionDescription};
        AddView(description);

        var bulletedList = new BulletListView {Text = viewModel.BulletText};
        AddView(bulletedList);

        var bulletedListHeader = new BulletedListHeaderView
            {HeaderText = viewModel.HeaderBulletList, SubHeaderText = viewModel.SubHeaderBulletList};
        AddView(bulletedListHeader);

        // Same texts as the previous header, with IsNewUpdate set to true to show the new-update
        // variant.
        var bulletedListHeaderNew = new BulletedListHeaderView
        {
            IsNewUpdate = true, HeaderText = viewModel.HeaderBulletList, SubHeaderText = viewModel.SubHeaderBulletList
        };
        AddView(bulletedListHeaderNew);
    }

    private void AddView(View view)
    {
        // A 1-unit black BoxView goes in before each view, so with zero stack spacing each sample
        // sits directly under a divider line; fifteen samples give thirty children, and the first
        // child is a divider.
        _rootStack.Children.Add(new BoxView {HeightRequest = 1, HorizontalOptions = LayoutOptions.Fill, BackgroundColor = Colors.Black});
        _rootStack.Children.Add(view);
    }
}
