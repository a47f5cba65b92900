namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// The contact's phone, sent as an object that wraps the number.
/// </summary>
public class MobilePhoneDto
{
    public string Number { get; set; }
}
