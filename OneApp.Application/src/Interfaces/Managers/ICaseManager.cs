/*
 * Tracks a product's charging case: finds it, exposes its BLE product and battery, and raises
 * CaseBatteryChanged with battery data that may be null.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Power;
using OneApp.SharedPlatforms.Interfaces.Product;

namespace OneApp.Application.Interfaces.Managers;

public interface ICaseManager
{
    event EventHandler<BatteryInfo?>? CaseBatteryChanged;

    BatteryInfo? CaseBattery { get; }

    IRalvinexCaseBleProduct? CaseProduct { get; }

    bool DoesProductHaveACase(IProduct? product);

    Task StartFindingCaseAsync(IProduct product);

    Task<int> ReadBatteryLevelAsync();
}
