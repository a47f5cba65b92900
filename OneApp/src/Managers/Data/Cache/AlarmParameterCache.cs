// @Note
// Please create a new file for every new model/Type of data passed by Navigation
// so for example, if you need to send a big list, pls create a new file with the list name that will containt all the tranfer code

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using OneApp.Core.Enums;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.AlarmsAndTimers;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Alarms;

namespace OneApp.Managers.Data.Cache;

/// <summary>
/// Static hand-off slots between pages; values stay set until overwritten, so a page may read data
/// left by an earlier navigation.
/// </summary>
public static class AlarmParameterCache
{
    // used when you want to go to a page, but also pass data to it
    public static ProductInfo Product { get; set; }

    // add timer because if you come from Timer item and pass it to desinat page you need the Timer itself too so that you can cancel it on the Detail page if gets cancelled
    public static System.Threading.Timer Timer { get; set; }

    // pass Mozart Music import Alarm
    public static AlarmItem AlarmMozart { get; set; }

    // pass Mozart Music import Timer
    public static TimerItem TimerMozart { get; set; }

    // used to update the list of Available(Valid) Days to recuree a Alarm
    public static List<AlarmRecuringDayViewModel> RecuringDays { get; set; }

    // used to contain the list of available actions for the ContentPage => pass from Alarm Detail to AlarmTypeEditionCarousel
    public static List<AlarmActionItemViewModel> AlarmActionsToSelectFrom { get; set; }

    /// <summary>
    /// Every slot is overwritten, so omitted optional arguments reset earlier values to null.
    /// </summary>
    public static void ContentPageTransition(ProductInfo product, System.Threading.Timer timer = null, AlarmItem alarmMozart = null, TimerItem timerMozart = null)
    {
        Product = product;
        Timer = timer;
        AlarmMozart = alarmMozart;
        TimerMozart = timerMozart;
    }

    public static void ContentPageTransition(List<AlarmRecuringDayViewModel> recuringDays) => RecuringDays = recuringDays;

    public static void ContentPageTransition(List<AlarmActionItemViewModel> alarmActionsToSelect) => AlarmActionsToSelectFrom = alarmActionsToSelect;

    public static List<AlarmRecuringDayViewModel> MakeDaysList(ILanguageProvider languageProvider)
    {
        var list = new List<AlarmRecuringDayViewModel>();
        var culture = CultureInfo.CurrentUICulture;
        // DayNames is indexed by DayOfWeek, starting at Sunday as 0, which the cast below relies
        // on.
        var dayNames = culture.DateTimeFormat.DayNames.ToList();

        var firstDayOfWeek = languageProvider.GetFirstDayOfTheWeek();

        // The title comes from app resources, not from dayNames; dayNames only supplies the seven
        // indices.
        var orderedDays = dayNames
            .Select((d, i) => (Title: Convert((DayOfWeek)i), Index: i, Day: (DayOfWeek)i))
            .OrderBy(t => (((int)t.Day - (int)firstDayOfWeek) + 7) % 7);

        foreach (var day in orderedDays)
        {
            var vm = new AlarmRecuringDayViewModel();
            vm.Title = day.Title;
            // Chinese weekday names end in the distinguishing character, so the last character is
            // used there; other languages use the first. An empty title gives "\0".
            vm.AbbreviatedTitle = culture.TwoLetterISOLanguageName == "zh" ? day.Title.LastOrDefault().ToString().ToUpper() : day.Title.FirstOrDefault().ToString().ToUpper();
            vm.DayOfWeek = day.Day;
            list.Add(vm);
        }

        return list;
    }

    private static string Convert(DayOfWeek day)
    {
        return day switch
        {
            DayOfWeek.Monday => FeatureResources.ProductAlarmsAndTimersMonday,
            DayOfWeek.Tuesday => FeatureResources.ProductAlarmsAndTimersTuesday,
            DayOfWeek.Wednesday => FeatureResources.ProductAlarmsAndTimersWednesday,
            DayOfWeek.Thursday => FeatureResources.ProductAlarmsAndTimersThursday,
            DayOfWeek.Friday => FeatureResources.ProductAlarmsAndTimersFriday,
            DayOfWeek.Saturday => FeatureResources.ProductAlarmsAndTimersSaturday,
            DayOfWeek.Sunday => FeatureResources.ProductAlarmsAndTimersSunday,
            _ => throw new ArgumentOutOfRangeException(nameof(day)),
        };
    }
}
