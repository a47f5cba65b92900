/*
 * Holds a nullable spatial audio mode and two head tracking flags as one immutable value.
 */
using OneApp.Core.Models.Product.SpatialAudio;

namespace OneApp.Syrotec.Utilities.HeadTracking;
public record SpatialAudioModel(SpatialAudioValues.StereoVirtualizerMode? SpatialMode,
    bool GeneralHeadTrackingEnabled,
    bool CurrentHeadTrackingModeEnabled);
