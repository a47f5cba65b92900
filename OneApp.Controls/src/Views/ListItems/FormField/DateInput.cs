using System.Globalization;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.FormField;

/// <summary>
///     Represents an input that picks a date. The view model's Value holds the date as text in the
///     current culture's short date format; text that does not parse leaves the picker unchanged.
/// </summary>
public class DateInput : InputBase
{
    private readonly DatePicker _datePicker = new();
    private DateInputViewModel? _viewModel;

    public DateInput()
    {
        _datePicker.FontFamily = "RalvinexSupreme-Regular";
        _datePicker.FontSize = 15;
        _datePicker.Margin = new Thickness(8, 0);
        _datePicker.BackgroundColor = RalvinexColors.ActionGrey;
        _datePicker.Format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        _datePicker.SetBinding(DatePicker.IsEnabledProperty, nameof(IsEnabled));
        _datePicker.DateSelected += OnDateSelected;
        _datePicker.Focused += (_, _) => IsActive = true;
        _datePicker.Unfocused += (_, _) => IsActive = false;

        Children.Add(_datePicker);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (_viewModel != null)
        {
            _viewModel.ValueChanged -= OnValueChanged;
        }

        _viewModel = BindingContext as DateInputViewModel;
        if (_viewModel != null)
        {
            _viewModel.ValueChanged += OnValueChanged;
            ShowDate(_viewModel.Value);
        }
    }

    private void OnValueChanged(object? sender, InputEventArgs e) => ShowDate(e.NewValue);

    private void ShowDate(string? value)
    {
        if (DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date))
        {
            _datePicker.Date = date;
        }
    }

    private void OnDateSelected(object? sender, DateChangedEventArgs e)
    {
        if (_viewModel != null && _datePicker.Date is DateTime date)
        {
            _viewModel.Value = date.ToString("d", CultureInfo.CurrentCulture);
        }
    }
}
