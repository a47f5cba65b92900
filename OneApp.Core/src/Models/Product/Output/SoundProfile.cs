/*
 * Active directivity and speaker id, with supported directivities in a collection that starts
 * empty rather than null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace OneApp.Core.Models.Product.Output;
public class SoundProfile
{
    public string ActiveDirectivity { get; set; }
    public string SpeakerId { get; set; }
    public ICollection<string> SupportedDirectivity { get; set; } = new Collection<string>();
}
