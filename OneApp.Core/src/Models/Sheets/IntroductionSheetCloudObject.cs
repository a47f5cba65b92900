/*
 * Records how often and when an introduction sheet was last shown; the count and the date are kept
 * as strings.
 */
namespace OneApp.Core.Models.Sheets
{
    public class IntroductionSheetCloudObject
    {
        public string? SheetName
        {
            get; set;
        }
        public string? DateOfLastShown
        {
            get; set;
        }
        public string? NumberOfTimesShown
        {
            get; set;
        }
    }
}
