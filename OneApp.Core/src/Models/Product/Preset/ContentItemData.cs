namespace OneApp.Core.Models.Product.Preset;

/// <summary>
/// A content a product offers to put on a preset: its label and its address.
/// </summary>
public class ContentItemData
{
    public ContentItemData(string label, string contentUri)
    {
        Label = label;
        ContentUri = contentUri;
    }

    public string Label { get; }

    public string ContentUri { get; }
}
