/*
 * Read-only pairing of a Dealer with an integer distance in meters.
 */
namespace OneApp.Core.Models
{
    public class NearestDealer
    {
        public NearestDealer(Dealer dealer, int distanceInMeters)
        {
            Dealer = dealer;
            DistanceInMeters = distanceInMeters;
        }

        public Dealer Dealer { get; }

        public int DistanceInMeters { get; }
    }
}
