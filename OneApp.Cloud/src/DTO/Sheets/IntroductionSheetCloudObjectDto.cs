/*
 * Display record for a named sheet. The last-shown date and the show count are kept as strings, so
 * callers must parse them.
 */
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Sheets;

internal class IntroductionSheetCloudObjectDto
{
    [JsonPropertyName("sheetName")]
    public string SheetName { get; set; }

    [JsonPropertyName("dateOfLastShown")]
    public string DateOfLastShown { get; set; }

    [JsonPropertyName("numberOfTimesShown")]
    public string NumberOfTimesShown { get; set; }
}
