/*
 * Sheet model with a single button whose command first asks the sheet to dismiss and then runs the
 * command the caller supplied.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons;

namespace OneApp.Controls.ViewModels.Sheets
{
    public class DarkSelectionSheetModel
    {
        private readonly ICommand _buttonCommand;

        public DarkSelectionSheetModel(ICommand buttonCommand, string buttonTitle)
        {
            _buttonCommand = buttonCommand;
            // The button is given a wrapper RelayCommand rather than buttonCommand itself, so the
            // dismissal request always comes before the caller's action.
            ButtonViewModel = new ButtonViewModel
            {
                Command = new RelayCommand(ExecuteButtonCommand),
                Text = buttonTitle,
            };
        }

        public ButtonViewModel ButtonViewModel { get; private set; }

        public ICommand RequestSheetDimissedFromModelCommand { get; set; }

        private void ExecuteButtonCommand()
        {
            // RequestSheetDimissedFromModelCommand may be unset, but buttonCommand is executed
            // without a check, so it must not be null. Both commands run with a null parameter.
            RequestSheetDimissedFromModelCommand?.Execute(null);
            _buttonCommand.Execute(null);
        }
    }
}
