/*
 * Produces a fixed set of three sample warranty requests for demo use, each with a product,
 * customer and parcel data. Their timestamps are computed from the current UTC time, so the
 * samples always look recent relative to when they are loaded. Together they cover three statuses
 * and the cases of a parcel going out, no parcels at all, and a parcel coming in with a conclusion
 * set.
 */
using OneApp.Core.Models.Warranty;

namespace OneApp.Helpers.Warranty;

internal static class WarrantyRequestDemoDataHelper
{
    /// <summary>
    /// Each call builds a new list and new objects, so callers can change the results without
    /// affecting later calls. The second request, for example, is created four days and last
    /// updated two days before the call.
    /// </summary>
    internal static List<WarrantyRequestStatus> LoadTestWarranties()
    {
        List<WarrantyRequestStatus> requests = [];

        // Sample one is in review: created and updated one day ago, with one outgoing parcel and
        // no conclusion yet.
        requests.Add(new WarrantyRequestStatus
        {
            OrderNumber = "TEST-1111",
            Created = DateTime.UtcNow.AddDays(-1),
            IsActive = true,
            LastUpdated = DateTime.UtcNow.AddDays(-1),
            Type = WarrantyType.Standard,
            ReferenceNumber = "TEST-1111REF",
            CustomerFaultDescription = "Something is wrong with the audio",
            Status = WarrantyStatus.InReview,
            Product = new WarrantyProduct
            {
                SerialNumber = "87654321",
                MaterialDescription = "Telvero A9 4.G Black/Black Walnut 2, GVA",
                ProductTypeId = Guid.Parse("0b8e39fe1d884c55a268faad8a79f391"),
            },
            Parcels =
            [
                new()
                {
                    // Outgoing here differs from the third sample's incoming parcel, which lets
                    // both parcel directions be shown.
                    Type = ParcelType.Outgoing,
                    Carrier = "DHL",
                    TrackingNumber = "46234623473",
                    TrackingUrl = "https://dhl.com/track/46234623473",
                }
            ],
            Customer = new WarrantyCustomer
            {
                CountryCode = "DK",
                Region = null,
                City = "Kgs. Lyngby",
                PostalCode = "2700",
            },
            Conclusion = null
        });

        // Sample two has product received status and an empty Parcels list rather than null, so
        // code that loops over parcels sees zero items.
        requests.Add(new WarrantyRequestStatus
        {
            OrderNumber = "TEST-2222",
            Created = DateTime.UtcNow.AddDays(-4),
            IsActive = true,
            LastUpdated = DateTime.UtcNow.AddDays(-2),
            Type = WarrantyType.Standard,
            ReferenceNumber = "TEST-2222REF",
            CustomerFaultDescription = "This is a longer description provided by the customer...",
            Status = WarrantyStatus.ProductReceived,
            Product = new WarrantyProduct
            {
                SerialNumber = "12345678",
                MaterialDescription = "JalnoRo Core Black 2",
                ProductTypeId = Guid.Parse("9ebccfa424384a119a714f5444124300"),
            },
            Parcels = [],
            Customer = new WarrantyCustomer
            {
                CountryCode = "DK",
                Region = null,
                City = "Kgs. Lyngby",
                PostalCode = "2700",
            },
            Conclusion = null,
        });

        // Sample three is closed. Of the three samples, only this one has a non-null Conclusion,
        // and its last update, one day ago, comes well after its creation eight days ago.
        requests.Add(new WarrantyRequestStatus
        {
            OrderNumber = "TEST-3333",
            Created = DateTime.UtcNow.AddDays(-8),
            IsActive = true,
            LastUpdated = DateTime.UtcNow.AddDays(-1),
            Type = WarrantyType.Standard,
            ReferenceNumber = "TEST-3333REF",
            CustomerFaultDescription = "Headphones have a tear in the ear cups",
            Status = WarrantyStatus.Closed,
            Product = new WarrantyProduct
            {
                SerialNumber = "22334455",
                MaterialDescription = "Telvero Portal",
                ProductTypeId = Guid.Parse("bf5d239aac414c36abe856d943bf8a50"),
            },
            Parcels =
            [
                new()
                {
                    // This incoming parcel reuses the first sample's tracking data; only its
                    // direction differs.
                    Type = ParcelType.Incoming,
                    Carrier = "DHL",
                    TrackingNumber = "46234623473",
                    TrackingUrl = "https://dhl.com/track/46234623473",
                }
            ],
            Customer = new WarrantyCustomer
            {
                CountryCode = "DK",
                Region = null,
                City = "Kgs. Lyngby",
                PostalCode = "2700",
            },
            Conclusion = WarrantyConclusion.Repaired
        });

        return requests;
    }
}
