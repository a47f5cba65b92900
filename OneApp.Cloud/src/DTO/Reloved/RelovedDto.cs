/*
 * Certification details of a product: model, colour, production year, certification date and
 * certifier, warranty years, and a condition level from RelovedConditionEnum.
 */
using System;
using System.Text.Json.Serialization;
using OneApp.Core.Models.Enums;

namespace OneApp.Cloud.DTO.Reloved;

public class RelovedDto
{
    [JsonPropertyName("productModelDescription")]
    public string ProductModelDescription { get; set; }

    [JsonPropertyName("productColor")]
    public string ProductColor { get; set; }

    /// <summary>
    /// This is a plain int, so a missing year reads as 0, and WarrantyYears works the same way.
    /// </summary>
    [JsonPropertyName("productionYear")]
    public int ProductionYear { get; set; }

    [JsonPropertyName("certifiedDate")]
    public DateTime CertifiedDate { get; set; }

    [JsonPropertyName("certifiedBy")]
    public string CertifiedBy { get; set; }

    [JsonPropertyName("warrantyYears")]
    public int WarrantyYears { get; set; }

    [JsonPropertyName("conditionLevel")]
    public RelovedConditionEnum ConditionLevel { get; set; }
}
