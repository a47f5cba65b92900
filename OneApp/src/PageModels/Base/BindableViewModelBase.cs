using OneApp.Core.Models;
using OneApp.Logging;
using System.Collections.Generic;
using System.Windows.Input;

namespace OneApp.PageModels.Base;

/// <summary>
/// Base for view models bound to a page lifecycle: parameters arrive first, then load, later unload
/// and finalize; each step calls a virtual hook subclasses override.
/// </summary>
public abstract class BindableViewModelBase : ViewModelBase
{
    protected const int MinimumLoadingDurationInMs = 500;

    protected List<IDisposable> SubscriptionDisposables { get; } = [];

    private readonly ILogger _logger;
    private bool _isDarkMode;

    protected BindableViewModelBase()
    {
        // The logger is named after the runtime type, so log lines show the concrete subclass
        // rather than this base.
        _logger = LoggerFactory.CreateLogger(GetType().Name);
    }

    /// <summary>
    /// Specifies if the current theme uses the dark mode palette.
    /// </summary>
    public bool IsDarkMode
    {
        get => _isDarkMode;
        set
        {
            // The hook runs only when the value actually changes, so setting the same mode twice
            // does not re-apply theme work.
            if (Set(ref _isDarkMode, value))
            {
                OnIsDarkModeChanged();
            }
        }
    }

    /// <summary>
    /// Represents the command on which can be assigned a command called after onInitialized is called
    /// This is used by when the pagemodel has not logic written and just is used to load a page
    /// </summary>
    public ICommand OnInitializedCommand { get; set; }

    public async Task SetParametersAsync(IDictionary<string, string> parameters)
    {
        await OnViewInitializedAsync(parameters);
    }

    public async Task LoadAsync()
    {
        _logger.Debug(() => "LoadAsync");

        await OnLoadAsync();
    }

    public async Task UnloadAsync()
    {
        _logger.Debug(() => "UnloadAsync");

        // Subscriptions are disposed before the subclass hook runs, so OnUnloadAsync never sees
        // live subscriptions from this page.
        DisposeSubscriptions();

        await OnUnloadAsync();
    }

    public async Task ViewFinalizedAsync()
    {
        await OnViewFinalizedAsync();
    }

    protected void DisposeSubscriptions()
    {
        foreach (var disposable in SubscriptionDisposables)
        {
            // Null entries in the list are skipped rather than throwing.
            disposable?.Dispose();
        }

        // Clearing the list lets a later LoadAsync add fresh subscriptions without disposing the
        // old ones twice.
        SubscriptionDisposables.Clear();
    }

    /// <summary>
    /// Called after <see cref="OnViewInitializedAsync"/> is called, Should be overriden in any child views when they want to load when <see cref="BindableViewModelBase"/> view is created.
    /// </summary>
    protected virtual Task OnLoadAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Called when the page is hidden or out of navigation stack and should not longer be visible to user, Should be overriden in any child views when the want to dispose.
    /// </summary>
    protected virtual Task OnUnloadAsync()
    {
        return Task.CompletedTask;
    }
    protected virtual void OnIsDarkModeChanged()
    {
    }

    protected virtual Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Subclasses that override this must call base, or an assigned OnInitializedCommand is
        // never executed.
        OnInitializedCommand?.Execute(null);

        return Task.CompletedTask;
    }

    /// <summary>
    /// Called when the view associated with view model has finished loading via Shell.CurrentPageChanged event.
    /// </summary>
    protected virtual Task OnViewFinalizedAsync()
    {
        return Task.CompletedTask;
    }
}
