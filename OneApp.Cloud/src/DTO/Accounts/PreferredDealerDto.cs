namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// The store the user prefers, and whether the user chose it.
/// </summary>
public class PreferredDealerDto
{
    public string DealerId { get; set; }

    public string DealerName { get; set; }

    public bool IsUserSelected { get; set; }
}
