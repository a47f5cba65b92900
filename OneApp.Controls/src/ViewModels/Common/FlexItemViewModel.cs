/*
 * Describes one item of a flex layout: a fixed id, display text and the data object it stands for,
 * plus a command and parameter that can be replaced later with change notification.
 */
using System.Windows.Input;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Common;

public class FlexItemViewModel : ControlViewModelBase
{
    /// <summary>
    /// Starts null despite its non-nullable type until Command is assigned.
    /// </summary>
    private ICommand _command = null!;
    private object? _commandParameter;

    public FlexItemViewModel(string id, string text, object dataSource)
    {
        Id = id;
        Text = text;
        DataSource = dataSource;
    }

    public string Id { get; }
    public string Text { get; }
    public object DataSource { get; }

    public ICommand Command
    {
        get => _command;
        set => Set(ref _command, value);
    }
    public object? CommandParameter
    {
        get => _commandParameter;
        set => Set(ref _commandParameter, value);
    }
}
