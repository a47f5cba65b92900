/*
 * When its visual state changes, the editor marks an InputBase parent active only while it has
 * focus.
 */
using OneApp.Controls.Views.ListItems.FormField;

namespace OneApp.Controls.Views.Custom
{
    public class CustomNonFramedEditor : Editor
    {
        protected override void ChangeVisualState()
        {
            base.ChangeVisualState();
            if (Parent is InputBase control) control.IsActive = IsFocused;
        }
    }
}
