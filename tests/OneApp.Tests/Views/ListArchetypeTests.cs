using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.ExamplesViewModels;
using OneApp.Layouts.Archetypes.ExamplesViews;
using Xunit;

namespace OneApp.Tests.Views;

public class ListArchetypeTests
{
    private class SupportModel : ListArchetypeViewModel
    {
        public SupportModel() => ListArchetypeType = ListArchetypeTypesEnum.Groups;
    }

    private class SupportPage(ListArchetypeViewModel model) : ListArchetype(model);

    private static object? Shown(Page page) =>
        page.GetVisualTreeDescendants().OfType<CollectionView>().Single().ItemsSource;

    [Fact]
    public void APageModelThatNeverSetsTheTypeBindsItsActionList()
    {
        var model = new ListArchetypeExampleViewModel();

        Assert.Same(model.ActionList, Shown(new ListArchetypeExample(model)));
    }

    [Fact]
    public void AGroupedTypeUnderAnAppendedNameBindsTheGroupedListWithGroupHeaders()
    {
        var model = new SupportModel();

        Assert.Same(model.GroupedList, Shown(new SupportPage(model)));
        Assert.True(model.IsGrouped);
    }
}
