/*
 * Translates listening modes between the device's Mozart models and the app's own listening-mode
 * models, in both directions. Feature data moves as named entries whose string keys, such as
 * "ambience" or "directivity", are shared between the builders here, so a key renamed in one place
 * stops matching in the others. Inbound, a MozartListeningMode is turned into a ListeningMode
 * whose sound features come from the private GetSoundFeatures overload that takes Mozart features.
 * Outbound, the overload that takes a feature list rebuilds the Mozart feature object. Role,
 * origin and trigger values pass through small private mapping helpers, and ToToneTouchPresets
 * flattens a Mozart mode into a preset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound.ListeningMode;
using OneApp.Core.Models.Product.SoundMode;

namespace OneApp.Mozart.Extensions;

internal static class MozartListeningModeExtensions
{
  /// <summary>
  /// Only the first entry of the dictionary is read; any further feature sets are ignored. Each
  /// feature present on it becomes one settings entry carrying its allowed range and current value,
  /// added in a fixed order. Doubles stay doubles, advancedBeamforming, bass and treble stay ints,
  /// enum-valued features become strings through ToString, and directivity becomes IValueText
  /// pairs.
  /// </summary>
  public static List<IListeningModeFeatureSettings> ConvertToSoundSettings(this IDictionary<string, MozartSoundFeatureSet> mozartFeatures)
  {
    var settings = new List<IListeningModeFeatureSettings>();
    // On an empty dictionary FirstOrDefault gives a default KeyValuePair whose Value is null,
    // which the check below turns into an empty result.
    var mozartFeaturesBySetId = mozartFeatures.FirstOrDefault();
    if (mozartFeaturesBySetId.Value == null)
    {
      return settings;
    }

    var toneTouchX = mozartFeaturesBySetId.Value.ToneTouchX;
    if (toneTouchX != null)
    {
      settings.Add(new ListeningModeFeatureSettings<double>("toneTouchX", [.. toneTouchX.Range.Select(x => x.Value)], toneTouchX.Value));
    }

    var toneTouchY = mozartFeaturesBySetId.Value.ToneTouchY;
    if (toneTouchY != null)
    {
      settings.Add(new ListeningModeFeatureSettings<double>("toneTouchY", [.. toneTouchY.Range.Select(x => x.Value)], toneTouchY.Value));
    }

    var ambience = mozartFeaturesBySetId.Value.Ambience;
    if (ambience != null)
    {
      settings.Add(new ListeningModeFeatureSettings<double>("ambience", [.. ambience.Range.Select(x => x.Value)], ambience.Value));
    }

    var balance = mozartFeaturesBySetId.Value.Balance;
    if (balance != null)
    {
      settings.Add(new ListeningModeFeatureSettings<double>("balance", [.. balance.Range.Select(x => x.Value)], balance.Value));
    }

    var spatialEnvelopment = mozartFeaturesBySetId.Value.SpatialEnvelopment;
    if (spatialEnvelopment != null)
    {
      settings.Add(new ListeningModeFeatureSettings<double>("spatialEnvelopment", [.. spatialEnvelopment.Range.Select(x => x.Value)], spatialEnvelopment.Value));
    }

    var spatialHeight = mozartFeaturesBySetId.Value.SpatialHeight;
    if (spatialHeight != null)
    {
      settings.Add(new ListeningModeFeatureSettings<double>("spatialHeight", [.. spatialHeight.Range.Select(x => x.Value)], spatialHeight.Value));
    }

    var spatialSurround = mozartFeaturesBySetId.Value.SpatialSurround;
    if (spatialSurround != null)
    {
      settings.Add(new ListeningModeFeatureSettings<double>("spatialSurround", [.. spatialSurround.Range.Select(x => x.Value)], spatialSurround.Value));
    }

    var spatialWidth = mozartFeaturesBySetId.Value.SpatialWidth;
    if (spatialWidth != null)
    {
      settings.Add(new ListeningModeFeatureSettings<double>("spatialWidth", [.. spatialWidth.Range.Select(x => x.Value)], spatialWidth.Value));
    }

    var speechEnhance = mozartFeaturesBySetId.Value.SpeechEnhance;
    if (speechEnhance != null)
    {
      settings.Add(new ListeningModeFeatureSettings<double>("speechEnhance", [.. speechEnhance.Range.Select(x => x.Value)], speechEnhance.Value));
    }

    var fader = mozartFeaturesBySetId.Value.Fader;
    if (fader != null)
    {
      settings.Add(new ListeningModeFeatureSettings<double>("fader", [.. fader.Range.Select(x => x.Value)], fader.Value));
    }

    var advancedBeamforming = mozartFeaturesBySetId.Value.AdvancedBeamforming;
    if (advancedBeamforming != null)
    {
      settings.Add(new ListeningModeFeatureSettings<int>("advancedBeamforming", [.. advancedBeamforming.Range.Select(x => x.Value)], advancedBeamforming.Value));
    }

    var bassManagement = mozartFeaturesBySetId.Value.BassManagement;
    if (bassManagement != null)
    {
      // Range and current value are both written through the enum's ToString. The outbound
      // GetSoundFeatures parses these strings back after raising the first character.
      settings.Add(new ListeningModeFeatureSettings<string>("bassManagement", [.. bassManagement.Range.Select(x => x.Value.ToString())], bassManagement.Value.ToString()));
    }

    var compression = mozartFeaturesBySetId.Value.Compression;
    if (compression != null)
    {
      settings.Add(new ListeningModeFeatureSettings<string>("compression", [.. compression.Range.Select(x => x.Value.ToString())], compression.Value.ToString()));
    }

    var directivity = mozartFeaturesBySetId.Value.Directivity;
    if (directivity != null)
    {
      // Each allowed directivity value is paired with its DirectivityState and display text, so
      // the UI can show text while the code compares states.
      var directivityRange = directivity.Range.Select(x => ValueText.Create(x.Value.ToDirectivityState(), x.Value.ToText())).ToList();
      // The active entry is the range item whose state equals the current value's state. If none
      // matches, the entry built below holds a null value and a null text rather than throwing.
      var directivityActiveValue = directivityRange.FirstOrDefault(v => v.GetValue<DirectivityState>() == directivity.Value.ToDirectivityState());
      settings.Add(new ListeningModeFeatureSettings<IValueText>("directivity", directivityRange, ValueText.Create(directivityActiveValue?.Value, directivityActiveValue?.Text)));
    }

    var spatialProcessing = mozartFeaturesBySetId.Value.SpatialProcessing;
    if (spatialProcessing != null)
    {
      settings.Add(new ListeningModeFeatureSettings<string>("spatialProcessing", [.. spatialProcessing.Range.Select(x => x.Value.ToString())], spatialProcessing.Value.ToString()));
    }

    var bass = mozartFeaturesBySetId.Value.Bass;
    if (bass != null)
    {
      settings.Add(new ListeningModeFeatureSettings<int>("bass", bass.Range.Select(x => x.Value).ToList(), bass.Value));
    }

    var treble = mozartFeaturesBySetId.Value.Treble;
    if (treble != null)
    {
      settings.Add(new ListeningModeFeatureSettings<int>("treble", treble.Range.Select(x => x.Value).ToList(), treble.Value));
    }

    return settings;
  }

  /// <summary>
  /// Maps every mode in order through the single-mode Convert below, so an unknown origin or role
  /// in any one of them throws for the whole collection.
  /// </summary>
  public static List<ListeningMode> Convert(this ICollection<MozartListeningMode> mozartListeningModes)
  {
    var listeningModes = new List<ListeningMode>();

    foreach (var listeningMode in mozartListeningModes)
    {
      listeningModes.Add(listeningMode.Convert());
    }

    return listeningModes;
  }

  /// <summary>
  /// A null Role defaults to Standalone, and null Triggers are treated as an empty collection. A
  /// null Features object yields an empty feature list. An origin outside the three mapped values
  /// throws ArgumentOutOfRangeException.
  /// </summary>
  public static ListeningMode Convert(this MozartListeningMode mozartListeningMode)
  {
    return new ListeningMode(mozartListeningMode.Name, mozartListeningMode.Id, mozartListeningMode.Origin.Convert(), mozartListeningMode.Role == null ? ListeningModeRole.Standalone : mozartListeningMode.Role.Value.Convert(), (mozartListeningMode.Triggers ?? []).Convert())
    {
      SoundFeatures = GetSoundFeatures(mozartListeningMode.Features)
    };
  }

  /// <summary>
  /// A "speakerPreset" feature that holds a positive number takes precedence over the mode's
  /// Triggers collection. Only when GetTriggers returns null are the Triggers converted, and that
  /// conversion drops presets equal to the default value.
  /// </summary>
  public static MozartListeningMode Convert(this ListeningMode listeningMode)
  {
    return new MozartListeningMode
    {
      Id = listeningMode.Id,
      Name = listeningMode.Name,
      Role = listeningMode.Role.Convert(),
      Triggers = listeningMode.GetTriggers() ?? listeningMode.Triggers.Convert(),
      Features = GetSoundFeatures(listeningMode.SoundFeatures)
    };
  }

  /// <summary>
  /// Builds a preset that can never be reset and can be deleted only when it is not an original.
  /// PowerLinkPreset is taken from the first trigger, or 0 when there are no triggers.
  /// </summary>
  public static ToneTouchPresets ToToneTouchPresets(this MozartListeningMode listeningMode, bool isOriginal, bool isActive)
  {
    var preset = new ToneTouchPresets
    {
      Id = listeningMode.Id.ToString(),
      DefaultName = listeningMode.Name,
      Name = listeningMode.Name,
      CanBeReset = false,
      CanBeDeleted = !isOriginal,
      IsActive = isActive,
      Original = isOriginal,
      PowerLinkPreset = listeningMode.Triggers?.FirstOrDefault()?.PowerLinkPreset ?? 0
    };

    var features = listeningMode.Features;
    if (features != null)
    {
      // X and Y are set only when a ToneTouch object exists. A missing X or Y inside it still
      // falls back to 0.
      if (features.ToneTouch != null)
      {
        preset.X = (float)(features.ToneTouch?.X?.Value ?? 0);
        preset.Y = (float)(features.ToneTouch?.Y?.Value ?? 0);
      }

      // Z is filled from the ambience value, and Direction falls back to Off when directivity is
      // absent, so a mode without features keeps whatever defaults ToneTouchPresets itself sets.
      preset.Z = (float)(features.Ambience?.Value ?? 0);
      preset.Direction = features.Directivity?.Value.ToDirectivityState() ?? DirectivityState.Off;
    }

    return preset;
  }

  private static ICollection<MozartListeningModeTrigger> GetTriggers(this ListeningMode listeningMode)
  {
    // The "as" cast gives null when the feature exists but is not a string feature, so only
    // string-typed speaker presets are honoured.
    var speakerPreset = listeningMode.SoundFeatures.FirstOrDefault(x => x.Name == "speakerPreset") as ListeningModeSoundFeature<string>;
    // Example: a value of "3" yields a single trigger with PowerLinkPreset 3. A value of "0", a
    // negative number or non-numeric text yields null, and the caller then falls back to the
    // Triggers collection.
    if (speakerPreset != null && int.TryParse(speakerPreset.Value, out var preset) && preset > 0)
    {
      return [new MozartListeningModeTrigger { PowerLinkPreset = preset }];
    }

    return null;
  }

  /// <summary>
  /// Rebuilds the Mozart feature object from named features, dispatching first on the generic value
  /// type and then on the name. Names not listed are ignored. A name sent twice keeps its last
  /// value. A name sent with an unexpected value type is skipped because no type branch matches it.
  /// </summary>
  private static MozartListeningModeFeatures GetSoundFeatures(List<IListeningModeSoundFeature> soundFeatures)
  {
    var features = new MozartListeningModeFeatures();
    // The loop dereferences the list directly, so it expects a non-null list. The inbound path
    // always supplies one from the other GetSoundFeatures overload.
    foreach (var soundFeature in soundFeatures)
    {
      if (soundFeature is ListeningModeSoundFeature<double> doubleType)
      {
        // ToneTouch is created on the first X or Y seen and reused afterwards, so X and Y end up
        // on one shared object. The switch below would dereference a null ToneTouch without this
        // step.
        if (soundFeature.Name == "toneTouchX" || soundFeature.Name == "toneTouchY")
        {
          features.ToneTouch ??= new MozartToneTouch();
        }

        switch (soundFeature.Name)
        {
          case "ambience":
            features.Ambience = new MozartAmbience { Value = doubleType.Value };
            break;
          case "balance":
            features.Balance = new MozartBalance { Value = doubleType.Value };
            break;
          case "fader":
            features.Fader = new MozartFader { Value = doubleType.Value };
            break;
          case "spatialEnvelopment":
            features.SpatialEnvelopment = new MozartSpatialEnvelopment { Value = doubleType.Value };
            break;
          case "spatialHeight":
            features.SpatialHeight = new MozartSpatialHeight { Value = doubleType.Value };
            break;
          case "spatialSurround":
            features.SpatialSurround = new MozartSpatialSurround { Value = doubleType.Value };
            break;
          case "spatialWidth":
            features.SpatialWidth = new MozartSpatialWidth { Value = doubleType.Value };
            break;
          case "speechEnhance":
            features.SpeechEnhance = new MozartSpeechEnhance { Value = doubleType.Value };
            break;
          case "toneTouchX":
            features.ToneTouch.X = new MozartToneTouchType { Value = doubleType.Value };
            break;
          case "toneTouchY":
            features.ToneTouch.Y = new MozartToneTouchType { Value = doubleType.Value };
            break;
        }
      }

      if (soundFeature is ListeningModeSoundFeature<int> intType)
      {
        if (soundFeature.Name == "advancedBeamforming")
        {
          features.AdvancedBeamforming = new MozartAdvancedBeamforming { Value = intType.Value };
        }
      }

      if (soundFeature is ListeningModeSoundFeature<string> stringType)
      {
        switch (soundFeature.Name)
        {
          case "bassManagement":
            // The first character is raised before parsing, so lowercase text can match the enum
            // member names. If parsing fails, the feature is left unset instead of raising an
            // error. The same pattern applies to compression and spatialProcessing.
            if (Enum.TryParse(stringType.Value.FirstCharToUpper(), out MozartBassManagementValue bassManagement))
            {
              features.BassManagement = new MozartBassManagement { Value = bassManagement };
            }

            break;
          case "compression":
            if (Enum.TryParse(stringType.Value.FirstCharToUpper(), out MozartCompressionValue compression))
            {
              features.Compression = new MozartCompression { Value = compression };
            }

            break;
          case "spatialProcessing":
            if (Enum.TryParse(stringType.Value.FirstCharToUpper(), out MozartSpatialProcessingValue spatialProcessing))
            {
              features.SpatialProcessing = new MozartSpatialProcessing { Value = spatialProcessing };
            }

            break;
        }
      }

      // Directivity travels as IValueText. Only its DirectivityState value is read, and the
      // display text is discarded before converting to the Mozart enum.
      if (soundFeature is ListeningModeSoundFeature<IValueText> objectType)
      {
        if (soundFeature.Name == "directivity")
        {
          features.Directivity = new MozartDirectivity
          {
            Value = objectType.Value.GetValue<DirectivityState>().ToMozartDirectivity()
          };
        }
      }
    }

    return features;
  }

  /// <summary>
  /// Inverse of the list overload above: each non-null Mozart feature becomes one named feature,
  /// and a null features object yields an empty list. Tone touch is split into separate
  /// "toneTouchX" and "toneTouchY" entries, matching the names the list overload reassembles.
  /// </summary>
  private static List<IListeningModeSoundFeature> GetSoundFeatures(MozartListeningModeFeatures mozartListeningModeFeatures)
  {
    var soundFeatures = new List<IListeningModeSoundFeature>();

    if (mozartListeningModeFeatures == null) return soundFeatures;

    var toneTouch = mozartListeningModeFeatures.ToneTouch;
    if (toneTouch != null)
    {
      // Both axes are emitted whenever ToneTouch exists, and each axis's Value is read directly.
      soundFeatures.Add(new ListeningModeSoundFeature<double>("toneTouchX", toneTouch.X.Value));
      soundFeatures.Add(new ListeningModeSoundFeature<double>("toneTouchY", toneTouch.Y.Value));
    }

    var ambience = mozartListeningModeFeatures.Ambience;
    if (ambience != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<double>("ambience", ambience.Value));
    }

    var balance = mozartListeningModeFeatures.Balance;
    if (balance != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<double>("balance", balance.Value));
    }

    var spatialEnvelopment = mozartListeningModeFeatures.SpatialEnvelopment;
    if (spatialEnvelopment != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<double>("spatialEnvelopment", spatialEnvelopment.Value));
    }

    var spatialHeight = mozartListeningModeFeatures.SpatialHeight;
    if (spatialHeight != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<double>("spatialHeight", spatialHeight.Value));
    }

    var spatialSurround = mozartListeningModeFeatures.SpatialSurround;
    if (spatialSurround != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<double>("spatialSurround", spatialSurround.Value));
    }

    var spatialWidth = mozartListeningModeFeatures.SpatialWidth;
    if (spatialWidth != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<double>("spatialWidth", spatialWidth.Value));
    }

    var speechEnhance = mozartListeningModeFeatures.SpeechEnhance;
    if (speechEnhance != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<double>("speechEnhance", speechEnhance.Value));
    }

    var fader = mozartListeningModeFeatures.Fader;
    if (fader != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<double>("fader", fader.Value));
    }

    var bassManagement = mozartListeningModeFeatures.BassManagement;
    if (bassManagement != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<string>("bassManagement", bassManagement.Value.ToString()));
    }

    var compression = mozartListeningModeFeatures.Compression;
    if (compression != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<string>("compression", compression.Value.ToString()));
    }

    var directivity = mozartListeningModeFeatures.Directivity;
    if (directivity != null)
    {
      var state = directivity.Value.ToDirectivityState();
      // The state is stored together with its text so that this entry has the same shape as the
      // directivity entries produced by ConvertToSoundSettings.
      soundFeatures.Add(new ListeningModeSoundFeature<IValueText>("directivity", ValueText.Create(state, state.ToText())));
    }

    var spatialProcessing = mozartListeningModeFeatures.SpatialProcessing;
    if (spatialProcessing != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<string>("spatialProcessing", spatialProcessing.Value.ToString()));
    }

    var advancedBeamforming = mozartListeningModeFeatures.AdvancedBeamforming;
    if (advancedBeamforming != null)
    {
      soundFeatures.Add(new ListeningModeSoundFeature<int>("advancedBeamforming", advancedBeamforming.Value));
    }

    return soundFeatures;
  }

  /// <summary>
  /// Keeps every trigger, including presets equal to 0. This differs from the outbound overload
  /// below, which filters those out.
  /// </summary>
  private static List<ListeningModeTrigger> Convert(this ICollection<MozartListeningModeTrigger> mozartTriggers)
  {
    var listeningModeTriggers = new List<ListeningModeTrigger>();
    foreach (var trigger in mozartTriggers)
    {
      listeningModeTriggers.Add(new ListeningModeTrigger(trigger.PowerLinkPreset));
    }

    return listeningModeTriggers;
  }

  private static List<MozartListeningModeTrigger> Convert(this ICollection<ListeningModeTrigger> triggers)
  {
    var listeningModeTriggers = new List<MozartListeningModeTrigger>();
    foreach (var trigger in triggers)
    {
      // Triggers with the default preset value are dropped, so a list made only of such triggers
      // converts to an empty list.
      if (trigger.PowerLinkPreset != default)
      {
        listeningModeTriggers.Add(new MozartListeningModeTrigger { PowerLinkPreset = trigger.PowerLinkPreset });
      }
    }

    return listeningModeTriggers;
  }

  /// <summary>
  /// Mozart's Default origin is shown in the app as System. The other mapped values keep their
  /// names, and anything else throws.
  /// </summary>
  private static ListeningModeOrigin Convert(this MozartListeningModeOrigin origin)
  {
    return origin switch
    {
      MozartListeningModeOrigin.Default => ListeningModeOrigin.System,
      MozartListeningModeOrigin.Edited => ListeningModeOrigin.Edited,
      MozartListeningModeOrigin.User => ListeningModeOrigin.User,
      _ => throw new ArgumentOutOfRangeException(nameof(origin), "Origin is not known"),
    };
  }

  private static ListeningModeRole Convert(this MozartListeningModeRole role)
  {
    // Mozart's Multichannel role is presented as Rear in the app. The reverse mapping below
    // restores it, so the two switches must be changed together to keep round trips lossless.
    return role switch
    {
      MozartListeningModeRole.Standalone => ListeningModeRole.Standalone,
      MozartListeningModeRole.Multichannel => ListeningModeRole.Rear,
      MozartListeningModeRole.All => ListeningModeRole.All,
      _ => throw new ArgumentOutOfRangeException(nameof(role), "Role is not known"),
    };
  }

  private static MozartListeningModeRole Convert(this ListeningModeRole role)
  {
    return role switch
    {
      ListeningModeRole.Standalone => MozartListeningModeRole.Standalone,
      ListeningModeRole.Rear => MozartListeningModeRole.Multichannel,
      ListeningModeRole.All => MozartListeningModeRole.All,
      _ => throw new ArgumentOutOfRangeException(nameof(role), "Role is not known"),
    };
  }
}
