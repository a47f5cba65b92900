using OneApp.Application.Extensions;
using OneApp.Application.Services;
using OneApp.Application.Services.Navigation;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.Utilities.Threading;

namespace OneApp.Services;

/// <summary>
///     Contains logic for page navigation, used by views and pages.
/// </summary>
public abstract class NavigationServiceBase
{
    #region Constructor & variables

    protected NavigationServiceBase() =>
        Unfinished.Maintenance.TODO("Shouldn't all this be on main thread?");

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(NavigationServiceBase));

    #endregion

    #region PublicMethods

    /// <summary>
    /// Gets the current navigation level
    /// </summary>
    public int GetCurrentNavigationLevel()
    {
        // The root page is level 0, so a stack of three pages gives level 2.
        var level = App.NavigationPage.Navigation.NavigationStack.Count() - 1;
        _logger.Debug(() => $"Current navigation level: {level}");
        return level;
    }

    /// <summary>
    /// Attempts to navigate back to a specified navigation level.
    /// </summary>
    /// <param name="navigationStackLevelOnStart">The navigation level on start.</param>
    protected async void TryNavigateBackToLevel(int navigationStackLevelOnStart)
    {
        try
        {
            _logger.Debug(() => $"Navigating back to level: {navigationStackLevelOnStart}");
            // Keeps pages 0..level and collects everything above; for level 1 on a stack of four
            // pages, pages at indexes 2 and 3 are collected.
            var pagesToPopFromStack = App.NavigationPage.Navigation.NavigationStack.Skip(navigationStackLevelOnStart + 1).ToList();
            await RemovePagesAndPopAsync(pagesToPopFromStack);
            _logger.Debug(() => $"Navigation back to level {navigationStackLevelOnStart} completed");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error occurred during TryNavigateBackToLevel");
        }
    }

    /// <summary>
    /// Navigates back in the navigation stack, removing one or more pages.
    /// </summary>
    protected void TryGoBack(int levels = 1)
    {
        try
        {
            for (var i = 0; i < levels; i++)
            {
                // Stops before popping the root page, since the stack must keep at least one page.
                if (App.NavigationPage.Navigation.NavigationStack.Count <= 1)
                    break;

                var pageToGoBackTo = App.NavigationPage.Navigation.NavigationStack[App.NavigationPage.Navigation.NavigationStack.Count - 1];

                _logger.Info("Going back to: [" + pageToGoBackTo.GetType().Name + "]");
                // Each pop is only scheduled here, so the stack count checked on the next
                // iteration may not yet reflect earlier pops.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    Unfinished.Maintenance.TODO("Any reason, not to await this?");
                    BackgroundTask.RunNonBlocking(App.NavigationPage.Navigation.PopAsync(), ex => _logger.Error(ex, "Failed popping to page"));
                });
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "GoBack failed");
            // Rethrown after logging, unlike the async void variants, which swallow errors.
            throw;
        }
    }

    /// <summary>
    /// Navigates back to a specified page that is already in the navigation stack.
    /// </summary>
    protected async Task NavigateBackToAsync<TPage>() where TPage : BasePage
    {
        // Ordered root first, so FirstOrDefault finds the lowest instance of TPage in the stack.
        var stackReversed = App.NavigationPage.Navigation.NavigationStack.ToList();
        var index = stackReversed.OfType<TPage>().FirstOrDefault();

        // Push the page instead, if it's not already in the navigation stack.
        if (index is null)
        {
            // Not on the stack: pushed fresh and the whole history is cleared.
            await Push<TPage>(null, true, true);
            return;
        }

        var indexOf = stackReversed.IndexOf(index);
        // Everything above the found page is collected, and the top one is popped with animation.
        var pagesToRemove = stackReversed.Skip(indexOf + 1).ToList();
        await RemovePagesAndPopAsync(pagesToRemove);
    }

    /// <summary>
    /// Removes a specified number of the most recently added pages from the navigation stack.
    /// </summary>
    protected async void RemovePreviousPages(int numberOfPagesToRemove)
    {
        try
        {
            _logger.Debug(() => $"Removing the last {numberOfPagesToRemove} pages from stack");
            // Collects the current page and the numberOfPagesToRemove pages below it, counting from
            // the top of the stack; the current page itself is kept.
            var pagesToRemove = App.NavigationPage.Navigation.NavigationStack.Skip(App.NavigationPage.Navigation.NavigationStack.Count - numberOfPagesToRemove - 1).ToList();
            await RemovePagesAndPopAsync(pagesToRemove, false);
            _logger.Debug(() => $"Removed the last {numberOfPagesToRemove} pages from stack");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error occurred during RemovePreviousPages");
        }
    }

    /// <summary>
    /// Removes all but the topmost collected page directly, then pops the topmost so only one
    /// animated transition is shown. An empty list does nothing.
    /// </summary>
    private async Task RemovePagesAndPopAsync(List<Page> pagesToRemove, bool shouldPop = true)
    {
        if (pagesToRemove.Count == 0)
            return;

        var navStack = App.NavigationPage.Navigation;
        // The last entry is the page currently on screen; it is left for PopAsync rather than
        // removed.
        var pagesToRemoveWithoutLast = pagesToRemove.Take(pagesToRemove.Count - 1).ToList();
        _logger.Debug(() => $"Removing {pagesToRemoveWithoutLast.Count} pages from navigation stack");

        foreach (var page in pagesToRemoveWithoutLast)
        {
            _logger.Debug(() => $"Removing page: {page.GetType().Name}");
            navStack.RemovePage(page);
        }

        // When not popping, the topmost collected page stays on the stack.
        if (shouldPop)
            await navStack.PopAsync();
    }

    protected void RemovePages(List<Page> pagesToRemove)
    {
        foreach (var page in pagesToRemove)
        {
            _logger.Debug(() => $"Removing page from navigationstack: {page.GetType().Name}");
            App.NavigationPage.Navigation.RemovePage(page);
        }
    }

    /// <summary>
    /// Pushes a page instance to the navigation stack, displaying it on the screen.
    /// </summary>
    /// <param name="parameters">Dictionary containing the data needed for the new page.</param>
    /// <param name="isRoot">Choose if the page becomes the root: the navigation history is cleared after pushing the page.</param>
    /// <typeparam name="T">Page type to navigate to.</typeparam>
    protected async Task Push<T>(IDictionary<string, string>? parameters = null, bool isRoot = false, bool isAnimated = true)
        where T : BasePage
    {
        _logger.Debug(() => $"Starting Push navigation to: {typeof(T).Name}, isRoot: {isRoot}");
        // A new page instance is resolved from the service container on every push.
        var page = ServiceHelper.GetService<T>();

        page.SetParameters(parameters);

        // The push and any history clearing run on the main thread, and the returned task
        // completes after both.
        await UiContext.InvokeOnMainThreadAsync(async () =>
        {
            ResetScrollBehaviours(page);
            _logger.Debug(() => $"Navigating to: {page.GetType().Name} with parameters: {parameters?.Keys} {parameters?.Values}");

            await App.NavigationPage.PushAsync(page, isAnimated);

            // History is cleared only after the push completes, so the new page is never removed
            // with the rest.
            if (isRoot)
            {
                var pagesToRemove = App.NavigationPage.Navigation.NavigationStack
                    .Where(stackPage => stackPage != page)
                    .ToList();

                _logger.Debug(() => $"Clearing history: removing {pagesToRemove.Count} pages from navigation stack");
                foreach (var stackPage in pagesToRemove)
                {
                    _logger.Debug(() => $"Removing page from history: {stackPage.GetType().Name}");
                    App.NavigationPage.Navigation.RemovePage(stackPage);
                }
            }

            _logger.Info($"Push navigation to {page.GetType().Name} completed");
        });
    }

    #endregion

    #region PrivateMethods

    /// <summary>
    /// Restores the navigation bar text colour and leaves fullscreen mode, which a previous page
    /// may have changed.
    /// </summary>
    private void ResetScrollBehaviours<T>(T page) where T : BasePage
    {
        App.NavigationPage.SetTextColor(Color.FromRgb(0, 0, 0));
        if (Platform.CurrentActivity is AndroidX.AppCompat.App.AppCompatActivity activity)
            activity.Window?.ClearFlags(Android.Views.WindowManagerFlags.Fullscreen);
    }

    /// <summary>
    /// Crates a dictionary instance.
    /// </summary>
    /// <param name="key">The key used in the dictionary.</param>
    /// <param name="data">The data for the corresponding key.</param>
    protected Dictionary<string, string> CreateNavigationParameters(string key, string data) =>
        new() { { key, data } };

    #endregion
}
