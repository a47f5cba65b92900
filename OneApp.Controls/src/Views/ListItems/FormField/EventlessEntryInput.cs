using OneApp.Controls.Views.Custom;

namespace OneApp.Controls.Views.ListItems.FormField;

/// <summary>
///     Represents an input that uses an entry. (Normal texts) This one has no events for the accessibility behavior.
/// </summary>
public class EventlessEntryInput : EntryInput
{
    /// <summary>
    /// This initializer runs before the base constructor, so SetupView styles and binds this plain
    /// entry instead of the custom one.
    /// </summary>
    public override Microsoft.Maui.Controls.Entry Entry { get; } = new Microsoft.Maui.Controls.Entry();
}
