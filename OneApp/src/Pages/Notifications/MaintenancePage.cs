using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Notifications;

namespace OneApp.Pages.Notifications;

/// <summary>
/// Maintenance notice: when it was updated and its text; the footer's button reads more.
/// </summary>
public class MaintenancePage : FixedArchetype
{
    public MaintenancePage(MaintenancePageModel model) : base(model)
    {
        var date = new DescriptionView();
        date.SetBinding(DescriptionView.TextProperty, nameof(MaintenancePageModel.DateString));
        var body = new BodyTextView();
        body.SetBinding(BodyTextView.TextProperty, nameof(MaintenancePageModel.Body));

        Container = new VerticalStackLayout { Spacing = 0, Children = { date, body } };
    }
}
