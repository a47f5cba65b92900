/*
 * An immutable set of three strings that the UI shows for one update step, with the description
 * empty by default.
 */
namespace OneApp.Application.SoftwareUpdate.Monitors;

public class SoftwareUpdateTextBlock
{
    public SoftwareUpdateTextBlock(string title, string progressText, string description = "")
    {
        Title = title;
        ProgressText = progressText;
        AdditionalDescriptionText = description;
    }

    public string Title { get; }

    public string ProgressText { get; }

    public string AdditionalDescriptionText { get; }
}
