using OneApp.Core.Models.Common.Text;

namespace OneApp.Layouts.Archetypes;

/// <summary>
/// Layout model for Image + Text Archetype.
/// </summary>
public class ImageTextArchetypeViewModel : ImageContentArchetypeViewModel
{
    /// <summary>
    /// Both texts start as empty FormattedText rather than null, so the bound view always receives
    /// a value.
    /// </summary>
    private FormattedText _formattedText = new(string.Empty);
    private FormattedText _formattedMetaText = new(string.Empty);

    /// <summary>
    /// Text content displayed on the page.
    /// </summary>
    public FormattedText FormattedText
    {
        get => _formattedText;
        set => Set(ref _formattedText, value, nameof(FormattedText));
    }
    
        
    /// <summary>
    /// MetaData text content displayed on the page.
    /// </summary>
    public FormattedText FormattedMetaText
    {
        get => _formattedMetaText;
        set => Set(ref _formattedMetaText, value, nameof(FormattedMetaText));
    }
}
