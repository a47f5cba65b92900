/*
 * Selection sheet that always shows a text entry field, built with a placeholder and a title taken
 * from FeatureResources.
 */
using OneApp.Controls.ViewModels.FormField;
using OneApp.Strings;

namespace OneApp.Controls.ViewModels.Sheets
{
    public class InputSheetModel : BasicSelectionSheetModel
    {
        public InputSheetModel()
        {
            EntryInput = new FormFieldViewModel(new EntryInputViewModel()
            {
                Placeholder = FeatureResources.PlaceholderTokenName,
            });
            // Get-only and assigned only here, so ShowInputField is always true for this type.
            ShowInputField = true;

            EntryInput.Title = FeatureResources.GeneralName;
        }

        public bool ShowInputField
        {
            get;
        }

        public FormFieldViewModel EntryInput
        {
            get;
        }
    }
}
