namespace OneApp.Core.Models.Product.ProductControl.Directivity;

/// <summary>
/// Sound directivity options. Narrow and Wide alias FrontNarrow and OmniWide.
/// </summary>
public enum ProductSoundDirectivityEnum
{
	Unknown,
	OmniWide,
	FrontNarrow,
	Off,
	Narrow = FrontNarrow,
	Wide = OmniWide
}
