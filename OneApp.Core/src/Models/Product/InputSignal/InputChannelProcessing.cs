namespace OneApp.Core.Models.Product.InputSignal;

/// <summary>
/// Input Channel Processing (ICP)
/// </summary>
public enum InputChannelProcessing
{
	/// <summary>
	/// Unknown (0) and None (2) are separate values.
	/// </summary>
	Unknown,
	TrueImage,
	None,
	Downmix,
	DolbySurroundUpmix
}
