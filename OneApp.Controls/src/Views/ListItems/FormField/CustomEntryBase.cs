namespace OneApp.Controls.Views.ListItems.FormField;

/// <summary>
/// Base of the app's entries: a plain Entry without system font scaling, styled by the form field
/// (InputBase) that holds it.
/// </summary>
public class CustomEntryBase : Entry
{
    public CustomEntryBase()
    {
        FontAutoScalingEnabled = false;
    }
}
