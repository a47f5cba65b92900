using OneApp.Core.Models.Product.Action;

namespace OneApp.Core.Models.Product.RemoteControl;

/// <summary>
/// An entry of a product's remote control menu: a source or action with its place in the menu.
/// </summary>
public class RemoteControlConfigureItem
{
    public RemoteControlConfigureItem()
    {
    }

    public RemoteControlConfigureItem(string id, string title, string subtitle)
    {
        Id = id;
        Title = title;
        Subtitle = subtitle;
    }

    public string? Id { get; set; }

    public string? Title { get; set; }

    public string? Subtitle { get; set; }

    public string? Category { get; set; }

    public bool Enabled { get; set; }

    public bool Available { get; set; }

    public bool CanBeReordered { get; set; }

    public bool SupportsReorder { get; set; }

    public string? ContentUri { get; set; }

    public string? NextId { get; set; }

    public string? ParentId { get; set; }

    public List<ActionInfo>? ActionList { get; set; }
}
