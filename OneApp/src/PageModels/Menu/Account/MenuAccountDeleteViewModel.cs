/*
 * Confirms and requests deletion of the signed-in account. The delete button's command is guarded
 * by CanDelete, which reads the confirmation switch. While the page is loaded, the switch's
 * ValueChanged handler re-raises CanExecuteChanged so the button follows the switch. Deleting
 * calls the repository, then either shows an info notice and goes back one page or shows an error.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;

using OneApp.Cloud;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.PageHeader;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.PageHeader;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Menu.Account;

public class MenuAccountDeleteViewModel
    : ContentArchetypeViewModel
{
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<IRepository> _repository;
    private readonly IAccountManager _accountManager;
    private string _userEmail = string.Empty;

    public MenuAccountDeleteViewModel(Lazy<INavigationService> navigationService, Lazy<INotificationManager> notificationManager, Lazy<IRepository> repository, IAccountManager accountManager)
    {
        PageTitle = FeatureResources.AccountSettingsDeleteAccountTitle;
        _navigationService = navigationService;
        _notificationManager = notificationManager;
        _accountManager = accountManager;
        _repository = repository;
        // The email is read once at construction. A null account manager gives an empty string.
        _userEmail = _accountManager?.GetAccount().Email ?? string.Empty;

        BodyDescription = new BodyTextViewModel
        {
            Text = FeatureResources.AccountSettingsDeleteAccountDescription
        };

        // The switch starts off. Its description is the resource text formatted with the email,
        // falling back to an empty string when SafeFormat returns null.
        DeleteAccountSwitch = new SwitchWithDescriptionActionCellViewModel(FeatureResources.AccountSettingsDeleteAccountToggleDescription, false, (FeatureResources.AccountSettingsDeleteFlowToEmail).SafeFormat(_userEmail) ?? string.Empty)
        {
            IsMultiline = true
        };

        // DeleteAccountAsync runs only while CanDelete returns true.
        DeleteCommand = new GuardedRelayCommand(DeleteAccountAsync, CanDelete);

        FooterViewModel.UseHeroButton(FeatureResources.AccountSettingsDeleteAccountTitle, DeleteCommand);
    }

    public override bool UseBigTitle => true;

    public GuardedRelayCommand DeleteCommand { get; }

    public BodyTextViewModel BodyDescription { get; }

    public SwitchWithDescriptionActionCellViewModel DeleteAccountSwitch { get; }

    private INavigationService NavigationService => _navigationService.Value;
    private INotificationManager NotificationManager => _notificationManager.Value;
    private IRepository Repository => _repository.Value;

    protected override Task OnDerivedLoadAsync()
    {
        // Subscribed on load and removed on unload. Keeping them paired stops repeated loads from
        // stacking handlers.
        DeleteAccountSwitch.ValueChanged += SwitchValueChanged;
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        DeleteAccountSwitch.ValueChanged -= SwitchValueChanged;
        return base.OnDerivedUnloadAsync();
    }

    private void SwitchValueChanged(object sender, bool e)
    {
        // Makes the button re-query CanDelete after each toggle. Without this, it would keep the
        // enabled state it had before the toggle.
        DeleteCommand.RaiseCanExecuteChanged();
    }

    private async void DeleteAccountAsync()
    {
        // The repository reports the outcome as a boolean, and any failure takes the error branch.
        var success = await Repository.DeleteAccountAsync();

        if (success)
        {
            // On success the info notice uses a thirty-second cooldown, and the page then goes
            // back one step.
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsDeleteAccountRequestToDeleteSuccess, NotificationType.Info, CooldownDuration.ThirtySeconds));
            NavigationService.GoBack(1);
        }
        else
        {
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsDeleteAccountRequestToDeleteFail, NotificationType.Error));
        }
    }

    private bool CanDelete()
    {
        // Compares with true, so only a switch that is on enables deletion.
        return DeleteAccountSwitch.Value == true;
    }
}
