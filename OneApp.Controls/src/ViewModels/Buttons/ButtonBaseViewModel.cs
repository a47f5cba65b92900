using System.Windows.Input;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Buttons;

public abstract class ButtonBaseViewModel : ControlBaseViewModel
{
    private string _text;
    private ICommand _command;
    private object _commandParameter;

    /// <summary>
    /// Identifies if the button is visible or not. Depends on the value of Text property.
    /// </summary>
    public override bool IsVisible
    {
        get
        {
            // Text takes precedence over the base flag: an empty or null Text hides the button
            // even when base.IsVisible is true, while the stored base value is kept for later.
            if (string.IsNullOrEmpty(_text))
            {
                return false;
            }

            return base.IsVisible;
        }

        set => base.IsVisible = value;
    }
    /// <summary>
    /// A text for the button
    /// </summary>
    public string Text
    {
        get => _text;
        set
        {
            if (Set(ref _text, value))
            {
                // IsVisible is computed from Text, so bindings need an explicit change notice
                // whenever Text actually changes.
                RaisePropertyChanged(nameof(IsVisible));
            }
        }
    }

    /// <summary>
    /// Command bound to the control. It will be executed when a tap is received.
    /// </summary>
    public ICommand Command
    {
        get => _command;
        set
        {
            // The previous command is captured before Set replaces the field so its
            // CanExecuteChanged handler can be detached; otherwise the old command would keep
            // updating this button.
            var oldCommand = _command;
            if (Set(ref _command, value))
            {
                if (oldCommand != null)
                {
                    oldCommand.CanExecuteChanged -= CommandCanExecuteChanged;
                }
                if (_command != null)
                {
                    // IsEnabled is synced right away because the command may already be
                    // non-executable before it raises any change event.
                    UpdateButton();
                    _command.CanExecuteChanged += CommandCanExecuteChanged;
                }
            }
        }
    }

    /// <summary>
    /// Parameter passed to the <see cref="ViewModels.Buttons.ButtonBaseViewModel.Command">Command</see> when it's
    /// executed.
    /// </summary>
    public object CommandParameter
    {
        get => _commandParameter;
        set
        {
            Set(ref _commandParameter, value);
        }
    }

    /// <summary>
    /// Sets <see cref="ControlBaseViewModel.IsEnabled"/> to the result of the command's CanExecute
    /// </summary>
    protected virtual void UpdateButton()
    {
        // With no command the button stays enabled, so removing a command never leaves it
        // disabled.
        IsEnabled = _command?.CanExecute(CommandParameter) ?? true;
    }

    /// <summary>
    /// Updates the <see cref="ControlBaseViewModel.IsEnabled"/> based on command execution flag
    /// </summary>
    private void CommandCanExecuteChanged(object sender, EventArgs e)
    {
        UpdateButton();
    }
}
