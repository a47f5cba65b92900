using OneApp.Controls.Views.ListItems.FormField;

namespace OneApp.Controls.Views.Custom
{
    public class CustomNonFramedEntry : CustomEntryBase
    {
        public CustomNonFramedEntry()
        {
            FontFamily = "RalvinexSupreme-Regular";
            FontSize = 15;
        }

        protected override void ChangeVisualState()
        {
            base.ChangeVisualState();

            var placeholder = Placeholder;
            // Briefly swaps the placeholder for a different value and then restores it, so the
            // restore is a real change and the placeholder is set again after each visual-state
            // change.
            Placeholder = string.IsNullOrEmpty(placeholder) ? " " : null;
            Placeholder = placeholder;

            if (Parent is InputBase control) control.IsActive = IsFocused;
        }
    }
}
