using Microsoft.Maui.Dispatching;
using OneApp.Layouts.Archetypes;
using OneApp.Pages.Menu.Account;
using OneApp.Pages.Menu.Settings;
using OneApp.Pages.Menu.Support;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Views;

/// <summary>Pages built as navigation builds them: from the app's services, on the phone's main thread.</summary>
[Collection(AppJoin.Globals)]
public class AppPagesTests
{
    private static T OnMain<T>(Func<T> read)
    {
        T seen = default!;
        Exception? failed = null;
        ((SynchronizationContext)DispatcherProvider.Current).Send(_ =>
        {
            try { seen = read(); }
            catch (Exception e) { failed = e; }
        }, null);
        return failed == null ? seen : throw failed;
    }

    private static (object Filled, object? Shown, bool Grouped) Open<TPage>(AppJoin join, Func<ListArchetypeViewModel, object> list) where TPage : Page => OnMain(() =>
    {
        var page = join.Get<TPage>();
        var model = (ListArchetypeViewModel)page.BindingContext;
        return (list(model), page.GetVisualTreeDescendants().OfType<CollectionView>().Single().ItemsSource, model.IsGrouped);
    });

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

    [Fact]
    public void TheUpdatedTermsPageWhoseModelWantsNoBackButtonHasNone()
    {
        using var join = new AppJoin();

        Assert.False(OnMain(() => NavigationPage.GetHasBackButton(join.Get<AcceptUpdatedTermsPage>())));
    }
}
