/*
 * Builds the automatic on/off settings page by appending views, in a fixed top-to-bottom order, to
 * the root stack layout inherited from the base page. The constructor stores the view model and
 * then builds the content, so each builder can read the view model's child view models. Two views
 * react to state: the timer description fades when the timer command is disabled, and the update
 * notice appears only while a software update is required.
 */
using CommunityToolkit.Maui.Converters;

using OneApp.Controls.Views.Dialogs;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.ViewModels.ProductControl.HeadsetControls.AutomaticOnOff;

using Resources = OneApp.Strings.FeatureResources;

namespace OneApp.Views.ProductControl.HeadsetControls.AutomaticOnOff;

public class SyrotecProductHeadphonesAutoOnOffSettingsPage : ProductAutoOnOffSettingsPageBase
{
    private readonly SyrotecProductHeadphonesAutoOnOffSettingsPageViewModel _pageViewModel;

    /// <summary>
    /// Constructor
    /// </summary>
    public SyrotecProductHeadphonesAutoOnOffSettingsPage(SyrotecProductHeadphonesAutoOnOffSettingsPageViewModel pageViewModel) : base(pageViewModel)
    {
        // Must be assigned before AddContentToStackLayout runs, because every builder below reads
        // this field.
        _pageViewModel = pageViewModel;
        AddContentToStackLayout();
    }

    private void AddContentToStackLayout()
    {
        // The order of these calls is the order on screen: update notice, header, switches and
        // timer cell, then the timer's description under its cell.
        RootStackLayout.Children.Add(CreateRequiresSwUpdateNotificationView());
        RootStackLayout.Children.Add(CreateContentHeader());        
        RootStackLayout.Children.Add(new SwitchActionCell(_pageViewModel.AutoOnOffSwitchViewModel));
        RootStackLayout.Children.Add(new CommandActionCell(_pageViewModel.AutoOnOffTimerCommandViewModel));
        RootStackLayout.Children.Add(CreateTimerDescriptionView());
        RootStackLayout.Children.Add(new SwitchWithDescriptionActionCell(_pageViewModel.AutomaticPlayAndPauseSwitchViewModel));
        RootStackLayout.Children.Add(new SwitchWithDescriptionActionCell(_pageViewModel.StandbySwitchViewModel));
    }

    private View CreateContentHeader()
    {
        return new SectionHeaderView
        {
            SubTitle = OneApp.Strings.FeatureResources.AutomaticBehaviourLabel
        };
    }
    
    private View CreateTimerDescriptionView()
    {
        var descriptionView = new DescriptionView() { Text = OneApp.Strings.FeatureResources.AutomaticOnOffDescription };
        // Binding to the timer command's view model, not the page's, lets the description follow
        // that cell's enabled state.
        descriptionView.BindingContext = _pageViewModel.AutoOnOffTimerCommandViewModel;

        // Example: IsEnabled true gives opacity 1.0; false gives 0.3, so the text dims along with
        // the disabled timer cell.
        descriptionView.SetBinding(OpacityProperty, nameof(_pageViewModel.AutoOnOffTimerCommandViewModel.IsEnabled),
            converter: new BoolToObjectConverter
            {
                TrueObject = 1.0,
                FalseObject = 0.3
            });
        return descriptionView;
    }

    private View CreateRequiresSwUpdateNotificationView()
    {
        var requiresUpdateDialog = new MelteFenDialogView { Margin = new Thickness(16, 0) };
        requiresUpdateDialog.AttachViewModel(_pageViewModel.RequiresUpdateNotificationViewModel);
        // Visibility is bound on this wrapper, and the path resolves against the wrapper's
        // inherited binding context, while the dialog keeps its own attached view model.
        var result = new ContentView { Content = requiresUpdateDialog };
        result.SetBinding(IsVisibleProperty, nameof(_pageViewModel.RequiresSoftwareUpdate));
        return result;
    }

}
