namespace OneApp.Core.Models.Product.PUC;

/// <summary>
/// An install file for a peripheral unit controller, as listed by the cloud.
/// </summary>
public class PUCRecord
{
    public string RecordId { get; set; }
    public string Type { get; set; }
    public string SubType { get; set; }
    public string TradeName { get; set; }
    public string TypeNumber { get; set; }
    public string Provider { get; set; }
    public string RelevantRegion { get; set; }
    public string ReleaseVersion { get; set; }
    public string FileName { get; set; }
    public string Checksum { get; set; }
    public int FileSize { get; set; }
    public string AbsoluteUrl { get; set; }
}
