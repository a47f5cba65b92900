namespace OneApp.Core.Models.Product;

// ReSharper disable InconsistentNaming
public enum ProductSoftware
{
	Unknown,
	DRATEDEX,
	DRATEDEX_TurnKey,
	DRATEDEX_II,
	DRATEDEX_II_Stage,
	VideoEngine3,
	V200,
	V300,
	VideoEngine1,
	DranoLorConverter,
	EssenceMarkI,
	ZaldeLio50,
	ZaldeLio90,
	SoundHeart,
	Legacy,
	BluetoothSpeaker,
	BluetoothHeadphone,
	Mozart,
	Baldwin,
	Zenith,
	/// <summary>
	/// Zaldelio50Dse and Zaldelio90Dse are separate values from ZaldeLio50 and ZaldeLio90.
	/// </summary>
	Zaldelio50Dse,
	Zaldelio90Dse,
	MozartDevice = Mozart
}
