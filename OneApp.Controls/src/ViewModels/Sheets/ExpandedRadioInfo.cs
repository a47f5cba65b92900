/*
 * Immutable pair of a title and a description, both set in the constructor by a single tuple
 * assignment.
 */
namespace OneApp.Controls.ViewModels.Sheets;

public class ExpandedRadioInfo
{
    public ExpandedRadioInfo(string title, string description) => (Title, Description) = (title, description);

    public string Title { get; }

    public string Description { get; }
}
