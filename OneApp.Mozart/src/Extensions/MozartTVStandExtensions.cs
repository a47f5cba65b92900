/*
 * Maps the TV stand end-stop direction between the Mozart enum and the app's shared enum, in both
 * directions. Only CounterClockWise and ClockWise are recognized. Any other value throws a plain
 * Exception rather than being mapped to a fallback.
 */
using OneApp.Core.Models.Product.TVStand;
using System;

namespace OneApp.Mozart.Extensions
{
    internal static class MozartTVStandExtensions
    {
        /// <summary>
        /// Names match one to one, so converting a value and then converting it back returns the
        /// original.
        /// </summary>
        public static StandEndstopDirection Convert(this MozartStandEndstopDirection direction)
        {
            switch (direction)
            {
                case MozartStandEndstopDirection.CounterClockWise:
                    return StandEndstopDirection.CounterClockWise;
                case MozartStandEndstopDirection.ClockWise:
                    return StandEndstopDirection.ClockWise;
                default:
                    throw new Exception("Endstop direction doesn't exist");
            }
        }

        public static MozartStandEndstopDirection Convert(this StandEndstopDirection direction)
        {
            switch (direction)
            {
                case StandEndstopDirection.CounterClockWise:
                    return MozartStandEndstopDirection.CounterClockWise;
                case StandEndstopDirection.ClockWise:
                    return MozartStandEndstopDirection.ClockWise;
                default:
                    throw new Exception("Endstop direction doesn't exist");
            }
        }
    }
}
