/*
 * Adds a scroll switch to the MAUI Android recycler view. While SetScrollEnabled(false) is in
 * force, both touch entry points return false without calling the base, so the list neither
 * intercepts touches from its items nor scrolls from its own touches. The flag starts as true and
 * changes only through SetScrollEnabled.
 */
using Android.Content;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Handlers.Items;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Graphics;
using OneApp.Helpers;

namespace OneApp.Platforms.Android.CustomViews
{
    public class RalvinexMauiRecyclerView<TItemsView, TAdapter, TItemsViewSource> : MauiRecyclerView<TItemsView, TAdapter, TItemsViewSource>
       where TItemsView : ItemsView
       where TAdapter : ItemsViewAdapter<TItemsView, TItemsViewSource>
       where TItemsViewSource : IItemsViewSource
    {
        private bool _isScrollEnabled = true;

        public RalvinexMauiRecyclerView(Context context, Func<IItemsLayout> getItemsLayout, Func<TAdapter> getAdapter) : base(context, getItemsLayout, getAdapter)
        {
        }

        public void SetScrollEnabled(bool isEnabled)
        {
            _isScrollEnabled = isEnabled;
        }

        public override bool OnTouchEvent(global::Android.Views.MotionEvent e)
        {
            // Returning false declines the event, so the base never sees the gesture and cannot
            // begin scrolling.
            if (_isScrollEnabled == false)
                return false;

            return base.OnTouchEvent(e);
        }

        public override bool OnInterceptTouchEvent(global::Android.Views.MotionEvent ev)
        {
            if (_isScrollEnabled == false)
                return false;

            return base.OnInterceptTouchEvent(ev);
        }
    }

}
