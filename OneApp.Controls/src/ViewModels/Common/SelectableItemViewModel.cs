/*
 * Models an item the user can select, with a fixed id, optional text and an active color; a change
 * of IsSelected raises IsSelectedChanged and, on selection only, runs IsSelectedCommand.
 */
using OneApp.Common;
using OneApp.Core.Models;
using OneApp.Utilities.Extensions;
using System.Windows.Input;

namespace OneApp.Controls.ViewModels.Common;

public class SelectableItemViewModel : ControlViewModelBase
{
    public SelectableItemViewModel(string id, string? text, bool isSelected = false, SharedColor? activeColor = null)
    {
        Id = id;
        // Goes through the setter, but no handler or command can be attached yet, so a true start
        // value raises nothing.
        IsSelected = isSelected;
        Text = text;
        ActiveColor = activeColor;
    }

    public event EventHandler<bool>? IsSelectedChanged;

    public ICommand IsSelectedCommand { get; set; } = null!; // Used when selecting the item

    public SharedColor? ActiveColor { get; set; }

    public string Id { get; }

    private bool _isSelected;

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Only a real change goes on; setting the same value again raises no event and runs no
            // command.
            if (Set(ref _isSelected, value))
            {
                IsSelectedChanged?.Invoke(this, _isSelected);
                if (value)
                {
                    IsSelectedCommand?.TryExecute();
                }
            }
        }
    }

    private string? _text;
    public string? Text
    {
        get => _text;
        private set => Set(ref _text, value);
    }
}
