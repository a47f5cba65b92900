using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Messaging;
using OneApp.Styles;

namespace OneApp.Controls.AppControls;

/// <summary>
/// Inline notification card: its text and, for each button text given (primary, secondary), a button under it.
/// </summary>
public class AppNotificationView : Border
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(AppNotificationView), default(string));

    public static readonly BindableProperty NotificationTypeProperty =
        BindableProperty.Create(nameof(NotificationType), typeof(NotificationType), typeof(AppNotificationView), default(NotificationType));

    public static readonly BindableProperty PrimaryButtonTextProperty =
        BindableProperty.Create(nameof(PrimaryButtonText), typeof(string), typeof(AppNotificationView), default(string));

    public static readonly BindableProperty SecondaryButtonTextProperty =
        BindableProperty.Create(nameof(SecondaryButtonText), typeof(string), typeof(AppNotificationView), default(string));

    public AppNotificationView()
    {
        Padding = 16;
        Margin = new Thickness(8, 4);
        StrokeThickness = 0;
        StrokeShape = new RoundRectangle { CornerRadius = 16 };
        BackgroundColor = RalvinexColors.ActionGrey;

        var label = new B21Label { TextColor = RalvinexColors.RalvinexBlack, MaxLines = 0 };
        label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));

        var button = new Button { HorizontalOptions = LayoutOptions.Start };
        button.SetBinding(Button.TextProperty, new Binding(nameof(PrimaryButtonText), source: this));
        button.SetBinding(IsVisibleProperty, new Binding(nameof(PrimaryButtonText), source: this, converter: new IsStringNotNullOrEmptyConverter()));

        var secondaryButton = new Button { HorizontalOptions = LayoutOptions.Start };
        secondaryButton.SetBinding(Button.TextProperty, new Binding(nameof(SecondaryButtonText), source: this));
        secondaryButton.SetBinding(IsVisibleProperty, new Binding(nameof(SecondaryButtonText), source: this, converter: new IsStringNotNullOrEmptyConverter()));

        Content = new VerticalStackLayout { Spacing = 8, Children = { label, button, secondaryButton } };
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public NotificationType NotificationType
    {
        get => (NotificationType)GetValue(NotificationTypeProperty);
        set => SetValue(NotificationTypeProperty, value);
    }

    public string PrimaryButtonText
    {
        get => (string)GetValue(PrimaryButtonTextProperty);
        set => SetValue(PrimaryButtonTextProperty, value);
    }

    public string SecondaryButtonText
    {
        get => (string)GetValue(SecondaryButtonTextProperty);
        set => SetValue(SecondaryButtonTextProperty, value);
    }
}
