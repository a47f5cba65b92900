namespace OneApp.Core.Models.Ownership;

/// <summary>
/// The ownership keys of the user's products, stored as one cloud setting: serial number to key.
/// </summary>
public class OwnershipKeysInfo
{
    public Dictionary<string, string>? Keys { get; set; }
}
