/*
 * Settable record of one shipped parcel: type, tracking data, carrier, and nullable pickup and
 * receipt times.
 */
namespace OneApp.Core.Models.Warranty
{
    using System;

    public class Parcel
    {
        public ParcelType Type { get; set; }

        public string TrackingNumber { get; set; }

        public string TrackingUrl { get; set; }

        public string Carrier { get; set; }

        public DateTime? PickedUp { get; set; }

        public DateTime? Received { get; set; }
    }
}
