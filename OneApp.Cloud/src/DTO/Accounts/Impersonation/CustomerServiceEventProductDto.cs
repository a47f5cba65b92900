namespace OneApp.Cloud.DTO.Accounts.Impersonation;

/// <summary>
/// One product handled in a service event.
/// </summary>
public class CustomerServiceEventProductDto
{
    public string SerialNumber { get; set; }

    public string ProductComment { get; set; }

    public string ProductAction { get; set; }
}
