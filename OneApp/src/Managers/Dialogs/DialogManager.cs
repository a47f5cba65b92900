/*
 * Shows modal dialogs one at a time from a first-in, first-out queue, and shows error views at
 * once outside that queue. Each display method builds its view, attaches the model, enqueues the
 * pair and pumps the queue. The pump dequeues only while no queued dialog is showing, and each
 * dialog's dismiss action tears it down on the main thread, clears that flag and pumps again,
 * which advances the queue. _currentShowingDialog tracks the most recently shown overlay so
 * DismissAsync can run its dismiss action.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Services.Injection;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Dialogs;
using OneApp.Core.Models.Messaging;
using OneApp.Interfaces;
using OneApp.Pages;
using OneApp.Services;
using OneApp.SharedPortableAudio.Connection;
using OneApp.Strings;
using OneApp.Views.Dialogs;

namespace OneApp.Managers.Dialogs;

public class DialogManager : IDialogManager
{
    /// <summary>
    /// Views are built and bound when a dialog is requested, not when it is dequeued.
    /// </summary>
    private readonly Queue<(DialogBaseViewModel, DialogBaseView)> _dialogQueue = new Queue<(DialogBaseViewModel, DialogBaseView)>();
    /// <summary>
    /// True from dequeue until the dialog's teardown finishes; error views never set or clear it.
    /// </summary>
    private bool _isDialogShowing;
    private OverlayBase? _currentShowingDialog;

    public async Task DisplayNofiticationAsDialogAsync(AppDialogViewModel model)
    {
        var dialogBaseView = new MelteFenDialogView();
        dialogBaseView.AttachViewModel(model);
        _dialogQueue.Enqueue((model, dialogBaseView));
        await ProcessSnackbarQueueAsync();
    }

    public async Task DisplayAlertNofiticationAsDialogAsync(AppDialogViewModel model)
    {
        var dialogBaseView = new MelteFenAlertDialogView();
        dialogBaseView.AttachViewModel(model);
        _dialogQueue.Enqueue((model, dialogBaseView));
        await ProcessSnackbarQueueAsync();
    }

    public async Task DisplayHeroNofiticationAsDialogAsync(HeroDialogViewModel model)
    {
        var dialog = new HeroDialogView();
        dialog.AttachViewModel(model);
        _dialogQueue.Enqueue((model, dialog));
        await ProcessSnackbarQueueAsync();
    }

    /// <summary>
    /// Not queued: the error view is shown at once, even over a queued dialog. Dismissing it hands
    /// the showing slot back to a dialog still beneath it and lets the queue run on.
    /// </summary>
    public void DisplayErrorView(ErrorMessageModel model)
    {
        var dialog = new ErrorDialogOverlay();
        var view = new ErrorMessageView(model);
        // Captured before _currentShowingDialog is replaced further down, so dismissing the error
        // view can restore what was showing beneath it.
        var previousDialog = _currentShowingDialog;

        model.DismissAction = new Action(() =>
        {
            // IsDismiseed is set before the teardown is posted, so a second invocation, for
            // example from DismissAsync and the view's own button, does nothing.
            if (dialog?.IsDismiseed == false)
            {
                dialog.IsDismiseed = true;
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await dialog.DismissContentAsync(false);
                    OverlayView.DialogContainer.Remove(dialog);
                    // Only reclaims the slot if nothing newer has taken it since this error view
                    // appeared.
                    if (_currentShowingDialog == dialog)
                    {
                        // Restores the earlier overlay only if it is a dialog or error overlay
                        // that is still not dismissed; otherwise nothing is tracked.
                        _currentShowingDialog = previousDialog is DialogOverlay { IsDismiseed: false } or ErrorDialogOverlay { IsDismiseed: false } ? previousDialog : null;
                    }
                    // Returns at once if a queued dialog is still showing beneath the error view.
                    await ProcessSnackbarQueueAsync();
                });
            }
        });
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            OverlayView.DialogContainer.Add(dialog);
            await dialog.ShowContentAsync(view, null);
        });

        // The overlay and the model share one delegate, so both dismiss paths run the same guarded
        // teardown.
        dialog.DismissAction = model.DismissAction;
        _currentShowingDialog = dialog;
    }

    public void TryDisplayConnectionErrorView(PortableConnectionResult connectionResult)
    {
        if (connectionResult.IsConnected)
        {
            return;
        }

        // A single primary button labelled close, with an empty callback.
        var buttonState = ErrorMessageButtonState.Create().SetupPrimaryButton(FeatureResources.GeneralClose, () => { });
        DisplayErrorView(new ErrorMessageModel().FromMessageBlock(new ErrorMessageBlock(FeatureResources.GeneralWeCannotReachYourProduct,
            FeatureResources.PortablsolleDexNotConnectedInstructions, buttonState)));
    }

    /// <summary>
    /// Completes synchronously; the teardown itself is posted to the main thread. Does nothing when
    /// no overlay is tracked.
    /// </summary>
    public Task DismissAsync()
    {
        if (_currentShowingDialog != null)
        {
            _currentShowingDialog.DismissAction?.Invoke();
        }
        return Task.CompletedTask;
    }

    private async Task ProcessSnackbarQueueAsync()
    {
        // A dialog enqueued while another shows waits here; the showing dialog's teardown calls
        // this again.
        if (_isDialogShowing || _dialogQueue.Count == 0)
        {
            return;
        }

        _isDialogShowing = true;
        var (nextModel, nextView) = _dialogQueue.Dequeue();
        CreateSnackbarAndShow(nextView, nextModel);
    }

    private void CreateSnackbarAndShow(DialogBaseView view, DialogBaseViewModel model)
    {
        var dialog = new DialogOverlay();
        dialog.DismissAction = new Action(() =>
        {
            if (dialog?.IsDismiseed == false)
            {
                dialog.IsDismiseed = true;
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // Model is notified and the view cleaned up before the overlay animates out
                    // and is removed.
                    model.NotifyDialogHasBeenDismissed();
                    await view.OnDismissedAsync();
                    await dialog.DismissContentAsync(false);
                    OverlayView.DialogContainer.Remove(dialog);
                    _currentShowingDialog = null;
                    // Cleared only after removal, so the next dialog is never added while the
                    // previous one is still in the container.
                    _isDialogShowing = false;
                    await ProcessSnackbarQueueAsync();
                });
            }
        });
        MainThread.BeginInvokeOnMainThread(() =>
        {
            OverlayView.DialogContainer.Add(dialog);
            dialog.ShowContentAsync(view, null);
        });

        // Set synchronously, before the posted add runs, so DismissAsync can already reach this
        // dialog.
        _currentShowingDialog = dialog;
    }
}
