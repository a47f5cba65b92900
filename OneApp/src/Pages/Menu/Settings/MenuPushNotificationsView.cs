/*
 * Builds the push notification settings page as a fixed vertical sequence: a description, a status
 * cell with its description, an offers header and text, and an accept-to-receive checkbox with its
 * description. Each view comes from its own factory method and reads one view model property.
 * Texts are assigned once rather than bound, while the status cell and the checkbox take their
 * view models as binding context. When the app returns to the foreground on iOS, the view model
 * determines the permission state again.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Settings;

namespace OneApp.Pages.Menu.Settings;

public class MenuPushNotificationsView : ContentArchetype
{
    private readonly MenuPushNotificationsViewModel _viewModel;

    public MenuPushNotificationsView(MenuPushNotificationsViewModel viewModel)
        : base(viewModel)
    {
        _viewModel = viewModel;
        InitializeContent();
    }

    private void InitializeContent()
    {
        var designStack = new StackLayout { Spacing = 0, Orientation = StackOrientation.Vertical };

        designStack.Children.Add(CreateDescriptionTextView());
        designStack.Children.Add(CreatePushNotificationStatusActionCell());
        designStack.Children.Add(CreatePushNotificationStatusDescriptionView());
        designStack.Children.Add(CreateOffersSectionHeader());
        designStack.Children.Add(CreateOffersDescriptionTextView());
        designStack.Children.Add(CreateAcceptToReceiveCheckbox());
        designStack.Children.Add(CreateAcceptToReceiveDescriptionView());

        // Children appear top to bottom in the order they were added above.
        Container = designStack;
    }

    private BodyTextView CreateDescriptionTextView()
    {
        return new BodyTextView { Text = _viewModel.Description };
    }

    private CommandActionCell CreatePushNotificationStatusActionCell()
    {
        return new CommandActionCell { BindingContext = _viewModel.PushNotificationStatus };
    }

    private DescriptionView CreatePushNotificationStatusDescriptionView()
    {
        return new DescriptionView { Text = _viewModel.PushNotifcationStatusDescription };
    }

    private SectionHeaderView CreateOffersSectionHeader()
    {
        return new SectionHeaderView { SubTitle = _viewModel.OffersTitle };
    }

    private BodyTextView CreateOffersDescriptionTextView()
    {
        return new BodyTextView { Text = _viewModel.OffersDescription };
    }

    private CheckboxActionCell CreateAcceptToReceiveCheckbox()
    {
        return new CheckboxActionCell { BindingContext = _viewModel.AcceptToReceiveCheckbox };
    }

    private DescriptionView CreateAcceptToReceiveDescriptionView()
    {
        // This view sets SpanText, whereas the status description sets Text.
        return new DescriptionView { SpanText = _viewModel.AcceptToReceiveDescription };
    }

    protected override void OnEnteringForeground_iOSOnly()
    {
        // This override does not call the base method, so the only work done here is the view
        // model's permission check.
        _viewModel.DeteriminePermissionState();
    }
}
