namespace OneApp.Controls.Helpers.Accessibility;

/// <summary>
/// Role a view announces to the screen reader (see AccessibilityHelper.SetAccessibilityRole).
/// </summary>
public enum AccessibilityViewType
{
    None,
    Button,
    CheckBox,
    Date,
    Dropdown,
    Error,
    Header,
    Image,
    Link,
    Other,
    PairDescription,
    Slider,
    Switch,
    Text,
    TextField,
    Time
}
