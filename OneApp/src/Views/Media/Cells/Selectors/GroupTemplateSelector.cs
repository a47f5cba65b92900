/*
 * Builds one template per group: a header bound to the group, a zero-spacing bindable stack
 * listing the group's rows through the list item selector, then a 40-high spacer.
 */
using OneApp.ViewModels.Media;

namespace OneApp.Views.Media.Cells.Selectors;

public class GroupTemplateSelector : DataTemplateSelector
{
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        var groupStack = new StackLayout();

        // The item must be a MediaDetailsGroup, since this cast and the one below throw for any
        // other type.
        var headerView = new MediaDetailsGroupHeaderView()
        {
            BindingContext = (MediaDetailsGroup)item
        };

        groupStack.Children.Add(headerView);

        var dataTemplateList = new MediaListItemDataTemplateSelector();

        var groupList = new StackLayout()
        {
            Spacing = 0
        };

        // The group itself is the items source, so its own elements become the rows.
        BindableLayout.SetItemsSource(groupList, (MediaDetailsGroup)item);
        BindableLayout.SetItemTemplateSelector(groupList, dataTemplateList);

        groupStack.Children.Add(groupList);

        var spacerView = new ContentView { HeightRequest = 40 };

        groupStack.Children.Add(spacerView);

        // The stack is built before the template, and the factory hands back that same instance on
        // every call.
        return new DataTemplate(() => groupStack);
    }
}
