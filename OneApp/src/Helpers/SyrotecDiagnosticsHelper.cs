/*
 * Turns sensor diagnostic indications into text and list-cell view models for two displays. The
 * sensor history shows each reading with its raw data, and the activity log shows notable events
 * with the earbud side. Each conversion branches on the reporting sensor and reads only that
 * sensor's status block, and missing values become empty strings. Fixed English labels are wrapped
 * in DoNotTranslate, while tap gestures and sides come from localized resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Models.Diagnostics;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Strings;

namespace OneApp.Helpers;

public static class SyrotecDiagnosticsHelper
{
    /// <summary>
    /// Null or an event not listed yields an empty string.
    /// </summary>
    public static string ConvertIMUEventToText(icm45605Eventt? ev)
    {
        if (!ev.HasValue)
        {
            return string.Empty;
        }

        switch (ev)
        {
            case icm45605Eventt.SingleTap:
                return FeatureResources.ProductSupportDailyUseGestureTap;
            case icm45605Eventt.DoubleTap:
                return FeatureResources.ProductSupportDailyUseGestureDoubleTap;
            case icm45605Eventt.TiltDetection:
                return "Tilt detected".DoNotTranslate();
            case icm45605Eventt.Wom:
                return "Wake on motion".DoNotTranslate();
            case icm45605Eventt.Smd:
                return "Significant motion detected".DoNotTranslate();
            case icm45605Eventt.R2w:
                return "Raise to wake".DoNotTranslate();
        }

        return string.Empty;
    }

    /// <summary>
    /// Null and any side other than left or right give an empty string, so callers can pass a
    /// missing side directly.
    /// </summary>
    public static string ConvertSideToString(SideT? side)
    {
        if (!side.HasValue)
        {
            return string.Empty;
        }

        switch (side)
        {
            case SideT.SideLeft:
                return FeatureResources.GenericLeft;
            case SideT.SideRight:
                return FeatureResources.GenericRight;
        }

        return string.Empty;
    }

    /// <summary>
    /// Each sensor fills sensorData and detectionResult in its own way. A sensor not listed leaves
    /// both empty, and the cell is still created, with the timestamp formatted as 24-hour HH:mm:ss.
    /// </summary>
    public static ActionCellBaseViewModel ConvertIndicationToSensorHistoryViewModel(SensorDiagnosticInd ind)
    {
        var sensorData = string.Empty;
        var detectionResult = string.Empty;
        if (ind.Sensor == diagDeviceIdt.Df8800)
        {
            sensorData = ind.HeadbandStatus?.RawValue.ToString();
            // The headband counts as triggered when its raw reading is above zero. A missing
            // status gives Not triggered and, through the ?? below, empty sensor data.
            detectionResult = ind.HeadbandStatus  is { RawValue: > 0 } ?
                "Triggered".DoNotTranslate() : "Not triggered".DoNotTranslate();
        }
        else if (ind.Sensor == diagDeviceIdt.Iqs7223)
        {
            // Shows counts with the delta in parentheses, e.g. Counts 512 and Delta 37 give
            // "512(37)". With no status both parts are empty and the text is just "()".
            sensorData = $"{ind.WearDetectStatusDH14?.Counts}({ind.WearDetectStatusDH14?.Delta})";
            var state = ind.WearDetectStatusDH14?.State;
            // Only an explicit WearDetectTrue counts as detected; a missing state reads as Not
            // detected.
            detectionResult = state.HasValue && state.Value == wearDetectStatust.WearDetectTrue ?
                "Detected".DoNotTranslate() :
                "Not detected".DoNotTranslate();
        }
        else if (ind.Sensor == diagDeviceIdt.Tmd2635)
        {
            sensorData = $"{ind.WearDetectStatusDE16?.Value}";
            var state = ind.WearDetectStatusDE16?.State;
            detectionResult = state.HasValue && state.Value == wearDetectStatust.WearDetectTrue ?
                "Detected".DoNotTranslate() :
                "Not detected".DoNotTranslate();
        }

        return new DiagnosticActionCellViewModel(ind.Timestamp.ToString("HH:mm:ss"), detectionResult, sensorData ?? string.Empty, ind.Timestamp);
    }

    /// <summary>
    /// Uses each reason's enum name and keeps the history order.
    /// </summary>
    public static List<string> ConvertWakeHistoryToText(List<wakeUpReasont> history)
    {
        return history.Select(x => x.ToString()).ToList();
    }

    /// <summary>
    /// Returns null for a null indication, for sensors not listed, and for headband readings that
    /// are not triggered, so callers must skip null entries.
    /// </summary>
    public static ActionCellBaseViewModel? ConvertIndicationToActivityLogViewModel(SensorDiagnosticInd indication)
    {
        var side = ConvertSideToString(indication?.Side);
        var detectionResult = string.Empty;

        // A null indication matches no case, so indication is non-null inside every case.
        switch (indication?.Sensor)
        {
            case diagDeviceIdt.Icm45605:
                detectionResult = ConvertIMUEventToText(indication.IMUStatus);
                // Motion events pass an empty third value, while the wear and headband entries
                // pass the side there.
                return new DiagnosticActionCellViewModel(indication.Timestamp.ToString("HH:mm:ss"), detectionResult, string.Empty, indication.Timestamp);
            case diagDeviceIdt.Iqs7223:
                // Unlike the sensor history, this prefixes the result with Wear and puts the side
                // in the cell instead of raw sensor data.
                detectionResult = ("Wear " + (indication.WearDetectStatusDH14?.State != null && indication.WearDetectStatusDH14?.State == wearDetectStatust.WearDetectTrue ?
                    "Detected" :
                    "Not detected")).DoNotTranslate();
                return new DiagnosticActionCellViewModel(indication.Timestamp.ToString("HH:mm:ss"), detectionResult ?? string.Empty, side, indication?.Timestamp ?? DateTime.Now);
            case diagDeviceIdt.Tmd2635:
                detectionResult = ("Wear " + (indication.WearDetectStatusDE16?.State != null && indication.WearDetectStatusDE16?.State == wearDetectStatust.WearDetectTrue ?
                    "Detected" :
                    "Not detected")).DoNotTranslate();
                return new DiagnosticActionCellViewModel(indication.Timestamp.ToString("HH:mm:ss"), detectionResult ?? string.Empty, side, indication?.Timestamp ?? DateTime.Now);
            case diagDeviceIdt.Df8800:
                // Accoridng to headband doc a force sensor trigger shuold only be noted if 
                // triggered is true.
                if (indication.HeadbandStatus?.Triggered == true)
                {
                    // This uses the Triggered flag, whereas the sensor history treats any RawValue
                    // above zero as triggered.
                    detectionResult = "Force sensor triggered".DoNotTranslate();
                    return new DiagnosticActionCellViewModel(indication.Timestamp.ToString("HH:mm:ss"), detectionResult ?? string.Empty, side, indication.Timestamp);
                }
                break;
        }

        return null;
    }
}
