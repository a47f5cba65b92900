/*
 * Hosts stacked sheets, each inside its own SheetOverlay, and stays visible only while at least
 * one is shown. Displaying adds the overlay and its entry on the main thread. Dismissing asks the
 * overlay to dismiss its content, whose DismissAction then removes the overlay and entry and hides
 * the view when none remain.
 */
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Sheets;
using OneApp.Interfaces;

namespace OneApp.Views.Sheet;

internal class SheetView : Grid, ISheetDisplayer
{
    /// <summary>
    /// Pairs each overlay with its sheet; lookups match on the sheet reference.
    /// </summary>
    private List<(SheetOverlay Overlay, SheetBase Dialog)> _sheets = [];

    public SheetView()
    {
        IsVisible = false;
    }

    public async Task DismissSheetAsync(SheetBase sheet)
    {
        var view = _sheets.FirstOrDefault(x => x.Dialog == sheet);

        // FirstOrDefault on a value tuple yields default fields when nothing matches, so unknown
        // sheets are skipped.
        if (view.Dialog != null && view.Overlay != null)
        {
            await view.Overlay.DismissContentAsync();
        }
    }

    public async Task DismissSheetsAsync()
    {
        // Iterates a copy because each overlay's DismissAction removes entries from _sheets.
        foreach (var view in _sheets.ToList())
        {
            await view.Overlay.DismissContentAsync();
        }
    }

    public Task DisplaySheetsAsync(SheetBase sheet, Rect? originCenterPoint = null, bool fullScreenSheet = false)
    {
        return MainThread.InvokeOnMainThreadAsync(async () =>
        {
            IsVisible = true;

            // This action is the only code here that removes an entry and its overlay.
            var overlay = new SheetOverlay { DismissAction = () => RemoveSheet(sheet) };
            Children.Add(overlay);

            _sheets.Add(new ValueTuple<SheetOverlay, SheetBase>(overlay, sheet));
            await overlay.ShowContentAsync(sheet, originCenterPoint);
        });
    }

    private void RemoveSheet(SheetBase sheet)
    {
        // Posted to the main thread, where entries are also added.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            var view = _sheets.FirstOrDefault(x => x.Dialog == sheet);
            if (view.Dialog != null)
            {
                var overlay = view.Overlay;
                if (overlay != null)
                {
                    Children.Remove(overlay);
                    _sheets.Remove(view);
                }
            }

            // Hides the host once the last sheet is removed.
            if (_sheets.Count() == 0) IsVisible = false;
        });
    }
}
