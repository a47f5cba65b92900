/*
 * Converts two unrelated cloud DTOs into core models: introduction sheet display state (last shown
 * date, show count and sheet name) and app release notes. Both methods are named FromDTO, so the
 * compiler picks one by the DTO's type. Neither checks for a null DTO.
 */
using OneApp.Cloud.DTO.ReleaseNotes;
using OneApp.Cloud.DTO.Sheets;
using OneApp.Core.Models.ReleaseNotes;
using OneApp.Core.Models.Sheets;

namespace OneApp.Cloud.Extensions
{
    public static class SheetExtensions
    {
        internal static IntroductionSheetCloudObject FromDTO(this IntroductionSheetCloudObjectDto cloudObjectDto)
        {
            return new IntroductionSheetCloudObject()
            {
                DateOfLastShown = cloudObjectDto.DateOfLastShown,
                NumberOfTimesShown = cloudObjectDto.NumberOfTimesShown,
                SheetName = cloudObjectDto.SheetName,
            };
        }

        internal static AppReleaseNotes FromDTO(this AppReleaseNotesDto cloudObjectDto)
        {
            return new AppReleaseNotes()
            {
                OfficialVersion = cloudObjectDto.OfficialVersion,
                ReleaseDate = cloudObjectDto.ReleaseDate,
                ReleaseNotesMarkdown = cloudObjectDto.ReleaseNotesMarkdown,
            };

        }

    }
}
