namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// A store as the dealer list returns it.
/// </summary>
public class DealerDto
{
    public string DealerId { get; set; }

    public string Name { get; set; }

    public string CountryCode { get; set; }

    public string CountryName { get; set; }

    public string Email { get; set; }

    public string Address { get; set; }

    public string State { get; set; }

    public string ZipCode { get; set; }

    public string Phone { get; set; }

    public string City { get; set; }

    public double Latitude { get; set; }

    public double Longitude { get; set; }

    public bool IsB1Store { get; set; }
}
