namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// The account-wide switches the user can change.
/// </summary>
public class AccountOptionsDto
{
    public bool AnalyticsEnabled { get; set; }

    public bool DranoLorEnabled { get; set; }

    public bool? ProactiveSupport { get; set; }
}
