/*
 * Stretches a header view while the scroll offset is negative and restores it once the offset is
 * zero or positive.
 */
using System;
using Microsoft.Maui.Controls;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using SkiaSharp;

namespace OneApp.Helpers
{
    public static class ScrollingLogicHelper
    {
        public static void PerformElasticExpansionWhenOverscrolling(View headerView, double verticallScrollOffset)
        {
            if (verticallScrollOffset < 0)
            {
                // With an offset of -50 and a height of 200, TranslationY is -25 and Scale is
                // 1.25.
                headerView.TranslationY = 0.5 * verticallScrollOffset; //Necessary to "move up" animation when scrolling down
                double distanceScrolled = Math.Abs(verticallScrollOffset) / headerView.Height;
                headerView.Scale = 1 + distanceScrolled;

                return;
            }

            // Offsets of zero or more undo any earlier stretch.
            headerView.TranslationY = 0;
            headerView.Scale = 1;
        }
    }
}
