using System.Runtime.Serialization;

namespace OneApp.Core.Models.Product.ProductControl.SoundMode;

/// <summary>
/// With DataContract serialization, the EnumMember Value is the text written, such as "Band on the
/// wall". Renaming a member leaves that text unchanged.
/// </summary>
public enum ProductSoundModesEnum
{
	/// <summary>
	/// Omni-directional for panels; wideband on floor
	/// </summary>
	[EnumMember(Value = "Band on the wall")]
	BandOnTheWall,
	/// <summary>
	/// Horizontal stereo
	/// </summary>
	[EnumMember(Value = "Stereo")]
	Stereo,
	/// <summary>
	/// Follows the wall as a continuous Band on The Wall on which the speaker is placed.
	/// </summary>
	[EnumMember(Value = "Following")]
	Following,
	Background,
	Social
}
