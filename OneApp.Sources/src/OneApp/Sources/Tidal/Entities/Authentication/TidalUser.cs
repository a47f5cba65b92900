/*
 * Holds the signed-in user's account details as a System.Text.Json model. Most properties carry
 * both a JSON name and JsonIgnore, so only the un-ignored string properties are read from JSON.
 * The rest keep their default values unless code sets them.
 */
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities.Authentication;

/// <summary>
/// Account data for the signed-in user.
/// </summary>
public class TidalUser
{
    /// <summary>
    /// JsonIgnore with no condition makes System.Text.Json skip this property when reading as well
    /// as writing, so UserId stays 0 after deserialization unless code assigns it.
    /// </summary>
    [JsonPropertyName("userId")]
    [JsonIgnore]
    public long UserId { get; set; }

    /// <summary>
    /// Only Email, FirstName, LastName, Nickname and Username take part in serialization.
    /// </summary>
    [JsonPropertyName("email")]
    public string Email { get; set; }

    [JsonPropertyName("countryCode")]
    [JsonIgnore]
    public string CountryCode { get; set; }

    [JsonPropertyName("fullName")]
    [JsonIgnore]
    public string FullName { get; set; }

    /// <summary>
    /// FirstName, LastName, Nickname and Username round-trip; any of them absent from the JSON
    /// stays null.
    /// </summary>
    [JsonPropertyName("firstName")]
    public string FirstName { get; set; }

    [JsonPropertyName("lastName")]
    public string LastName { get; set; }

    [JsonPropertyName("nickname")]
    public string Nickname { get; set; }

    [JsonPropertyName("username")]
    public string Username { get; set; }

    [JsonPropertyName("address")]
    [JsonIgnore]
    public string Address { get; set; }

    [JsonPropertyName("city")]
    [JsonIgnore]
    public string City { get; set; }

    [JsonPropertyName("postalcode")]
    [JsonIgnore]
    public string Postalcode { get; set; }

    [JsonPropertyName("usState")]
    [JsonIgnore]
    public string UsState { get; set; }

    [JsonPropertyName("phoneNumber")]
    [JsonIgnore]
    public string PhoneNumber { get; set; }

    [JsonPropertyName("birthday")]
    [JsonIgnore]
    public string Birthday { get; set; }

    /// <summary>
    /// ChannelId, ParentId, Created, Updated and FacebookUid are non-nullable longs, so while
    /// skipped they read as 0 rather than null.
    /// </summary>
    [JsonPropertyName("channelId")]
    [JsonIgnore]
    public long ChannelId { get; set; }

    [JsonPropertyName("parentId")]
    [JsonIgnore]
    public long ParentId { get; set; }

    [JsonPropertyName("acceptedEULA")]
    [JsonIgnore]
    public bool AcceptedEULA { get; set; }

    [JsonPropertyName("created")]
    [JsonIgnore]
    public long Created { get; set; }

    [JsonPropertyName("updated")]
    [JsonIgnore]
    public long Updated { get; set; }

    [JsonPropertyName("facebookUid")]
    [JsonIgnore]
    public long FacebookUid { get; set; }

    [JsonPropertyName("appleUid")]
    [JsonIgnore]
    public string AppleUid { get; set; }

    [JsonPropertyName("googleUid")]
    [JsonIgnore]
    public string GoogleUid { get; set; }

    /// <summary>
    /// EmailVerified and NewUser are skipped too, so they read false whatever the JSON holds.
    /// </summary>
    [JsonPropertyName("emailVerified")]
    [JsonIgnore]
    public bool EmailVerified { get; set; }

    [JsonPropertyName("newUser")]
    [JsonIgnore]
    public bool NewUser { get; set; }
}
