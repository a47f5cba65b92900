/*
 * Resolves the sheet manager service once, in the static constructor, and keeps it in a private
 * static field.
 */
using OneApp.Application.Services;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Interfaces;

namespace OneApp.Displayers;

internal static class SheetDisplayer
{
    private static ISheetManagerBase _sheetBase;

    static SheetDisplayer()
    {
        _sheetBase = ServiceHelper.GetService<ISheetManager>();
    }
}
