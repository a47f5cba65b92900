/*
 * Selectable cell that carries a list of integer equalizer values alongside the usual title,
 * command, identification object, subtitle and swipe items.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace OneApp.Controls.ViewModels.SelectableCells;

public class SelectableEqualizerCellViewModel : SelectableCellViewModel
{
    private List<int> _equalizer = new();

    public SelectableEqualizerCellViewModel(string title, List<int> equalizer, ICommand command = null,
        object commandParameters = null, object identificationObject = null, string subTitle = null,
        List<SwipeItemViewModel> rightSwipeItems = null) : base(title, command,
        commandParameters, identificationObject, subTitle, rightSwipeItems)
    {
        // Assigned through the property, so Set replaces the initial empty list. Passing null
        // leaves Equalizer null.
        Equalizer = equalizer;
    }

    public List<int> Equalizer
    {
        get => _equalizer;
        set => Set(ref _equalizer, value);
    }
}
