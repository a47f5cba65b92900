/*
 * Settable location fields for a warranty customer: postal code, city, region, country code.
 */
namespace OneApp.Core.Models.Warranty
{
    public class WarrantyCustomer
    {
        public string PostalCode { get; set; }

        public string City { get; set; }

        public string Region { get; set; }

        public string CountryCode { get; set; }
    }
}
