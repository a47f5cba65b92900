using OneApp.Core.Models.Messaging;
using OneApp.Services;
using Xunit;

namespace OneApp.Tests.App;

public class TinyMessengerHubTests
{
    [Fact]
    public void MessagesReachTheSubscribersOfTheirTypeThatTheFilterLetsThroughUntilTheyUnsubscribe()
    {
        var hub = new TinyMessengerHub();
        var signedIn = new List<string>();
        var demoOnly = new List<string>();
        var signedOut = 0;
        var token = hub.Subscribe<SignedInMessage>(message => signedIn.Add(message.Email));
        hub.Subscribe<SignedInMessage>(message => demoOnly.Add(message.Email), message => message.Email.EndsWith("@demo.example"));
        hub.Subscribe<SignedOutMessage>(_ => signedOut++);

        hub.Publish(new SignedInMessage { Email = "a@vendor.example" });
        hub.Publish(new SignedInMessage { Email = "b@demo.example" });
        hub.Unsubscribe(token);
        hub.Publish(new SignedInMessage { Email = "c@vendor.example" });

        Assert.Equal(new[] { "a@vendor.example", "b@demo.example" }, signedIn);
        Assert.Equal(new[] { "b@demo.example", }, demoOnly);
        Assert.Equal(0, signedOut);
    }

    [Fact]
    public void AFailingSubscriberDoesNotStopDeliveryToTheOthers()
    {
        var hub = new TinyMessengerHub();
        var delivered = 0;
        hub.Subscribe<SignedOutMessage>(_ => throw new InvalidOperationException());
        hub.Subscribe<SignedOutMessage>(_ => delivered++);

        hub.Publish(new SignedOutMessage());

        Assert.Equal(1, delivered);
    }

    [Fact]
    public void DisposingTheTokenEndsTheSubscription()
    {
        var hub = new TinyMessengerHub();
        var delivered = 0;
        var token = hub.Subscribe<SignedOutMessage>(_ => delivered++);

        token.Dispose();
        hub.Publish(new SignedOutMessage());

        Assert.Equal(0, delivered);
    }
}
