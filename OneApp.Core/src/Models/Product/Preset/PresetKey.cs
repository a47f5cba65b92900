namespace OneApp.Core.Models.Product.Preset;

/// <summary>
/// The four favourite preset keys, with values 0 to 3.
/// </summary>
public enum PresetKey
{
	Favourite1,
	Favourite2,
	Favourite3,
	Favourite4,
	/// <summary>
	/// Each key has four alias names, so Preset1, Play1, One and First all equal Favourite1 (0).
	/// </summary>
	First = Favourite1,
	One = Favourite1,
	Play1 = Favourite1,
	Preset1 = Favourite1,
	Second = Favourite2,
	Two = Favourite2,
	Play2 = Favourite2,
	Preset2 = Favourite2,
	Third = Favourite3,
	Three = Favourite3,
	Play3 = Favourite3,
	Preset3 = Favourite3,
	Fourth = Favourite4,
	Four = Favourite4,
	Play4 = Favourite4,
	Preset4 = Favourite4
}
