/*
 * Selection state shared by every selectable cell: an IsSelected flag and the background colour
 * used for the selected state, both notifying through Set.
 */
using OneApp.Core.Models;
using OneApp.Styles;

namespace OneApp.Controls.ViewModels.SelectableCells;

public class SelectableCellViewModelBase : ControlViewModelBase
{
    private bool _isSelected;

    public bool IsSelected
    {
        get => _isSelected;
        set => Set(ref _isSelected, value);
    }

    /// <summary>
    /// Starts as yellow until a cell assigns another colour.
    /// </summary>
    private Microsoft.Maui.Graphics.Color _selectedBackgroundColor = RalvinexColors.RalvinexYellow;
    public Microsoft.Maui.Graphics.Color SelectedBackgroundColor
    {
        get => _selectedBackgroundColor;
        set => Set(ref _selectedBackgroundColor, value);
    }
}
