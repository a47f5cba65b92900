/*
 * Shows a sheet, optionally from an origin rectangle or full screen, and dismisses one sheet or
 * all of them.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Views.Sheets;

namespace OneApp.Interfaces;

internal interface ISheetDisplayer
{
    Task DisplaySheetsAsync(SheetBase sheet, Rect? originCenterPoint = default, bool fullScreenSheet = false);
    Task DismissSheetAsync(SheetBase sheet);
    Task DismissSheetsAsync();
}
