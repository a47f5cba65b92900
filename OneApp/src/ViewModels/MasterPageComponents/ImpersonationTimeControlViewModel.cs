/*
 * Controls a small overlay element that shows the remaining impersonation time. It is visible from
 * construction only when the authentication manager reports an impersonator, and again whenever
 * the impersonation expiry changes. It hides when the manager signals a dismissed countdown or a
 * closed overlay. Event handlers are attached on load and detached on unload, so the label and
 * visibility only follow the manager while the element is loaded.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Support;
using OneApp.Interfaces;
using OneApp.PageModels.Base;
using OneApp.PageModels.Base.ViewModels;

namespace OneApp.ViewModels.MasterPageComponents;

public class ImpersonationTimeControlViewModel : BindableViewModelBase
{
    private readonly IImpersonationManager _impersonationManager;

    private bool _isVisible;

    public LabelViewModel TimeRemaingLabelVM { get; } = new (requireFullWidth: true);

    public ImpersonationTimeControlViewModel(IImpersonationManager impersonationManager, IAuthenticationManager authenticationManager, ISheetManager sheetManager)
    {
        // Hidden by default, so users who are not impersonating never see it.
        IsVisible = false;

        if (authenticationManager.IsImpersonator)
        {
            // The remaining duration is formatted by the manager with an hour-level TimeDisplay.
            TimeRemaingLabelVM.Text = impersonationManager.DurationToString(TimeDisplay.Hour);
            IsVisible = true;
        }

        _impersonationManager = impersonationManager;

        // Each execution opens the impersonation overlay sheet for the same manager.
        ShowImpersonationSheetCommand = new RelayCommand(async () => await sheetManager.DisplayImpersonationOverlaySheetAsync(impersonationManager));
    }

    public RelayCommand ShowImpersonationSheetCommand { get; }

    public bool IsVisible
    {
        get => _isVisible;
        set => Set(ref _isVisible, value);
    }

    protected override Task OnLoadAsync()
    {
        _impersonationManager.DismissTimerCountdown += ImpersonationManagerOnDismissTimerCountdown;
        // Closing the overlay and dismissing the countdown share one handler, and both hide the
        // control.
        _impersonationManager.CloseOverlay += ImpersonationManagerOnDismissTimerCountdown;
        _impersonationManager.ImpersonationExpiryChanged += ImpersonationManagerOnImpersonationExpiryChanged;
        return base.OnLoadAsync();
    }

    protected override Task OnUnloadAsync()
    {
        _impersonationManager.DismissTimerCountdown -= ImpersonationManagerOnDismissTimerCountdown;
        _impersonationManager.CloseOverlay -= ImpersonationManagerOnDismissTimerCountdown;
        _impersonationManager.ImpersonationExpiryChanged -= ImpersonationManagerOnImpersonationExpiryChanged;
        return base.OnUnloadAsync();
    }

    private void ImpersonationManagerOnImpersonationExpiryChanged(object sender, EventArgs e)
    {
        TimeRemaingLabelVM.Text = _impersonationManager.DurationToString(TimeDisplay.Hour);
        // Any expiry change shows the control again, even after it was dismissed.
        IsVisible = true;
    }

    private void ImpersonationManagerOnDismissTimerCountdown(object sender, EventArgs e)
    {
        IsVisible = false;
    }
}
