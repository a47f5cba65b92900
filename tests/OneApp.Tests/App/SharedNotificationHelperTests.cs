using OneApp.Core.Interfaces.Managers.InAppNotificationManager;
using OneApp.Helpers.LocalNotifications;
using Xunit;

namespace OneApp.Tests.App;

public class SharedNotificationHelperTests
{
    [Fact]
    public void NotificationsAreFoundAndWithdrawnByType()
    {
        var helper = new SharedNotificationHelper();
        var type = LocalNotificationTypeEnum.SoftwareUpdate;

        helper.AddNotification(7, type);

        Assert.True(helper.HasNotificationOfType(type));
        Assert.Equal(7, helper.GetNotificationOfType(type));

        helper.RemoveNotificationOfType(type);

        Assert.False(helper.HasNotificationOfType(type));
    }
}
