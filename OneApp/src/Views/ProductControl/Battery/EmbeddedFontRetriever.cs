/*
 * Loads the bold and regular styles of one font from .ttf files in the app's base directory and
 * caches each style on this instance on first request.
 */
using SkiaSharp;

namespace OneApp.Views.ProductControl.Battery;

public class EmbeddedFontRetriever
{
	private const string FontFamilyNameLookUp = "RalvinexSupremeAppTT";
	private SKTypeface? _ralvinexBoldTypeface;
	private SKTypeface? _ralvinexRegularTypeface;

	public SKTypeface? GetBoldTypeFace()
	{
		// Because ??= assigns only while the field is null, a failed load is tried again on every
		// later call.
		_ralvinexBoldTypeface ??= GetTypeFaceFromEmbeddedResource(FontFamilyNameLookUp, "Bold");
		return _ralvinexBoldTypeface;
	}

	public SKTypeface? GetRegularTypeface()
	{
		_ralvinexRegularTypeface ??= GetTypeFaceFromEmbeddedResource(FontFamilyNameLookUp, "Regular");
		return _ralvinexRegularTypeface;
	}

	private static SKTypeface? GetTypeFaceFromEmbeddedResource(string fontNameToLookUp, string fontStyleToLookUp)
	{
		// Any failure here, such as a missing or unreadable file, gives null instead of throwing.
		try
		{
			// Expects files named like "RalvinexSupremeAppTT-Bold.ttf" beside the app binaries.
			var filePath = Path.Combine(AppContext.BaseDirectory, $"{fontNameToLookUp}-{fontStyleToLookUp}.ttf");
			using var file = File.OpenRead(filePath);
			return SKTypeface.FromStream(file);
		}
		catch (Exception)
		{
			return null;
		}
	}
}
