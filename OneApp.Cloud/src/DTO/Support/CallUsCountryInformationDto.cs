/*
 * Country name, phone number and extra info text for one country.
 */
namespace OneApp.Cloud.DTO.Support;

public class CallUsCountryInformationDto
{
    public string Country { get; set; }
    public string Phone { get; set; }
    public string Info { get; set; }
}
