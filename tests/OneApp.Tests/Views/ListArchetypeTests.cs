using Microsoft.Maui.Dispatching;
using OneApp.Layouts.Archetypes;
using OneApp.Pages.Menu.Settings;
using OneApp.Pages.Menu.Support;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Views;

[Collection(AppJoin.Globals)]
public class ListArchetypeTests
{
    /// <summary>Builds the page on the phone's main thread, as navigation does; the model's list and the list the page shows.</summary>
    private static (object? Filled, object? Shown, bool Grouped) Open<TPage>(AppJoin join, Func<ListArchetypeViewModel, object> list) where TPage : Page
    {
        (object?, object?, bool) seen = default;
        Exception? failed = null;
        ((SynchronizationContext)DispatcherProvider.Current).Send(_ =>
        {
            try
            {
                var page = join.Get<TPage>();
                var model = (ListArchetypeViewModel)page.BindingContext;
                seen = (list(model), page.GetVisualTreeDescendants().OfType<CollectionView>().Single().ItemsSource, model.IsGrouped);
            }
            catch (Exception e)
            {
                failed = e;
            }
        }, null);
        return failed == null ? seen : throw failed;
    }

    [Fact]
    public void TheCallUsAndSettingsPagesShowTheListTheirModelsFill()
    {
        using var join = new AppJoin();

        var callUs = Open<MenuCallUsPage>(join, m => m.GroupedList);
        var settings = Open<MenuSettingsView>(join, m => m.ActionList);

        Assert.Same(callUs.Filled, callUs.Shown);
        Assert.True(callUs.Grouped);
        Assert.Same(settings.Filled, settings.Shown);
        Assert.False(settings.Grouped);
    }
}
