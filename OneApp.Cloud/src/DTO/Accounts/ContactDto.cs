namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// The account's contact details (api/v1/user/contact). Birthday and Gender travel as text.
/// </summary>
public class ContactDto
{
    public string Address1 { get; set; }

    public string Address2 { get; set; }

    public string Birthday { get; set; }

    public string City { get; set; }

    public string CompanyName { get; set; }

    public string CountryCode { get; set; }

    public string Email { get; set; }

    public string FirstName { get; set; }

    public string Language { get; set; }

    public string LastName { get; set; }

    public MobilePhoneDto Phone { get; set; }

    public string Salutation { get; set; }

    public string Gender { get; set; }

    public string State { get; set; }

    public string ZipCode { get; set; }
}
