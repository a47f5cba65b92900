using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.AlarmsAndTimers;
using OneApp.Dratedex.Models;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// On a Dratedex product (its stand-in on 127.0.0.17): an alarm that puts the product to standby on
/// Mondays at 07:30 is kept by the product, read back with its time and days, and deleted.
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexAlarmJobTests
{
    [Fact]
    public async Task AnAlarmIsKeptReadBackAndDeleted()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.17", "21000017");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        await app.Get<IProductDiscoveryManager>().StartOrRestartDiscoveryAsync();
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info));

        var alarm = new AlarmItem(new AlarmAction { AlarmType = AlarmTypeEnum.ZoneStandby }, true, id: (string?)null, alarmSchedule: new AlarmSchedule([DayOfWeek.Monday], 7 * 3600 + 30 * 60));
        Assert.True(await product.Alarm.AddAlarmAsync(alarm));

        var kept = Assert.Single(await product.Alarm.GetAllAlarmsAsync());
        Assert.Equal((7 * 3600 + 30 * 60, DayOfWeek.Monday), (kept.AlarmSchedule.TimeOfTheDayInSeconds, Assert.Single(kept.AlarmSchedule.Days)));

        Assert.True(await product.Alarm.DeleteAlarmAsync(kept.AlarmId ?? Guid.Empty, kept.AlarmIdAsString));
        Assert.Empty(await product.Alarm.GetAllAlarmsAsync());
    }
}
