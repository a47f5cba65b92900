/*
 * Eight string fields identifying a piece of hardware, from version and serial to MAC; each is
 * null until set.
 */
namespace OneApp.Core.Models.Product.Info;

public class HardwareInfo
{
    public string Version { get; set; }

    public string Type { get; set; }

    public string Item { get; set; }

    public string Serial { get; set; }

    public string Bom { get; set; }

    public string Pcb { get; set; }

    public string Variant { get; set; }

    public string Mac { get; set; }
}
