/*
 * Shows snackbars one at a time from a first-in, first-out queue of view models, auto-dismissing
 * each after its duration. The pump marks a snackbar as showing, maps the model's type to a view,
 * wraps it in an overlay and, when a duration is set, waits and then dismisses. The overlay's
 * dismiss action tears down on the main thread, clears the flags and pumps again, which is what
 * advances the queue. A fresh Guid per shown snackbar keeps a late timer from dismissing a later
 * snackbar.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Services.Injection;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Controls.Views.Snackbars;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.Services;
using OneApp.Views.Snackbar;

namespace OneApp.Managers.Dialogs;

public class SnackbarManager : ISnackbarManager
{
    private readonly Queue<SnackbarBaseViewModel> _snackbarQueue = new();
    /// <summary>
    /// Holds the id of the snackbar shown most recently; each timer compares the id it captured
    /// against this.
    /// </summary>
    private Guid? _shownNotificationId;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SnackbarManager));
    private bool _isSnackbarShowing;
    /// <summary>
    /// Set only when a dismiss action exists and cleared at the end of teardown; calls in between
    /// are logged and ignored.
    /// </summary>
    private bool _isDismissing;

    public void DismissCurrentlyShownSnackbar()
    {
        if (_isDismissing)
        {
            _logger.Debug(() => "Is already dismissing currently shown snackbar.");
            return;
        }

        if (_currentShowingSnackbar?.SnackbarDismissAction != null)
        {
            _isDismissing = true;
        }
        _currentShowingSnackbar?.SnackbarDismissAction?.Invoke();
    }

    public Task DisplaySnackbarAsync(SnackbarBaseViewModel model)
    {
        _snackbarQueue.Enqueue(model);
        return ProcessSnackbarQueueAsync();
    }

    private SnackbarOverlay? _currentShowingSnackbar;

    private async Task ProcessSnackbarQueueAsync()
    {
        if (_isSnackbarShowing || _snackbarQueue.Count == 0)
        {
            return;
        }

        _isSnackbarShowing = true;
        var model = _snackbarQueue.Dequeue();
        var view = GetSnackbarView(model);
        // Model types other than the three mapped give no view; the type name is logged and
        // nothing is shown.
        if (view == null)
        {
            _logger.Error($"No snackbar view for model; modelType={model?.GetType().Name}");
            return;
        }
        view.Margin = new Thickness(SharedDimens.Spacing8, 0);
        var notificationId = Guid.NewGuid();
        _shownNotificationId = notificationId;
        CreateSnackbarAndShow(view, model);
        // A duration of zero or less starts no timer, so the snackbar stays until something
        // dismisses it.
        if (model.DurationInSeconds > 0)
        {
            await Task.Delay(TimeSpan.FromSeconds(model.DurationInSeconds));
            // Example: snackbar A (id a, 4 seconds) is dismissed by hand after 1 second and B
            // shows with id b; when A's wait ends, the id is b, so B stays.
            if (notificationId == _shownNotificationId)
            {
                DismissCurrentlyShownSnackbar();
            }
            else
            {
                _logger.Debug(() => "Did not dismiss snackbar, since another has been shown.");
            }
        }
    }

    /// <summary>
    /// The first matching type wins if a model matches more than one check.
    /// </summary>
    private SnackbarBaseView? GetSnackbarView(SnackbarBaseViewModel model)
    {
        if (model is MelteFenSimpleAlertNotificationViewModel simpleAlertModel)
        {
            var view = new MelteFenSimpleAlertSnackbarView();
            view.AttachViewModel(simpleAlertModel);
            return view;
        }
        if (model is AppSnackbarViewModel appModel)
        {
            var view = new MelteFenSnackbarView();
            view.AttachViewModel(appModel);
            return view;
        }
        if (model is ProductSnackbarViewModel productModel)
        {
            var view = new ProductSnackbarView();
            view.AttachViewModel(productModel);
            return view;
        }
        return null;
    }

    private void CreateSnackbarAndShow(SnackbarBaseView view, SnackbarBaseViewModel model)
    {
        _currentShowingSnackbar = new SnackbarOverlay(view);
        _currentShowingSnackbar.Content.Margin = new Thickness(SharedDimens.Spacing8, SharedDimens.Spacing20, SharedDimens.Spacing8, 0);
        _currentShowingSnackbar.SnackbarDismissAction = new Action(() =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Animates out only while the content still has a handler; otherwise the overlay
                // is just removed.
                if (_currentShowingSnackbar.Content?.Handler != null)
                {
                    await _currentShowingSnackbar.DismissContentAsync();
                }
                OverlayView.DialogContainer.Remove(_currentShowingSnackbar);
                _currentShowingSnackbar = null;
                _isSnackbarShowing = false;
                _isDismissing = false;
                // Pumping after the flags are cleared lets the next queued snackbar show.
                await ProcessSnackbarQueueAsync();
            });
        });
        MainThread.BeginInvokeOnMainThread(() =>
        {
            OverlayView.DialogContainer.Add(_currentShowingSnackbar);
            _currentShowingSnackbar.ShowContentAsync();
        });
    }
}
