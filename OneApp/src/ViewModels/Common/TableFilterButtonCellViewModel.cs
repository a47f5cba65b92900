/*
 * Backs one filter button cell. Its text and command are fixed after construction, while
 * IsSelected can be changed from outside and notifies the view through Set.
 */
using System.Windows.Input;
using OneApp.PageModels.Base;

namespace OneApp.ViewModels.Common;

public class TableFilterButtonCellViewModel : BindableViewModelBase
{
    private string _text;
    private bool _isSelected;

    public TableFilterButtonCellViewModel(string text, ICommand command, bool isSelected)
    {
        IsSelected = isSelected;
        Text = text;
        Command = command;
    }

    public bool IsSelected
    {
        get => _isSelected;
        set => Set(ref _isSelected, value);
    }

    public string Text
    {
        get => _text;
        // The private setter leaves only the constructor able to assign Text, and it still goes
        // through Set.
        private set => Set(ref _text, value);
    }

    public ICommand Command { get; }
}
