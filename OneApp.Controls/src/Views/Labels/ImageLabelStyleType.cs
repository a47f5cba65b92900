namespace OneApp.Controls.Views.Labels;

/// <summary>
/// Look of an ImageLabel: Gray greys out both the checkmark and the text.
/// </summary>
public enum ImageLabelStyleType
{
    Default,
    Gray,
    GRAPHIC
}
