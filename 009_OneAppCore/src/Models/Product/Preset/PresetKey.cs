namespace OneApp.Core.Models.Product.Preset;

public enum PresetKey
{
	/// <summary>
	/// Favourite1 is 0, so each value is one less than its number.
	/// </summary>
	Favourite1,
	Favourite2,
	Favourite3,
	Favourite4,
	First,
	Four,
	Fourth,
	One,
	Play1,
	Play2,
	Play3,
	Play4,
	Preset1,
	Preset2,
	Preset3,
	Preset4,
	Second,
	Third,
	Three,
	Two
}
