/*
 * Holds eight string-to-string maps, one per property; each can be replaced through its setter and
 * stays null until set, since none has an initializer.
 */
namespace OneApp.Syrotec.Models;

public class BaldwinEventMapSpecification
{
    public Dictionary<string, string> UE { get; set; }
    public Dictionary<string, string> CL { get; set; }
    public Dictionary<string, string> GATT { get; set; }
    public Dictionary<string, string> HFP { get; set; }
    public Dictionary<string, string> AGHFP { get; set; }
    public Dictionary<string, string> A2DP { get; set; }
    public Dictionary<string, string> AVRCP { get; set; }
    public Dictionary<string, string> HID { get; set; }
}
