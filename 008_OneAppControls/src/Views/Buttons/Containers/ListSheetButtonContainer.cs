using System.Windows.Input;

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
}
