using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.FormField;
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

        /// <summary>
        /// Binds the entry to an InputBaseViewModel in its BindingContext: the text both ways to
        /// Value, the placeholder, and visibility and enabled state.
        /// </summary>
        public void SetupBindings()
        {
            ControlBaseBinder.SetupControlBaseBindings(this);
            this.SetBinding(TextProperty, nameof(InputBaseViewModel.Value), BindingMode.TwoWay);
            this.SetBinding(PlaceholderProperty, nameof(InputBaseViewModel.Placeholder));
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
