/*
 * Lays out the permissions overview as a description, a group of switch cells for mandatory
 * permissions, an information text, a group for optional permissions and a push notification note,
 * in that order. Both groups are created in the constructor from the view model's two collections.
 * They are kept in fields so the loading and unloading hooks can reach the same instances that
 * were added to the layout.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Permissions;
using OneApp.Views.Cells;

namespace OneApp.Pages.Menu.Permissions;

public class PermissionsOverviewView: ContentArchetype
{
    private readonly PermissionsOverviewViewModel _viewModel;
    /// <summary>
    /// Unlike the other children, these two are stored because OnViewLoading and OnViewUnloading
    /// must call into these exact instances.
    /// </summary>
    private readonly GroupedActionCellsView<PermissionSwitchActionCellViewModel> _mandatoryPermissionsGroup;
    private readonly GroupedActionCellsView<PermissionSwitchActionCellViewModel> _optionalPermissionsGroup;

    public PermissionsOverviewView(PermissionsOverviewViewModel viewModel): base(viewModel)
    {
        _viewModel = viewModel;
        _mandatoryPermissionsGroup = new GroupedActionCellsView<PermissionSwitchActionCellViewModel>(_viewModel.MandatoryPermissions);
        _optionalPermissionsGroup = new GroupedActionCellsView<PermissionSwitchActionCellViewModel>(_viewModel.OptionalPermissions);
        // Runs only after both groups exist, since the layout adds the field instances.
        CreateUiElements();
    }

    protected override void OnViewLoading()
    {
        // Both groups load before the base loading hook runs.
        _mandatoryPermissionsGroup.OnLoad();
        _optionalPermissionsGroup.OnLoad();
        base.OnViewLoading();
    }

    protected override void OnViewUnloading()
    {
        // Mirrors OnViewLoading, with each group unloading before the base hook.
        _mandatoryPermissionsGroup.Unload();
        _optionalPermissionsGroup.Unload();
        base.OnViewUnloading();
    }

    private void CreateUiElements()
    {
        var contentView = new ContentView();
        {
            var stackLayout = new StackLayout();
            stackLayout.Children.Add(new BodyTextView(_viewModel.DescriptionViewModel));
            stackLayout.Children.Add(_mandatoryPermissionsGroup);
            stackLayout.Children.Add(new InformationTextView(_viewModel.MandatoryInformationTextViewModel));
            stackLayout.Children.Add(_optionalPermissionsGroup);
            stackLayout.Children.Add(new InformationTextView(_viewModel.PushNotificationInformationTextViewModel));

            contentView.Content = stackLayout;
        }
        Container = contentView;
    }
}
