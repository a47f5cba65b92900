namespace OneApp.Controls.ViewModels.Media;

/// <summary>
/// Look of a tag in a TagsView.
/// </summary>
public enum TagStyleTypesEnum
{
    Default,
    Standard,
    Bordered,
    Green,
    Yellow
}
