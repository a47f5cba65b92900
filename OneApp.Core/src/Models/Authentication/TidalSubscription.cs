/*
 * Models a subscription response for System.Text.Json and narrows it to the status and type the
 * app keeps. A [JsonIgnore] with no condition makes System.Text.Json skip a property when reading
 * and when writing. So only Status and Subscription of TidalSubscriptionResult come from JSON, and
 * the rest keep their defaults unless set in code.
 */
using System;
using System.Text.Json.Serialization;
using OneApp.Core.Models.Http;

namespace OneApp.Core.Models.Authentication;

public class TidalSubscription
{
    /// <summary>
    /// Enum values are read and written as their names, not numbers.
    /// </summary>
    [JsonPropertyName("type")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TidalSubscriptionTypesEnum Type { get; set; }

    [JsonPropertyName("offlineGracePeriod")]
    public int OfflineGracePeriod { get; set; }
}

public class TidalSubscriptionResult
{
    [JsonPropertyName("startDate")]
    [JsonConverter(typeof(DateTimeConverter))]
    [JsonIgnore]
    public DateTime StartDate { get; set; }

    [JsonPropertyName("validUntil")]
    [JsonConverter(typeof(DateTimeConverter))]
    [JsonIgnore]
    public DateTime ValidUntil { get; set; }

    [JsonPropertyName("status")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TidalSubscriptionStatusEnum Status { get; set; }

    [JsonPropertyName("subscription")]
    public TidalSubscription Subscription { get; set; }

    [JsonPropertyName("highestSoundQuality")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    [JsonIgnore]
    public TidalSubscriptionHighestSoundQualitiesEnum HighestSoundQuality { get; set; }

    [JsonPropertyName("hasPremiumAccess")]
    [JsonIgnore]
    public bool HasPremiumAccess { get; set; }

    [JsonPropertyName("canGetTrial")]
    [JsonIgnore]
    public bool CanGetTrial { get; set; }

    [JsonPropertyName("paymentType")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    [JsonIgnore]
    public TidalSubscriptionPaymentTypesEnum PaymentType { get; set; }

    [JsonPropertyName("paymentOverdue")]
    [JsonIgnore]
    public bool PaymentOverdue { get; set; }
}

public class TidalUserSubscription
{
    public TidalUserSubscription(TidalSubscriptionResult tidalSubscriptionResult)
    {
        // A null result gives Unknown status, and a null result or subscription leaves Type at the
        // enum's zero value.
        Status = tidalSubscriptionResult?.Status ?? TidalSubscriptionStatusEnum.Unknown;
        Type = tidalSubscriptionResult?.Subscription?.Type ?? default;
    }

    public TidalSubscriptionStatusEnum Status { get; }
        
    public TidalSubscriptionTypesEnum Type { get; }

}
