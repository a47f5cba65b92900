/*
 * Holds a title and a radio group for a single-choice sheet. Both are bindable, and the
 * constructor replaces the empty default group with the one passed in.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.PageModels.Base;

namespace OneApp.ViewModels.Sheet;

public class RadioSelectSheetViewModel : BindableViewModelBase
{
    private string _title;
    private RadioGroupViewModel _group = new("", null);

    public RadioSelectSheetViewModel(string title, RadioGroupViewModel group)
    {
        _title = title;
        _group = group;
    }

    public RadioGroupViewModel Group
    {
        get => _group;
        set => Set(ref _group, value);
    }

    public string Title
    {
        get => _title;
        set => Set(ref _title, value);
    }
}
