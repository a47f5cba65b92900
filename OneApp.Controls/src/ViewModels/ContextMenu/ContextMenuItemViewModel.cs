/*
 * Describes one context menu entry: its text, the command and parameter to run, an object that
 * identifies the entry, and whether it is selected or destructive. All but IsDestructive can be
 * changed later with change notification.
 */
using System.Windows.Input;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.ContextMenu;

public class ContextMenuItemViewModel : ControlViewModelBase
{
    private string _text;
    private ICommand _command;
    private object _commandParameter;
    private object _identificationObject;
    private bool _isSelected;

    /// <summary>
    /// Command, parameter and identification object default to null despite their non-nullable
    /// types, so they may be null after construction.
    /// </summary>
    public ContextMenuItemViewModel(string text, ICommand command = null!, object commandParameter = null!, object identificationObject = null!, bool isSelected = false, bool isDestructive = false)
    {
        this.Text = text;
        Command = command;
        CommandParameter = commandParameter;
        IdentificationObject = identificationObject;
        IsSelected = isSelected;
        IsDestructive = isDestructive;
    }

    public string Text
    {
        get => _text;
        set => Set(ref _text, value);
    }

    public ICommand Command
    {
        get => _command;
        set => Set(ref _command, value);
    }

    public object CommandParameter
    {
        get => _commandParameter;
        set => Set(ref _commandParameter, value);
    }

    public object IdentificationObject
    {
        get => _identificationObject;
        set => Set(ref _identificationObject, value);
    }

    /// <summary>
    /// A destructive entry shows its text in red.
    /// </summary>
    public bool IsDestructive { get; }

    public bool IsSelected
    {
        get => _isSelected;
        set => Set(ref _isSelected, value);
    }
}
