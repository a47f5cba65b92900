/*
 * Alarm cell state: a switch title, an optional left image, the active weekdays, the first day of
 * the week and a three-state switch Value. The base CellText is passed an empty string, and
 * SwitchTitle holds the title instead. A change to Value first runs the OnValueChanged hook and
 * then, only when the new value is non-null, raises the ValueChanged event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.SelectableCells;

public class SelectableAlarmCellViewModel : SelectableCellViewModel
{
    private ImageType? _leftImageType;
    private string _leftImageSource;
    /// <summary>
    /// Null when no days are passed. The caller's list is kept by reference.
    /// </summary>
    private List<DayOfWeek> _activeDays;
    private string _switchTitle;
    private bool? _value;
    /// <summary>
    /// Set to Monday when the caller names no first day.
    /// </summary>
    private DayOfWeek _firstDayOfWeek;

    public event EventHandler<bool?> ValueChanged;

    public SelectableAlarmCellViewModel(string switchTitle, ICommand command = null, object commandParameter = null,
        string leftImageSource = null, ImageType? leftImageType = null, bool? switchValue = null,
        List<DayOfWeek> activeDays = null, DayOfWeek firstDayOfWeek = DayOfWeek.Monday) : base(string.Empty, command,
        commandParameter)
    {
        _switchTitle = switchTitle;
        _leftImageType = leftImageType;
        _leftImageSource = leftImageSource;
        _activeDays = activeDays;
        _value = switchValue;
        _firstDayOfWeek = firstDayOfWeek;
    }

    public string SwitchTitle
    {
        get => _switchTitle;
        set => Set(ref _switchTitle, value);
    }

    public ImageType? LeftImageType
    {
        get => _leftImageType;
        set => Set(ref _leftImageType, value);
    }

    public string LeftImageSource
    {
        get => _leftImageSource;
        set => Set(ref _leftImageSource, value);
    }

    public List<DayOfWeek> ActiveDays
    {
        get => _activeDays;
        set => Set(ref _activeDays, value);
    }

    public DayOfWeek FirstDayOfWeek
    {
        get => _firstDayOfWeek;
        set => Set(ref _firstDayOfWeek, value);
    }

    public bool? Value
    {
        get => _value;
        set
        {
            // Only a change reported by Set runs the hook and the event, so assigning the current
            // value again does nothing.
            if (Set(ref _value, value))
            {
                OnValueChanged();
                // A change to null still runs OnValueChanged but raises no ValueChanged. For
                // example, going from true to null calls only the hook, while going from null to
                // false also raises ValueChanged with false.
                if (_value.HasValue)
                {
                    ValueChanged?.Invoke(this, value);
                }
            }
        }
    }

    protected virtual void OnValueChanged()
    {
    }
}
