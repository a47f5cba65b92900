using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using Xunit;

namespace OneApp.Tests.Jobs;

/// <summary>The signed-in user's personal feed, read and then dismissed.</summary>
[Collection(AppJoin.Globals)]
public class PersonalFeedTests
{
    [Fact]
    public async Task AReadItemLeavesTheUnreadFeedAndADismissedOneTheWholeFeed()
    {
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var feed = app.Get<INotificationManager>();

        var item = Assert.Single(await feed.GetFeedAsync(skipRead: true));
        Assert.True(await feed.ReadFeedAsync(item.FeedItemId));
        Assert.Empty(await feed.GetFeedAsync(skipRead: true));
        Assert.Equal(item.FeedItemId, Assert.Single(await feed.GetFeedAsync(skipRead: false)).FeedItemId);

        Assert.True(await feed.DismissedFeedItemAsync(item.FeedItemId));
        Assert.Empty(await feed.GetFeedAsync(skipRead: false));
    }
}
