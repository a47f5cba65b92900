using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Notifications;

namespace OneApp.Pages.Notifications;

/// <summary>
/// Notification centre: a row a feed item (its header and message; tapping it runs the item's
/// TapCommand with the item), or the empty view when the feed is empty.
/// </summary>
public class NotificationCenterPage : FixedArchetype
{
    public NotificationCenterPage(NotificationCenterPageModel model) : base(model)
    {
        var feed = new VerticalStackLayout { Spacing = 16, Padding = new Thickness(16, 0) };
        feed.SetBinding(IsVisibleProperty, nameof(NotificationCenterPageModel.HasFeedItems));
        BindableLayout.SetItemsSource(feed, model.Notifications);
        BindableLayout.SetItemTemplate(feed, new DataTemplate(() =>
        {
            var header = new B11Label { MaxLines = 0 };
            header.SetBinding(Label.TextProperty, nameof(PersonalizedFeed.Header));
            var message = new B21Label { MaxLines = 0 };
            message.SetBinding(Label.TextProperty, nameof(PersonalizedFeed.Message));

            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PersonalizedFeed.TapCommand));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            var row = new VerticalStackLayout { Children = { header, message } };
            row.GestureRecognizers.Add(tap);
            return row;
        }));

        var emptyTitle = new B11Label { Text = model.EmptyViewTitle, MaxLines = 0, HorizontalTextAlignment = TextAlignment.Center };
        var emptySubtitle = new B21Label { Text = model.EmptyViewSubtitle, MaxLines = 0, HorizontalTextAlignment = TextAlignment.Center };
        var empty = new VerticalStackLayout { Spacing = 8, Padding = new Thickness(16, 0), VerticalOptions = LayoutOptions.Center, Children = { emptyTitle, emptySubtitle } };
        empty.SetBinding(IsVisibleProperty, new Binding(nameof(NotificationCenterPageModel.HasFeedItems), converter: new InvertedBoolConverter()));

        var container = new Grid();
        container.Children.Add(new ScrollView { Content = feed });
        container.Children.Add(empty);
        Container = container;
    }
}
