using System.Collections.Specialized;
using OneApp.Helpers;
using OneApp.Interfaces;
using OneApp.PageModels.Base;

namespace OneApp.Pages;

/// <summary>
/// Base page that supports scroll-based fade-in for the toolbar.
/// </summary>
public abstract class ToolbarFadeSupportPage : BasePage, IScrollFadeBehavior
{
    double _lastScrollOffset;

    protected ToolbarFadeSupportPage(PageViewModelBase viewModel) : base(viewModel)
    {
    }

    #region IScrollFadeBehavior

    /// <summary>
    /// Scroll offset at which the fade-in starts.
    /// </summary>
    public virtual double FadeStartOffset => 10;

    /// <summary>
    /// Scroll offset at which the fade-in completes.
    /// </summary>
    public virtual double FadeCompleteOffset => 30;

    /// <summary>
    /// Called when the scroll position changes; applies the toolbar fade for the given opacity.
    /// </summary>
    public void OnScrollFade(double scrollY, double opacity)
    {
        ScrollFadeHelper.ApplyToolbarFade(this, opacity);
    }

    protected override void OnViewLoading()
    {
        base.OnViewLoading();
        
        // Subscribe to ToolbarItems changes to update fade when items are added/removed
        if (ToolbarItems is System.Collections.ObjectModel.ObservableCollection<Microsoft.Maui.Controls.ToolbarItem> toolbarItems)
        {
            // Item changes are only tracked when ToolbarItems is an ObservableCollection;
            // otherwise added or removed items do not re-apply the fade.
            toolbarItems.CollectionChanged += OnToolbarItemsChanged;
        }
    }

    protected override void OnViewUnloading()
    {
        base.OnViewUnloading();
        
        // Unsubscribe on unload so the collection stops calling into this page while it is off
        // screen.
        if (ToolbarItems is System.Collections.ObjectModel.ObservableCollection<Microsoft.Maui.Controls.ToolbarItem> toolbarItems)
        {
            toolbarItems.CollectionChanged -= OnToolbarItemsChanged;
        }
    }

    /// <summary>
    /// Nothing is re-applied below FadeCompleteOffset; with the defaults an offset of 45 restores
    /// the state, while 20 does not.
    /// </summary>
    protected override void OnViewLoadedAndVisible()
    {
        base.OnViewLoadedAndVisible();
        
        // Re-apply fade state if the user had scrolled past the fade range
        if (_lastScrollOffset >= FadeCompleteOffset)
        {
            ScrollFadeHelper.HandleScroll(this, _lastScrollOffset);
        }
    }

    /// <summary>
    /// Track scroll offset and update fade state.
    /// </summary>
    protected void TrackScrollOffset(double verticalOffset)
    {
        // The stored offset lets the fade be restored when the page reappears or its toolbar items
        // change.
        _lastScrollOffset = verticalOffset;
        ScrollFadeHelper.HandleScroll(this, verticalOffset);
    }

    private void OnToolbarItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Toolbar items changed, re-apply current fade state
        if (_lastScrollOffset >= FadeCompleteOffset)
        {
            ScrollFadeHelper.HandleScroll(this, _lastScrollOffset);
        }
    }

    #endregion
}
