/*
 * Translates between ToneTouch presets and listening modes. The preset's X, Y and Z coordinates
 * travel as double sound features named "toneTouchX", "toneTouchY" and "ambience", with an
 * optional "directivity" feature. A preset becomes a listening mode whose origin depends on
 * whether it still matches the manager's original preset. A listening mode becomes a preset again
 * through its id and feature values. MergeValues and MergeRanges copy values or limits onto
 * whichever of those named features are present.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound.ListeningMode;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Product.SoundMode;

namespace OneApp.Application.Helpers;

public static class ToneTouchToListeningModeHelper
{
	/// <summary>
	/// The ambience feature, taken from Z, is added only when hasAmbience is set.
	/// </summary>
	public static List<IListeningModeSoundFeature> GetSoundFeature(this ToneTouchConfiguration config, bool hasAmbience)
	{
		List<IListeningModeSoundFeature> soundFeatures = new List<IListeningModeSoundFeature>
		{
			new ListeningModeSoundFeature<double>("toneTouchX", config.X),
			new ListeningModeSoundFeature<double>("toneTouchY", config.Y)
		};
		if (hasAmbience)
		{
			soundFeatures.Add(new ListeningModeSoundFeature<double>("ambience", config.Z));
		}
		return soundFeatures;
	}

	public static ToneTouchPresets ConvertToToneTouchPreset(this ListeningMode listeningMode)
	{
		// A negative Id marks a mode without a numeric id, so the preset id falls back to LegacyId
		// and then to the name. Original is true for every origin except Custom.
		return new ToneTouchPresets
		{
			Id = ((listeningMode.Id < 0) ? (listeningMode.LegacyId ?? listeningMode.Name) : listeningMode.Id.ToString()),
			Name = listeningMode.Name,
			DefaultName = listeningMode.Name,
			Original = (listeningMode.Origin != ListeningModeOrigin.Custom),
			Direction = listeningMode.GetSoundFeatureValue("directivity", DirectivityState.None),
			X = (float)listeningMode.GetSoundFeatureValue("toneTouchX", 0.0),
			Y = (float)listeningMode.GetSoundFeatureValue("toneTouchY", 0.0),
			Z = (float)listeningMode.GetSoundFeatureValue("ambience", 0.0)
		};
	}

	public static List<ListeningMode> ConvertToListeningModes(this List<ToneTouchPresets> presets, bool hasAmbience, bool hasDirectivity)
	{
		return presets.Select((ToneTouchPresets p) => p.ConvertToListeningMode(hasAmbience, hasDirectivity)).ToList();
	}

	public static ListeningMode ConvertToListeningMode(this ToneTouchPresets preset, bool hasAmbience, bool hasDirectivity)
	{
		// A non-numeric preset id becomes -1, while the text id is kept in LegacyId so that
		// ConvertToToneTouchPreset can restore it.
		if (!int.TryParse(preset.Id, out var listeningModeId))
		{
			listeningModeId = -1;
		}
		List<ToneTouchPresets> originalCurrentPresets = ServiceHelper.GetService<IToneTouchManager>().OriginalCurrentPresets;
		// The original preset is matched by id, ignoring case. The mode stays Default when
		// DoPresetsMatch accepts the pair and becomes Modified otherwise.
		ToneTouchPresets originalPreset = originalCurrentPresets?.FirstOrDefault((ToneTouchPresets p) => string.Equals(p.Id, preset.Id, StringComparison.OrdinalIgnoreCase));
		ListeningModeOrigin origin = ListeningModeOrigin.Default;
		if (!ToneTouchHelper.DoPresetsMatch(preset, originalPreset))
		{
			origin = ListeningModeOrigin.Modified;
		}
		ListeningMode listeningMode = new ListeningMode(preset.Name, listeningModeId, origin, ListeningModeRole.None, null)
		{
			LegacyId = preset.Id
		};
		listeningMode.SetHasAdvancedPage(false);
		// ToSoundFeatures is lazy, so ToList fixes the preset's values at this moment.
		listeningMode.SoundFeatures = preset.ToSoundFeatures(hasAmbience, hasDirectivity).ToList();
		return listeningMode;
	}

	/// <summary>
	/// Yields X and Y every time, and ambience and directivity only when their flags are set.
	/// Nothing is built until the sequence is enumerated.
	/// </summary>
	public static IEnumerable<IListeningModeSoundFeature> ToSoundFeatures(this ToneTouchPresets preset, bool hasAmbience, bool hasDirectivity)
	{
		yield return new ListeningModeSoundFeature<double>("toneTouchX", preset.X);
		yield return new ListeningModeSoundFeature<double>("toneTouchY", preset.Y);
		if (hasAmbience)
		{
			yield return new ListeningModeSoundFeature<double>("ambience", preset.Z);
		}
		if (hasDirectivity)
		{
			yield return new ListeningModeSoundFeature<IValueText>("directivity", ValueText.Create(preset.Direction, preset.Direction.ToString()));
		}
	}

	public static async Task<ToneTouchPresets> GetPresetByIdAsync(IProduct product, string id)
	{
		List<ToneTouchPresets> presets = await ServiceHelper.GetService<IToneTouchManager>().GetPresetsAsync(product, false, true);
		// Ids are compared with exact, case-sensitive equality, unlike the lookup in
		// ConvertToListeningMode. A null preset list gives null.
		return presets?.FirstOrDefault((ToneTouchPresets x) => x.Id == id);
	}

	public static ToneTouchPresets SetCoordinates(this ToneTouchPresets preset, float x, float y, float z)
	{
		preset.X = x;
		preset.Y = y;
		preset.Z = z;
		return preset;
	}

	public static ToneTouchPresets SetEqualizer(this ToneTouchPresets preset, List<int> equalizer)
	{
		preset.Equalizer = equalizer;
		return preset;
	}

	public static void MergeValues(this ToneTouchPresets preset, List<IListeningModeSoundFeature> features)
	{
		// Each coordinate is overwritten only when its feature exists and holds a double;
		// otherwise the preset keeps its value. Values are narrowed from double to float.
		if (features.FirstOrDefault((IListeningModeSoundFeature x) => x.Name == "toneTouchX") is ListeningModeSoundFeature<double> xFeature)
		{
			preset.X = (float)xFeature.Value;
		}
		if (features.FirstOrDefault((IListeningModeSoundFeature x) => x.Name == "toneTouchY") is ListeningModeSoundFeature<double> yFeature)
		{
			preset.Y = (float)yFeature.Value;
		}
		if (features.FirstOrDefault((IListeningModeSoundFeature x) => x.Name == "ambience") is ListeningModeSoundFeature<double> ambienceFeature)
		{
			preset.Z = (float)ambienceFeature.Value;
		}
	}

	public static void MergeRanges(this ListeningMode listeningMode, ToneTouchLimiting limits)
	{
		listeningMode.SoundFeatures.MergeRanges(limits);
	}

	public static void MergeRanges(this List<IListeningModeSoundFeature> features, ToneTouchLimiting limits)
	{
		// Each range is cleared and refilled as the minimum followed by the maximum, defaulting to
		// -1 and 1 when limits is null. Ambience gets a single value, limits.Z or 1.
		if (features.FirstOrDefault((IListeningModeSoundFeature x) => x.Name == "toneTouchX") is ListeningModeSoundFeature<double> xFeature)
		{
			xFeature.Range.Clear();
			xFeature.Range.Add(limits?.MinX ?? (-1f));
			xFeature.Range.Add(limits?.MaxX ?? 1f);
		}
		if (features.FirstOrDefault((IListeningModeSoundFeature x) => x.Name == "toneTouchY") is ListeningModeSoundFeature<double> yFeature)
		{
			yFeature.Range.Clear();
			yFeature.Range.Add(limits?.MinY ?? (-1f));
			yFeature.Range.Add(limits?.MaxY ?? 1f);
		}
		if (features.FirstOrDefault((IListeningModeSoundFeature x) => x.Name == "ambience") is ListeningModeSoundFeature<double> ambienceFeature)
		{
			ambienceFeature.Range.Clear();
			ambienceFeature.Range.Add(limits?.Z ?? 1f);
		}
	}

	/// <summary>
	/// None, and any other state not listed, maps to an empty string.
	/// </summary>
	public static string ConvertDirectivity(this DirectivityState state)
	{
		return state switch
		{
			DirectivityState.Front => "front", 
			DirectivityState.Left => "left", 
			DirectivityState.Right => "right", 
			DirectivityState.Room => "room", 
			_ => string.Empty, 
		};
	}
}
