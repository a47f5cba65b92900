/*
 * Shows a single body text view, built from the page view model's BodyTextVM, as the whole page
 * content.
 */
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Permissions;

namespace OneApp.Pages.Menu.Permissions;

public class PushNotificationPermissionDetailsPage : ContentArchetype
{
    #region Constructors

    public PushNotificationPermissionDetailsPage(PushNotificationPermissionDetailsPageViewModel viewModel)
        : base(viewModel)
    {
        Container = new BodyTextView(viewModel.BodyTextVM);
    }

    #endregion
}
