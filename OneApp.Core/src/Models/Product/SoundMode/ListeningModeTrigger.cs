/*
 * Describes what triggers a listening mode: a ListeningModeTriggerType and a PowerLinkPreset
 * number that defaults to 0. The one-argument constructor leaves Type at the enum's default value.
 */
using OneApp.Core.Models.Enums;

namespace OneApp.Core.Models.Product.SoundMode;

public class ListeningModeTrigger 
{
    public ListeningModeTrigger(int powerLinkPreset = 0)
    {
        PowerLinkPreset = powerLinkPreset;
    }

    public ListeningModeTrigger(ListeningModeTriggerType type, int powerLinkPreset = 0) : this(powerLinkPreset)
    {
        Type = type;
    }

    public ListeningModeTriggerType Type { get; set; }
    public int PowerLinkPreset { get; set; }
}
