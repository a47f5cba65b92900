/*
 * Plain data describing a material and its color, with nullable numeric codes alongside
 * descriptions, a label and a hex value.
 */
namespace OneApp.Core.Models.Content.Color;

public class MaterialInformation
{
    public int? Material { get; set; }
    public string MaterialDescription { get; set; }
    public string Product { get; set; }
    public int? Color { get; set; }
    public string ColorDescription { get; set; }
    public string ColorLabel { get; set; }
    public string ColorHex { get; set; }
}
