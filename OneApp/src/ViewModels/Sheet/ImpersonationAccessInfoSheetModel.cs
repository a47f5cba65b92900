/*
 * Backs a sheet that shows an active impersonation session: the remaining duration and the
 * customer's name and email, all read from the impersonation manager. Labels are filled on load,
 * and the duration label is kept current by subscribing to the manager's expiry event between load
 * and unload. The primary button dismisses the countdown, and the secondary button ends access by
 * logging the impersonator out.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models.Support;
using OneApp.PageModels.Base;
using OneApp.Strings;

namespace OneApp.ViewModels.Sheet;

public class ImpersonationAccessInfoSheetModel : BindableViewModelBase
{
    private IImpersonationManager _impersonationManager;

    public ImpersonationAccessInfoSheetModel(IImpersonationManager impersonationManager)
    {
        _impersonationManager = impersonationManager;
        ButtonContainerViewModel.UsePrimaryButton(FeatureResources.ImpersonationOverlayButtonHideCountdown, new RelayCommand(HideCountdown));
        ButtonContainerViewModel.UseSecondaryButton(FeatureResources.ImpersonationOverlayButtonEndAccess, new RelayCommand(EndAccessAsync));
    }

    public BaseButtonContainerViewModel ButtonContainerViewModel { get; } = new();
    public LabelViewModel DurationLabelVM { get; } = new(true);
    public LabelViewModel CustomerNameLabelVM { get; } = new(true);
    public LabelViewModel CustomerEmailLabelVM { get; } = new(true);

    protected override Task OnLoadAsync()
    {
        // The handler is attached before the first read so that an expiry change during load still
        // refreshes the label. It must be detached in OnUnloadAsync, or the manager keeps this
        // sheet reachable.
        _impersonationManager.ImpersonationExpiryChanged += ImpersonationManager_ImpersonationExpiryChanged;
        DurationLabelVM.Text = _impersonationManager.DurationToString(TimeDisplay.Long);
        CustomerNameLabelVM.Text = _impersonationManager.CustomerName;
        CustomerEmailLabelVM.Text = _impersonationManager.CustomerEmail;
        return base.OnLoadAsync();
    }

    protected override Task OnUnloadAsync()
    {
        _impersonationManager.ImpersonationExpiryChanged -= ImpersonationManager_ImpersonationExpiryChanged;
        return base.OnUnloadAsync();
    }

    private void ImpersonationManager_ImpersonationExpiryChanged(object sender, EventArgs e)
    {
        // The whole duration string is recomputed from the manager on each expiry change, in the
        // long display format.
        DurationLabelVM.Text = _impersonationManager.DurationToString(TimeDisplay.Long);
    }

    private async void EndAccessAsync()
    {
        // Passes true to the manager's impersonator logout. The method is async void, so the
        // button command returns before the logout finishes.
        await _impersonationManager.LogOutAsImpersonatorAsync(true);
    }

    private void RequestExtend()
    {
    }

    private void SendReport()
    {
    }

    private void HideCountdown()
    {
        // Only raises the manager's dismiss signal; this sheet changes no state of its own.
        _impersonationManager.RaiseDismissTimerCountdown();
    }
}
