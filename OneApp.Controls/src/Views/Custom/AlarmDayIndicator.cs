using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Custom;

/// <summary>
/// Row of seven round day markers starting at FirstDayOfWeek; the days in ActiveDays are filled
/// black. When editable, tapping a day adds it to or removes it from the bound ActiveDays list
/// itself and then runs ActiveDaysChangedCommand.
/// </summary>
public class AlarmDayIndicator : HorizontalStackLayout
{
    public static readonly BindableProperty ActiveDaysProperty =
        BindableProperty.Create(nameof(ActiveDays), typeof(List<DayOfWeek>), typeof(AlarmDayIndicator), null, propertyChanged: OnDaysChanged);

    public static readonly BindableProperty FirstDayOfWeekProperty =
        BindableProperty.Create(nameof(FirstDayOfWeek), typeof(DayOfWeek), typeof(AlarmDayIndicator), DayOfWeek.Monday, propertyChanged: OnDaysChanged);

    public static readonly BindableProperty ActiveDaysChangedCommandProperty =
        BindableProperty.Create(nameof(ActiveDaysChangedCommand), typeof(ICommand), typeof(AlarmDayIndicator));

    private readonly bool _isEditable;
    private readonly double _size;

    public AlarmDayIndicator(bool isEditable, double size)
    {
        _isEditable = isEditable;
        _size = size;
        Spacing = 4;
        BuildDays();
    }

    public List<DayOfWeek> ActiveDays
    {
        get => (List<DayOfWeek>)GetValue(ActiveDaysProperty);
        set => SetValue(ActiveDaysProperty, value);
    }

    public DayOfWeek FirstDayOfWeek
    {
        get => (DayOfWeek)GetValue(FirstDayOfWeekProperty);
        set => SetValue(FirstDayOfWeekProperty, value);
    }

    public ICommand ActiveDaysChangedCommand
    {
        get => (ICommand)GetValue(ActiveDaysChangedCommandProperty);
        set => SetValue(ActiveDaysChangedCommandProperty, value);
    }

    private static void OnDaysChanged(BindableObject bindable, object oldValue, object newValue)
        => ((AlarmDayIndicator)bindable).BuildDays();

    private void BuildDays()
    {
        Children.Clear();
        for (var i = 0; i < 7; i++)
        {
            var day = (DayOfWeek)(((int)FirstDayOfWeek + i) % 7);
            var isActive = ActiveDays?.Contains(day) == true;

            var marker = new Border
            {
                WidthRequest = _size,
                HeightRequest = _size,
                StrokeThickness = 0,
                StrokeShape = new RoundRectangle { CornerRadius = _size / 2 },
                BackgroundColor = isActive ? RalvinexColors.RalvinexBlack : RalvinexColors.ActionGrey,
                Content = new B22Label
                {
                    Text = CultureInfo.CurrentCulture.DateTimeFormat.GetShortestDayName(day),
                    TextColor = isActive ? RalvinexColors.RalvinexWhite : RalvinexColors.RalvinexBlack,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                },
            };

            if (_isEditable)
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += (_, _) => ToggleDay(day);
                marker.GestureRecognizers.Add(tap);
            }

            Children.Add(marker);
        }
    }

    private void ToggleDay(DayOfWeek day)
    {
        if (ActiveDays == null)
        {
            return;
        }

        if (!ActiveDays.Remove(day))
        {
            ActiveDays.Add(day);
        }

        BuildDays();
        ActiveDaysChangedCommand?.Execute(null);
    }
}
