/*
 * Builds the body of the image content example: a grey top area, then a "General" section header
 * above a stack of action cells bound to the view model's list.
 */
using OneApp.Controls.Views.GestureRecognizers;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes.ExamplesViewModels;

namespace OneApp.Layouts.Archetypes.ExamplesViews;

/// <summary>
/// This class is a usage example only. It uses the "ImageContentArchetype" with the "ImageContentArchetypeExampleViewModel" view model.
/// </summary>
public class ImageContentArchetypeExample : ImageContentArchetype
{
    public ImageContentArchetypeExample(ImageContentArchetypeExampleViewModel pageModel)
        :base(pageModel,true)
    {
        // Gives the top area a highlight grey background.
        TopContent.BackgroundColor = Styles.RalvinexColors.HighlightGrey;

        // InputTransparent lets touches pass through this layout. With MAUI's default cascading,
        // they also pass through its cells.
        var customListLayout = new StackLayout { Spacing = 0, InputTransparent = true };
        // Each item gets one CommandActionCell, and that item becomes the cell's BindingContext.
        BindableLayout.SetItemTemplate(customListLayout, new DataTemplate(typeof(CommandActionCell)));
        BindableLayout.SetItemsSource(customListLayout, pageModel.ActionCells);

        // Spacing 0 keeps the section header and the list flush against each other.
        var sectionsStackLayout = new StackLayout { Spacing = 0 };
        sectionsStackLayout.Children.Add(new SectionHeaderView { SubTitle = "General" });
        sectionsStackLayout.Children.Add(customListLayout);

        Container = sectionsStackLayout;
    }
}
