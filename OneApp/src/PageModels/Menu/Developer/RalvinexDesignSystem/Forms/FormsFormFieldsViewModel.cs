/*
 * Builds a design-system showcase page of form inputs. It has the bare entry, editor, select and
 * date inputs, and form fields that wrap an input with a title, description, mask, error state,
 * password entry or multiline text. Everything is created once in the constructor and exposed
 * through read-only properties for binding.
 */
using System;
using System.Threading.Tasks;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Models.Common.Text;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms
{
    class FormsFormFieldsViewModel : ContentArchetypeViewModel
    {
        public FormsFormFieldsViewModel(ISheetManager sheetManager)
        {
            PageTitle = "Form fields";
            Entry = new EntryInputViewModel();

            Editor = new EditorInputViewModel();
            // The select input gets four fixed options and the injected sheet manager, which is
            // the constructor's only use of that parameter.
            Select = new SelectInputViewModel("Select",
                new System.Collections.Generic.List<string>() { "Test1", "Test2", "Test3", "Test4" }, sheetManager);
            // The starting value is the current local time, turned into a string with the current
            // culture's default format.
            Date = new DateInputViewModel(DateTime.Now.ToString());


            MaskedEntryFormField = new FormFieldViewModel(new EntryInputViewModel()
            {
                MaskFormat = "XXX-XXX-XXX-XXX-XXX-XXX"
            })
            {
                Title = "Masked entry",
            };

            EntryFormField = new FormFieldViewModel(new EntryInputViewModel())
            {
                Title = "Entry title",
                Description = new FormattedText("Entry description\nmultiline")
            };

            EditorFormField = new FormFieldViewModel(new EditorInputViewModel())
            {
                Title = "Editor title",
                Description = new FormattedText("Editor description\nmultiline")
            };

            // The inner entry starts touched and invalid. The validator set below returns false
            // for every text, so no input can pass it.
            ErrorFormField = new FormFieldViewModel(new EntryInputViewModel()
            {
                IsTouched = true,
                IsValid = false
            })
            {
                Title = "Error title",
            };

            ErrorFormField.SetValidator(ErrorValidatorAsync, new FormattedText("Error of some kind"));


            PasswordFormField = new FormPasswordViewModel(new EntryInputViewModel() { IsPassword = true })
            {
                Title = "Password title"
            };

            // Description is given a plain string with line breaks here, while the fields above
            // wrap theirs in FormattedText.
            MultilineFormField = new MultilineFormFieldViewModel("Multiline") { Description = "multiline\nAddress\nAddress2\nAddress3" };
        }

        /// <summary>
        /// Resolves to false for any text, including empty or null. Task.FromResult is already
        /// completed, so the await returns at once.
        /// </summary>
        private async Task<bool> ErrorValidatorAsync(string text)
        {
            return await Task.FromResult(false);
        }

        public string InputTitle => "Inputs";
        public string FormFieldsTitle => "Form fields";
        public EntryInputViewModel Entry { get; }
        public EditorInputViewModel Editor { get; }
        public SelectInputViewModel Select { get; }
        public DateInputViewModel Date { get; }
        public FormFieldViewModel MaskedEntryFormField { get; }
        public FormFieldViewModel EntryFormField { get; }
        public FormFieldViewModel EditorFormField { get; }
        public FormFieldViewModel ErrorFormField { get; }
        public FormPasswordViewModel PasswordFormField { get; }
        public MultilineFormFieldViewModel MultilineFormField { get; }
    }
}
