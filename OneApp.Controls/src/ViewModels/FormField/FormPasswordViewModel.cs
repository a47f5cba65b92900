/*
 * A form field for an entry input that adds a command toggling whether the entry's text is masked
 * as a password.
 */
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Mvvm.Input;
using OneApp.Styles;

namespace OneApp.Controls.ViewModels.FormField;

public class FormPasswordViewModel : FormFieldViewModel
{
    public FormPasswordViewModel(EntryInputViewModel entryActionViewModel) : base(entryActionViewModel)
    {
        TogglePasswordCommand = new RelayCommand(OnTogglePasswordClicked);
    }

    public RelayCommand TogglePasswordCommand { get; }

    private void OnTogglePasswordClicked()
    {
        // ActionViewModel is the entry given to the constructor, so the check holds; each call
        // flips IsPassword.
        if (ActionViewModel is EntryInputViewModel entryInputViewModel)
        {
            entryInputViewModel.IsPassword = !entryInputViewModel.IsPassword;
        }
    }
}
