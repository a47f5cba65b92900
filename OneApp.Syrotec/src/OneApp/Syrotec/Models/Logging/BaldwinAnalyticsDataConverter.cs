/*
 * Decodes packed 32-bit analytics words into timestamped events, then into AnalyticsEvent objects.
 * Words whose low byte is 0xFF are time markers that set an absolute base time; every other word
 * is an event timed as an offset from the latest marker. Events seen before any marker are
 * dropped, and the last base time is returned so that a following batch can continue from it.
 * Event ids and states become names through fixed lookup tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models.Product.Analytics;
using OneApp.Logging.Analytics;

namespace OneApp.Syrotec.Models.Logging;

public static class BaldwinAnalyticsDataConverter
{
    /// <summary>
    /// Ids 0 through 31 have names; any other id yields unknown.
    /// </summary>
    public static string GetEventName(byte id)
    {
        return id switch
        {
            0 => "powerOn",
            1 => "powerOff",
            2 => "GVAButtonPressShort",
            3 => "GVAButtonPressLong",
            4 => "enterPairing",
            5 => "exitPairing",
            6 => "pairingSuccessful",
            7 => "cancelPairing",
            8 => "pairingFail",
            9 => "reconnectFailed",
            10 => "deviceDisconnected",
            11 => "SLCConnected",
            12 => "A2dpConnected",
            13 => "avrcpPause",
            14 => "avrcpPlay",
            15 => "avrcpPlayPause",
            16 => "avrcpSkipForward",
            17 => "usbPlayPause",
            18 => "usbStop",
            19 => "usbPlay",
            20 => "usbPause",
            21 => "usbFwd",
            22 => "usbBack",
            23 => "ancUpdate",
            24 => "ancButtonPressLong",
            25 => "ancButtonPressShort",
            26 => "analogAudioConnected",
            27 => "analogAudioDisconnected",
            28 => "chargerConnected",
            29 => "chargerDisconnected",
            30 => "volumeUp",
            31 => "volumeDown",
            _ => "unknown",
        };
    }

    /// <summary>
    /// States 0 through 15 have names; any other value yields unknown.
    /// </summary>
    public static string GetStateName(uint state)
    {
        return state switch
        {
            0 => "deviceLimbo",
            1 => "deviceConnectable",
            2 => "deviceConnDiscoverable",
            3 => "deviceConnected",
            4 => "deviceOutgoingCallEstablish",
            5 => "deviceIncomingCallEstablish",
            6 => "deviceActiveCallSCO",
            7 => "deviceTestMode",
            8 => "deviceThreeWayCallWaiting",
            9 => "deviceThreeWayCallOnHold",
            10 => "deviceThreeWayMulticall",
            11 => "deviceIncomingCallOnHold",
            12 => "deviceActiveCallNoSCO",
            13 => "deviceA2DPStreaming",
            14 => "deviceLowBattery",
            15 => "deviceInConfigMode",
            _ => "unknown",
        };
    }

    internal static List<AnalyticsEvent> Convert(List<BaldwinAnalyticsEvent> baldwinEvents, string serial, string swVersion, string typeNumber)
    {
        // Every event becomes a GenericBaldwinAnalyticsEvent carrying its state name, since the
        // switch has only the default arm.
        return baldwinEvents
            .Select(e => e.EventType switch
            {
                _ => (AnalyticsEvent)new GenericBaldwinAnalyticsEvent(serial, e.EventType, e.StateName, e.Date, swVersion, typeNumber),
            })
            .ToList();
    }

    internal static (List<BaldwinAnalyticsEvent>, DateTime?) Convert(List<uint> events, DateTime? time = null)
    {
        var result = new List<BaldwinAnalyticsEvent>();
        foreach (var e in events)
        {
            var evt = Convert(e, time);
            if (evt is not null)
            {
                // Markers replace the base time used for later words and are not added to the
                // result.
                if (evt.EventType == 0xFF)
                {
                    time = evt.Date;
                }
                else
                {
                    result.Add(evt);
                }
            }
        }
        // The returned time is the last marker seen, or the passed-in time if no marker came.
        return (result, time);
    }

    private static BaldwinAnalyticsEvent? Convert(uint analyticsEvent, DateTime? absTime)
    {
        var eventBytes = BitConverter.GetBytes(analyticsEvent);
        // Reversing on big-endian hosts makes index 0 the least significant byte on every
        // platform.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(eventBytes);
        }
        var eventType = eventBytes[0];
        if (eventType == 0xFF)
        {
            // Bytes 1 to 3 form a little-endian count of 300-second steps since 1970 UTC; for
            // example, bytes 0x10 0x00 0x00 give 16 * 300 = 4800 seconds.
            int secondsSinceEpoch = (eventBytes[1] + (eventBytes[2] << 8) + (eventBytes[3] << 16)) * 300;
            var time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            time = time.AddSeconds(secondsSinceEpoch);
            return new BaldwinAnalyticsEvent(0xFF, time, []);
        }

        if (absTime is null)
        {
            // The analytics are overflowed and time marker is not set.
            return null;
        }

        var date = GetTime(eventBytes[1], absTime.Value);
        if (date is null)
        {
            return null;
        }

        // Bytes 2 and 3 become the payload; the last one is later read as the state.
        return new BaldwinAnalyticsEvent(eventType, date.Value, [eventBytes[2], eventBytes[3]]);
    }

    private static DateTime? GetTime(byte data, DateTime absTime)
    {
        // The two low bits pick the unit, and the upper six bits, left in place, are the amount;
        // 0x09 gives unit 1 and amount 8, so eight minutes after the base.
        int unit = data & 0x03;
        int amount = data & 0xFC;
        return unit switch
        {
            0 => absTime.AddSeconds(amount),
            1 => absTime.AddMinutes(amount),
            2 => absTime.AddHours(amount),
            3 => absTime.AddDays(amount),
            _ => null,
        };
    }
}
