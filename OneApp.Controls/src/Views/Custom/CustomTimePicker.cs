/*
 * A styled time picker whose screen-reader description is rebuilt whenever its Mode or
 * SelectedTime bindable property changes. Both property-changed callbacks call
 * SetTimeAccessibility, which reads the current values of both properties, so the description
 * always reflects the two together. In DayTime mode it speaks the clock time. In CountUp mode it
 * speaks the hours and minutes between now and SelectedTime.
 */
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Core.Models.Common;
using OneApp.Styles;
using OneApp.Strings;
using TimePicker = Microsoft.Maui.Controls.TimePicker;
using iOS = Microsoft.Maui.Controls.PlatformConfiguration.iOS;
using iOSSpecific = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace OneApp.Controls.Views.Custom;

public class CustomTimePicker : TimePicker
{

    static void SelectedTimeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is CustomTimePicker timePicker)
        {
            timePicker.SetTimeAccessibility();
        }
    }
    
    static void PickerModeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is CustomTimePicker timePicker)
        {
            timePicker.SetTimeAccessibility();
        }
    }

    public CustomTimePicker()
    {
        HeightRequest = 60;
        FontFamily = "RalvinexSupreme-Bold";
        Margin = new Thickness(16, 0, 16, 32);
        FontSize = 26;
        TextColor = RalvinexColors.Black;
        BackgroundColor = RalvinexColors.ActionGrey;
        this.SetAccessibilityRole(AccessibilityViewType.Button);
        
        // On iOS, the picker commits its value only when the user finishes picking, not on each
        // wheel movement.
        this.On<iOS>().SetUpdateMode(iOSSpecific.UpdateMode.WhenFinished);
    }
    
    public static readonly BindableProperty PickerModeProperty =
        BindableProperty.Create(
            propertyName: "Mode",
            returnType: typeof(PickerMode),
            declaringType: typeof(CustomTimePicker),
            defaultValue: PickerMode.DayTime,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: PickerModeChanged
        );
    
    public PickerMode Mode
    {
        get => (PickerMode)GetValue(PickerModeProperty);
        set => SetValue(PickerModeProperty, value);
    }

    /// <summary>
    /// The default DateTime.Now is read once, when this static field is initialized, so every
    /// instance starts with that same moment.
    /// </summary>
    public static readonly BindableProperty SelectedTimeProperty =
        BindableProperty.Create(
            propertyName: "SelectedTime",
            returnType: typeof(DateTime),
            declaringType: typeof(CustomTimePicker),
            defaultValue: DateTime.Now,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: SelectedTimeChanged
        );

    public DateTime SelectedTime
    {
        get => (DateTime)GetValue(SelectedTimeProperty);
        set => SetValue(SelectedTimeProperty, value);
    }
    
    private void SetTimeAccessibility()
    {
        // Stays empty for any mode other than DayTime or CountUp, clearing the description.
        var speechText = string.Empty;
        if (Mode == PickerMode.DayTime)
        {
            speechText = SelectedTime.ToString("hh:mm tt");
            this.SetDescription(speechText);
        }
        else if (Mode == PickerMode.CountUp)
        {
            // Rounds the gap up to whole minutes. For example, 90.2 minutes ahead becomes 91,
            // which is 1 hour and 31 minutes and is spoken as 1, the singular hour text, 31, then
            // the plural minute text.
            var remainingTimeSpan = TimeSpan.FromMinutes(Math.Ceiling((SelectedTime - DateTime.Now).TotalMinutes));
            var hours =  remainingTimeSpan.Hours;
            var minutes = remainingTimeSpan.Minutes;
            var hourText = hours == 1 ? FeatureResources.Hour : FeatureResources.Hours;
            var minuteText = minutes == 1 ? FeatureResources.Minute : FeatureResources.Minutes;
            // Zero parts are left out, and when both parts are zero the minute form is still
            // spoken.
            if (hours > 0 && minutes > 0)
                speechText = $"{hours} {hourText} {minutes} {minuteText}";
            else if (hours > 0)
                speechText = $"{hours} {hourText}";
            else
                speechText = $"{minutes} {minuteText}";
        }
        
        this.SetDescription(speechText);
    }
}
