using OneApp.Core.Models.Product.AlarmsAndTimers;
using OneApp.Core.Models.Product.Media;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>The user sets a weekday alarm on the Mozart product, turns it off, and deletes it.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class AlarmTests
{
    [Fact]
    public async Task AnAlarmIsKeptOnTheProductUntilDeleted()
    {
        using var job = new MozartJob();
        var alarms = (await job.ConnectAsync()).Alarm;

        var tone = (await alarms.GetAllAlarmTonesAsync())[0].Value;
        var schedule = new AlarmSchedule([DayOfWeek.Monday, DayOfWeek.Friday], 7 * 3600);
        Assert.True(await alarms.AddAlarmAsync(new AlarmItem(new AlarmAction(tone, 0, AlarmTypeEnum.Tone, 30, MusicProviderTypesEnum.Unknown), true, true, (Guid?)null, "Work", schedule)));

        var alarm = Assert.Single(await alarms.GetAllAlarmsAsync());
        Assert.Equal(("Work", 7 * 3600, true), (alarm.AlarmLabel, alarm.AlarmSchedule.TimeOfTheDayInSeconds, alarm.Enabled));
        Assert.True(await alarms.DisableAlarmAsync(alarm.AlarmId!.Value));
        Assert.False((await alarms.GetAlarmAsync(alarm.AlarmId.Value)).Enabled);
        Assert.True(await alarms.DeleteAlarmAsync(alarm.AlarmId.Value));
        Assert.Empty(await alarms.GetAllAlarmsAsync());
    }

    /// <summary>An alarm set without days (the add path sends them as null) is listed and read back.</summary>
    [Fact]
    public async Task AnAlarmWithoutDaysIsListedAndReadBack()
    {
        using var job = new MozartJob();
        var alarms = (await job.ConnectAsync()).Alarm;

        var tone = (await alarms.GetAllAlarmTonesAsync())[0].Value;
        Assert.True(await alarms.AddAlarmAsync(new AlarmItem(new AlarmAction(tone, 0, AlarmTypeEnum.Tone, 30, MusicProviderTypesEnum.Unknown), false, true, (Guid?)null, "Once", new AlarmSchedule(null, 7 * 3600))));

        var alarm = Assert.Single(await alarms.GetAllAlarmsAsync());
        Assert.Equal("Once", (await alarms.GetAlarmAsync(alarm.AlarmId!.Value)).AlarmLabel);
    }
}
