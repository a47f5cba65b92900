/*
 * Immutable record of one dealer: the constructor sets every value once, and each is read through
 * a get-only property. Strings are stored as given, with no null checks or trimming, and Latitude
 * and Longitude have no range check.
 */
namespace OneApp.Core.Models
{
    public class Dealer
    {
        /// <summary>
        /// Most parameters are consecutive strings, so swapped arguments still compile. Note that
        /// city comes after phone, not next to address or state. Named arguments at call sites
        /// guard against mix-ups.
        /// </summary>
        public Dealer(
            string dealerId, string name, string countryCode, string countryName, string email,
            string address, string state, string zipCode, string phone, string city,
            double latitude, double longitude, bool isB1Store)
        {
            DealerId = dealerId;
            Name = name;
            CountryCode = countryCode;
            CountryName = countryName;
            Email = email;
            Address = address;
            State = state;
            ZipCode = zipCode;
            Phone = phone;
            City = city;
            Latitude = latitude;
            Longitude = longitude;
            IsB1Store = isB1Store;
        }

        public string DealerId { get; }
        public string Name { get; }    
        public string CountryCode { get; }
        public string CountryName { get; }
        public string Email { get; }
        public string Address { get; }
        public string State { get; }
        public string ZipCode { get; }
        public string Phone { get; }
        public string City { get; }
        public double Latitude { get; }
        public double Longitude { get; }
        public bool IsB1Store { get; }
    }
}
