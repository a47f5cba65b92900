/*
 * Base for a radio-style option with a fixed name and information text, plus two bindable flags:
 * one for selection and one for deactivation. The two flags are independent here.
 */
using OneApp.PageModels.Base;

namespace OneApp.ViewModels.ProductControl.Alarms;

public class RadioSelectableViewModelBase : BindableViewModelBase
{
    private bool _isSelected;
    private bool _isDeactivated;

    public RadioSelectableViewModelBase(string name, string information)
    {
        Information = information;
        Name = name;
    }

    public string Name { get; }
    public string Information { get; }

    public bool IsSelected
    {
        get => _isSelected;
        set => Set(ref _isSelected, value);
    }

    public bool IsDeactivated
    {
        get => _isDeactivated;
        set => Set(ref _isDeactivated, value);
    }
}
