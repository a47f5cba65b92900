using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

/// <summary>
/// Viewmodel for a cell presenting left text and right text with an image
/// </summary>
public class DiagnosticActionCellViewModel : ActionCellBaseViewModel
{
    private string _time;
    
    /// <summary>
    /// The base title is empty; this cell shows time, event and side instead.
    /// </summary>
    public DiagnosticActionCellViewModel(string time, string eventName, string side, DateTime eventTime) : base(string.Empty)
    {
        Event = eventName;
        // Event, Side and EventTime are fixed after construction; only Time can change and notify.
        Side = side;
        _time = time;
        EventTime = eventTime;
    }

    public string Time
    {
        get => _time;
        set => Set(ref _time, value);
    }

    public string Event { get; }

    public string Side { get; }

    public DateTime EventTime { get; }
}
