/*
 * One chip's text, value, selection and tap command; ChipListViewModel assigns TappedCommand and
 * IsSelected, and the constructor fills Text and Value through their setters.
 */
using System.Windows.Input;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Media;

public class ChipViewModel<T> : ControlViewModelBase
{
    private string _text;
    private T _value;

    private bool _selected;

    private ICommand _tappedCommand;

    public ChipViewModel(string text, T value)
    {
        Text = text;
        Value = value;
    }

    public string Text
    {
        get => _text;
        set => Set(ref _text, value);
    }

    /// <summary>
    /// This is the value the list compares with Equals to decide selection.
    /// </summary>
    public T Value
    {
        get => _value;
        set => Set(ref _value, value);
    }

    public bool IsSelected
    {
        get => _selected;
        set => Set(ref _selected, value);
    }

    public ICommand TappedCommand
    {
        get => _tappedCommand;
        set => Set(ref _tappedCommand, value);
    }
}
