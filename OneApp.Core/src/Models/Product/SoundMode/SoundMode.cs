/*
 * Settable pair of a sound mode's display name and id.
 */
using OneApp.Core.Models.Enums;

namespace OneApp.Core.Models.Product.SoundMode;

public class SoundMode
{
    public string FriendlyName { get; set; }
    public string Id { get; set; }
}
