using System.Windows.Input;
using OneApp.Controls.ViewModels.Buttons.Containers;

namespace OneApp.Controls.Views.Buttons.Containers;

/// <summary>
/// Button container of a list sheet: a tap on any of its buttons runs the button's own command
/// and then dismisses the sheet.
/// </summary>
public class ListSheetButtonContainer : BaseButtonContainer
{
    public ListSheetButtonContainer(ICommand dismissCommand)
    {
        foreach (var button in new Button[] { HeroButton, PrimaryButton, SecondaryButton, DestructiveButton })
        {
            button.Clicked += (_, _) =>
            {
                if (dismissCommand?.CanExecute(null) == true)
                    dismissCommand.Execute(null);
            };
        }
    }

    private BaseButtonContainerViewModel _ownViewModel;

    /// <summary>
    /// A container set up without a view model gets its own on first use, so only the buttons
    /// given a text show.
    /// </summary>
    private BaseButtonContainerViewModel OwnViewModel
    {
        get
        {
            if (_ownViewModel == null)
            {
                _ownViewModel = new BaseButtonContainerViewModel();
                SetBindingsForContainer(_ownViewModel);
            }
            return _ownViewModel;
        }
    }

    public string SecondaryText
    {
        get => OwnViewModel.Secondary.Text;
        set => OwnViewModel.Secondary.Text = value;
    }

    public ICommand SecondaryCommand
    {
        get => OwnViewModel.Secondary.Command;
        set => OwnViewModel.Secondary.Command = value;
    }
}
