/*
 * Registers the overlay, mini-player, tablet product list and bottom tab bar view models as
 * singletons on the dependency injection service collection, and returns the same collection so
 * more registrations can be chained.
 */
using OneApp.ViewModels.MasterPageComponents;
using OneApp.ViewModels.ProductSelect;
using Microsoft.Extensions.DependencyInjection;

namespace OneApp;

// ReSharper disable once InconsistentNaming
internal static class ViewModelSetup
{
    public static IServiceCollection SetupViewModels(this IServiceCollection services)
    {
        services
            .AddSingleton<OverlayViewModel>()
            .AddSingleton<MiniPlayerViewModel>()
            .AddSingleton<MyProductListTabletViewModel>()
            .AddSingleton<BottomTabbarViewModel>();
        return services;
    }
}
