/*
 * Settings for one HDMI input; every field is nullable, so any may be absent.
 */
namespace OneApp.Core.Models.Product.Source
{
    public class HdmiInputSettings
    {
        public bool? CecDisabled { get; set; }
        public bool? DeepColorEnabled { get; set; }
        public string? ContentUri { get; set; }
        public string? Input { get; set; }
    }
}
