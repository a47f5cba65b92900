/*
 * Demo page comparing two kinds of snackbar in one stack, each group under a white-on-black
 * header. The first group creates one snackbar view for each entry in the view model's
 * notification list and attaches that entry to it; if the list is empty, only the header appears.
 * The second group builds seven native notification views that share the same long text and differ
 * in their type and button labels.
 */
using OneApp.Controls.AppControls;
using OneApp.Core.Models.Messaging;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Snackbars;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsSnackbarsView : ContentArchetype
{
    private readonly StackLayout _rootStack;

    public FormsSnackbarsView(FormsSnackbarsViewModel viewModel) : base(viewModel)
    {
        _rootStack = new StackLayout();
        Container = _rootStack;

        AddFormsNotifications(viewModel);
        AddRendereredNotifications(viewModel);
    }

    private void AddFormsNotifications(FormsSnackbarsViewModel viewModel)
    {
        AddHeaderSeperator("Forms notifications");
        foreach (var notificationViewModel in viewModel.NotificationViewModels)
        {
            var formsNotification = new MelteFenSnackbarView();
            formsNotification.AttachViewModel(notificationViewModel);

            _rootStack.Children.Add(formsNotification);
        }
    }

    private void AddRendereredNotifications(FormsSnackbarsViewModel viewModel)
    {
        AddHeaderSeperator("Native renderered notifications");
        // CreateAndAddAppNotification appends the view before returning it, so properties set
        // afterwards on the returned reference still change the view already in the stack.
        CreateAndAddAppNotification(viewModel.LongText).NotificationType = NotificationType.Success;
        // Only the button text is set here, so this view keeps whatever notification type the view
        // has by default.
        CreateAndAddAppNotification(viewModel.LongText).PrimaryButtonText = viewModel.ButtonText;
        CreateAndAddAppNotification(viewModel.LongText).NotificationType = NotificationType.Error;

        var errorNoti = CreateAndAddAppNotification(viewModel.LongText);
        errorNoti.NotificationType = NotificationType.Error;
        errorNoti.PrimaryButtonText = viewModel.ButtonText;

        var warningNoti = CreateAndAddAppNotification(viewModel.LongText);
        warningNoti.NotificationType = NotificationType.Warning;
        warningNoti.PrimaryButtonText = viewModel.ButtonText;
        // Warning is the only sample given both a primary and a secondary button label, and both
        // use the same text.
        warningNoti.SecondaryButtonText = viewModel.ButtonText;

        var infoNoti = CreateAndAddAppNotification(viewModel.LongText);
        infoNoti.NotificationType = NotificationType.Information;
        infoNoti.PrimaryButtonText = viewModel.ButtonText;

        var neutralNoti = CreateAndAddAppNotification(viewModel.LongText);
        neutralNoti.NotificationType = NotificationType.Neutral;
        neutralNoti.PrimaryButtonText = viewModel.ButtonText;
    }

    private void AddHeaderSeperator(string headerTitle)
    {
        var headerSeperator = new B21Label
        {
            Text = headerTitle, TextColor = Colors.White, BackgroundColor = Colors.Black, Padding = 16
        };
        _rootStack.Children.Add(headerSeperator);
    }

    private AppNotificationView CreateAndAddAppNotification(string text)
    {
        // Fill stretches each notification to the full width of the stack.
        var appNoti = new AppNotificationView
        {
            HorizontalOptions = LayoutOptions.Fill,
            Text = text,
        };

        _rootStack.Children.Add(appNoti);

        return appNoti;
    }
}
