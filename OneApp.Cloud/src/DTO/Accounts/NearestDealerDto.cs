namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// A store near the user and its distance.
/// </summary>
public class NearestDealerDto
{
    public DealerDto Dealer { get; set; }

    public int DistanceInMeters { get; set; }
}
