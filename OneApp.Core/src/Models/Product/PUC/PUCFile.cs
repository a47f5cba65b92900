namespace OneApp.Core.Models.Product.PUC;

/// <summary>
/// A control file a product holds for one make of device to be driven through a PUC cable.
/// </summary>
public class PUCFile
{
    public string? FileDescription { get; set; }

    public string? FileName { get; set; }
}
