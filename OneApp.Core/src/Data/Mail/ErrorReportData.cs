using System.Text.Json;

namespace OneApp.Core.Data.Mail;

/// <summary>
/// An error report sent to support: the user's description, the session key the products' logs
/// are uploaded under, and the products it concerns.
/// </summary>
public class ErrorReportData
{
    public string? SessionKey { get; set; }
    public string? Description { get; set; }
    public ErrorReportProductData[]? Products { get; set; }

    /// <summary>
    /// The products as one JSON text, the form the report's "products" field is sent in; null
    /// without products.
    /// </summary>
    public string? ProductString => Products == null ? null : JsonSerializer.Serialize(Products);
}
