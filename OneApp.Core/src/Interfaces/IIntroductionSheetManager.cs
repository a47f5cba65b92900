/*
 * Chooses which introduction sheet to show, can show any sheet as an example, and resets the cache
 * for a given sheet, returning a bool.
 */
using OneApp.Core.Enums.Sheets;
using OneApp.Core.Models.Introduction.IntroductionSheet;

namespace OneApp.Core.Interfaces;

public interface IIntroductionSheetManager
{
    void DetermineIntroductionSheet();
    void ShowExampleSheet(IntroductionSheetEnum sheet);
    bool ResetCacheForSheet(IntroductionSheetEnum sheet);
}
