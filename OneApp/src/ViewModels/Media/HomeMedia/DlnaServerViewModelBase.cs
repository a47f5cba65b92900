/*
 * Shared base for DLNA server rows. One command runs the subclass's add or remove task against
 * DlnaServer, raises a busy flag while it runs, and shows the failure message when the task
 * returns false. Subclasses set DlnaServer and AccountCommandFailureMessage in their constructors.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Interfaces;
using OneApp.PageModels.Base;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Utilities.Extensions;

namespace OneApp.ViewModels.Media.HomeMedia;

public abstract class DlnaServerViewModelBase<TDlnaServer> : BindableViewModelBase where TDlnaServer : class
{
    #region Fields

    private readonly INotificationManager _notificationManager;
    private bool _isPerformingAccountCommand;

    #endregion

    #region Constructors

    protected DlnaServerViewModelBase(IDlnaServerManager dlnaServerManager, INotificationManager notificationManager)
    {
        DlnaServerManager = dlnaServerManager
            .ThrowIfParameterIsNull(nameof(dlnaServerManager));

        _notificationManager = notificationManager.ThrowIfParameterIsNull(nameof(notificationManager));

        // The command takes no parameter; the task always works on the DlnaServer property.
        AccountCommmand = new RelayCommand(PerformAccountAction);
    }

    #endregion

    #region Properties

    public TDlnaServer DlnaServer { get; protected set; }

    public ICommand AccountCommmand { get; }

    public bool IsPerformingAccountCommand
    {
        get => _isPerformingAccountCommand;
        set => Set(ref _isPerformingAccountCommand, value);
    }

    protected IDlnaServerManager DlnaServerManager { get; }

    protected NotificationMessage AccountCommandFailureMessage { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Runs as async void from the RelayCommand, so no caller awaits it.
    /// </summary>
    private async void PerformAccountAction()
    {
        IsPerformingAccountCommand = true;

        try
        {
            var success = await PerformAccountTaskAsync(DlnaServer);

            // A null message suppresses the notification, and only a false result triggers it.
            if (success == false && AccountCommandFailureMessage is not null)
            {
                _notificationManager.ShowNotification(AccountCommandFailureMessage);
            }
        }
        finally
        {
            // The finally block clears the busy flag whether the task succeeds, returns false or
            // throws.
            IsPerformingAccountCommand = false;
        }
    }

    protected abstract Task<bool> PerformAccountTaskAsync(TDlnaServer dlnaServer);

    #endregion
}
