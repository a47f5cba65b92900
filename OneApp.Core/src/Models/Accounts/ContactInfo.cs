namespace OneApp.Core.Models.Accounts;

/// <summary>
/// The user's contact details and address as kept on the account. Birthday, salutation and gender
/// are held as text: the date in invariant form, the other two as enum names.
/// </summary>
public class ContactInfo
{
    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string CompanyName { get; set; }

    public string Email { get; set; }

    public string Phone { get; set; }

    public string Address1 { get; set; }

    public string Address2 { get; set; }

    public string City { get; set; }

    public string State { get; set; }

    public string ZipCode { get; set; }

    public string CountryCode { get; set; }

    public string Language { get; set; }

    public string Birthday { get; set; }

    public string Salutation { get; set; }

    public string Gender { get; set; }
}
