/*
 * Represents one day a recurring alarm can repeat on, with a display title, an optional short
 * title, its day of the week and a bindable selection flag.
 */
using OneApp.Core.Models;

namespace OneApp.ViewModels.ProductControl.Alarms;

public class AlarmRecuringDayViewModel : ViewModelBase
{
    private bool _isSelected;

    public AlarmRecuringDayViewModel() { }

    /// <summary>
    /// When only the selection and title are passed, the day defaults to Monday and the short title
    /// stays null.
    /// </summary>
    public AlarmRecuringDayViewModel(bool isSelected, string title, string? abbreviatedTitle = null, DayOfWeek dayOfWeek = DayOfWeek.Monday)
    {
        IsSelected = isSelected;
        Title = title;
        AbbreviatedTitle = abbreviatedTitle;
        DayOfWeek = dayOfWeek;
    }

    public bool IsSelected
    {
        get => _isSelected;
        set => Set(ref _isSelected, value);
    }

    public string Title { get; set; }
    public string? AbbreviatedTitle { get; set; }
    public DayOfWeek DayOfWeek { get; set; }
}
