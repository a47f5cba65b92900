/*
 * Drives the app-wide loading screen held by the shared overlay view model. SetLoadingState
 * switches the overlay on or off and raises LoadingStateChanged. When the current page's view
 * model intercepts loader messages, start requests are dropped and message blocks go to
 * LoadingMessageBlockChanged instead of the overlay text. CreateLoadingScope returns a
 * PageLoadingScope bound to this loader.
 */
using System.Diagnostics.CodeAnalysis;

using Microsoft.Maui;

using OneApp.Controls;
using OneApp.Controls.BindableViewModels.Components;
using OneApp.Controls.Helpers;
using OneApp.Core;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Utilities.Extensions;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.ViewModels.MasterPageComponents;

namespace OneApp.Utilities.Loading;

public class AppLoader : IAppLoader {

  #region constants

  /// <summary>
  /// Milliseconds, as passed to Task.Delay.
  /// </summary>
  private const int PostponedDelayDuration = 600;

  #endregion

  #region fields

  private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AppLoader));

  #endregion

  #region events

  public event EventHandler<PageLoadingState> LoadingStateChanged;

  public event EventHandler<MessageBlock> LoadingMessageBlockChanged;

  #endregion

  #region methods

  public bool IsLoading => OverlayView.Instance.OverlayViewModel.IsLoading;

  /// <summary>
  /// Reads the top page of the first window. It is false when there is no app, no window, or the
  /// top page is not a BasePage.
  /// </summary>
  private bool DoesCurrentPageInterceptLoading {
    get {
      // Only the last page on the first window's navigation stack is checked.
      var current = Microsoft.Maui.Controls.Application.Current?.Windows.FirstOrDefault()?.Page?.Navigation?.NavigationStack.LastOrDefault();
      if (current is BasePage bindablePage) {
        return (bindablePage.BindingContext as SetupBindableViewModelBase)?.InterceptsAppLoaderMessages ?? false;
      }

      return false;
    }
  }

  /// <summary>
  /// Null is treated as stop. A start is ignored while the page intercepts, but a stop always
  /// applies and raises the event, even when nothing changed.
  /// </summary>
  public void SetLoadingState(PageLoadingState pageLoadingState, string callerIdentifier = "") {
    pageLoadingState ??= PageLoadingState.Stop();
    if (pageLoadingState.IsLoading && DoesCurrentPageInterceptLoading) {
      return;
    }

    if (this.IsLoading != pageLoadingState.IsLoading) {
      OverlayView.Instance.OverlayViewModel.IsLoading = pageLoadingState.IsLoading;
    }

    if (this.IsLoading) {
      _logger.Info("Trying to load master while loading current page");
    }

    this.LoadingStateChanged?.Invoke(this, pageLoadingState ?? PageLoadingState.Stop());
  }

  /// <summary>
  /// A null message ends up as UpdateText(null, null).
  /// </summary>
  public void FireLoadingMessageBlock(MessageBlock message, string callerIdentifier = "") {
    if (DoesCurrentPageInterceptLoading) {
      this.LoadingMessageBlockChanged?.Invoke(this, message);
    } else {
      UpdateText(message?.Message, message?.Description);
    }
  }

  public async Task PostponeLoadingScopeAsync() => await Task.Delay(PostponedDelayDuration);

  public PageLoadingScope CreateLoadingScope() => new(this);

  /// <summary>
  /// Only the title reaches the overlay; the body travels only in the event. While hidden, nothing
  /// changes, and a log line is written only when both are empty.
  /// </summary>
  public void UpdateText(string title, string body) {
    if (IsLoading) {
      LoadingStateChanged?.Invoke(this, PageLoadingState.Load(title, body));
      OverlayView.Instance.OverlayViewModel.LoadingScreenText = title;
    } else if (string.IsNullOrEmpty(title) && string.IsNullOrEmpty(body)) {
      _logger.Info($"Trying to update text on hidden loadingview; title=[{title}], body=[{body}]");
    }
  }

  #endregion

}
