using OneApp.Core.Models.Product.SpatialAudio;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product
{
    /// <summary>
    /// Controls the Spatial Audio for Syrotec, whether built in or Bonded.
    /// </summary>
    public interface ISyrotecProductSpatialAudioManager
    {
        /// <summary>
        /// Event fired when the spatial audio mode has changed.
        /// </summary>
        event EventHandler<SpatialAudioValues.SpatialAudioMode> SpatialAudioModeChanged;

        /// <summary>
        /// Event fired when the sample rate has changed.
        /// </summary>
        event EventHandler<SpatialAudioValues.SampleRate> SampleRateChanged;


        #region Stereo Virtualizer
        /// <summary>
        /// Gets the value of the stereo virtualizer from Spatial Audio Service.
        /// </summary>
        /// <returns>
        /// null if an error occured, otherwise the current mode.
        /// </returns>
        Task<SpatialAudioValues.StereoVirtualizerMode?> GetStereoVirtualizerAsync();

        /// <summary>
        /// Changes the stereo virtualizer value in Spatial Audio Service
        /// </summary>
        /// <returns>
        /// true if the request was successful, otherwise false.
        /// </returns>
        Task<bool> ChangeStereoVirtualizerAsync(SpatialAudioValues.StereoVirtualizerMode stereoVirtualizerMode);
        #endregion

        #region Dolby Audio for Wearables
        /// <summary>
        /// Gets the dolby audio for wearables value from Spatial Audio Service
        /// </summary>
        /// <returns>
        /// Boolean value based on the current value.
        /// </returns>
        Task<bool> GetDolbyAudioForWearablesAsync();

        /// <summary>
        /// Changes the dolby audio for wearables value in Spatial Audio Service
        /// </summary>
        /// <param name="status">Status of Dolby Audio for Wearables</param>
        /// <returns>
        /// True if the changing the status is a success, otherwise false
        /// </returns>
        Task<bool> ChangeDolbyAudioForWearablesAsync(bool status);
        #endregion

        #region Head Tracking
        /// <summary>
        /// Gets the head tracking value from Spatial Audio Service
        /// </summary>
        /// <returns>
        /// Boolean value based on the current value.
        /// </returns>
        Task<bool> GetHeadTrackingAsync();

        /// <summary>
        /// Changes the head tracking value in Spatial Audio Service
        /// </summary>
        /// <param name="status">Status of Head Tracking for Wearables</param>
        /// <returns>
        /// True if the changing the status is a success, otherwise false
        /// </returns>
        Task<bool> ChangeHeadTrackingAsync(bool status);
        #endregion

        #region Virtual Speaker Angle
        /// <summary>
        /// Gets the value of the virtual speaker angle from Spatial Audio Service.
        /// </summary>
        /// <returns>
        /// -1 if an error occured, otherwise the current mode.
        /// </returns>
        Task<int> GetVirtualSpeakerAngleAsync();

        /// <summary>
        /// Changes the virtual speaker angle value in Spatial Audio Service
        /// </summary>
        /// <returns>
        /// true if the request was successful, otherwise false.
        /// </returns>
        Task<bool> ChangeVirtualSpeakerAngleAsync(int angle);
        #endregion

        #region Virtual Ear Angle

        /// <summary>
        /// Gets the value of the virtual ear angle from Spatial Audio Service.
        /// </summary>
        /// <returns>
        /// -1 if an error occured, otherwise the current mode.
        /// </returns>
        Task<int> GetVirtualEarAngleAsync();

        /// <summary>
        /// Changes the virtual ear angle value in Spatial Audio Service
        /// </summary>
        /// <returns>
        /// true if the request was successful, otherwise false.
        /// </returns>
        Task<bool> ChangeVirtualEarAngleAsync(int angle);
        #endregion

        #region Center Reverb Amount

        /// <summary>
        /// Gets the Center Reverb amount from Spatial Audio Service
        /// </summary>
        /// <returns>
        /// -1 if there is an error, value of the Center Reserb amount otherwise.
        /// </returns>
        Task<int> GetCenterReverbAmountAsync();

        /// <summary>
        /// Changes the Center Reverb value in Spatial Audio Service
        /// </summary>
        Task<bool> ChangeCenterReverbAmountAsync(int amount);
        #endregion

        #region Reverb Amount

        /// <summary>
        /// Gets the  Reverb amount from Spatial Audio Service
        /// </summary>
        /// <returns>
        /// -1 if there is an error, value of the  Reserb amount otherwise.
        /// </returns>
        Task<int> GetReverbAmountAsync();

        /// <summary>
        /// Changes the  Reverb value in Spatial Audio Service
        /// </summary>
        Task<bool> ChangeReverbAmountAsync(int amount);
        #endregion

        #region Spatial Equaliser
        /// <summary>
        /// Gets the value of the Spatial Equaliser Status from Spatial Audio Service
        /// </summary>
        /// <returns>
        /// Boolean value based on the current value.
        /// </returns>
        Task<bool> GetSpatialEqualiserAsync();

        /// <summary>
        /// Changes the Spatial Equaliser value in Spatial Audio Service
        /// </summary>
        /// <param name="status">Status of Spatial Equaliser</param>
        /// <returns>
        /// True if the request to change the status of the Spatial Equaliser is a success, otherwise false
        /// </returns>
        Task<bool> ChangeSpatialEqualiserAsync(bool status);
        #endregion

        #region Room Simulation

        /// <summary>
        /// Gets the value of the Room Simulation status from Spatial Audio Service
        /// </summary>
        /// <returns>
        /// Boolean value based on the current value.
        /// </returns>
        Task<bool> GetRoomSimulationAsync();

        /// <summary>
        /// Changes the Room Simulation value in Spatial Audio Service
        /// </summary>
        /// <param name="status">Status of Room Simulation</param>
        /// <returns>
        /// True if the request to change the status of the Room Simulation is a success, otherwise false
        /// </returns>
        Task<bool> ChangeRoomSimulationAsync(bool status);
        #endregion

        #region Head Orientation Preservation
        /// <summary>
        /// Gets the value of the Head Orientation Preservation status from Spatial Audio Service
        /// </summary>
        /// <returns>
        /// Boolean value based on the current value.
        /// </returns>
        Task<bool> GetHOPStatusAsync();

        /// <summary>
        /// Changes the Head Orientation Preservation value in Spatial Audio Service
        /// </summary>
        /// <param name="status">Status of HOP</param>
        /// <returns>
        /// True if the request to change the status of the Head Orientation Preservationt is a success, otherwise false
        /// </returns>
        Task<bool> ChangeHOPStatusAsync(bool status);

        #endregion

        #region Sample Rate
        /// <summary>
        /// Gets the value of the Sample Rate.
        /// </summary>
        /// <returns>
        /// null if an error occured, otherwise the current mode.
        /// </returns>
        Task<SpatialAudioValues.SampleRate?> GetSampleRateAsync();

        /// <summary>
        /// Changes the Sample Rate Value in Spatial Audio Service
        /// </summary>
        /// <returns>
        /// true if the request was successful, otherwise false.
        /// </returns>
        Task<bool> ChangeSampleRateAsync(SpatialAudioValues.SampleRate sampleRate);
        #endregion

        #region Spatial Audio For Calls

        /// <summary>
        /// Determines whether Spatial Audio For Calls is set to ON in this Product
        /// </summary>
        Task<bool> IsSpatialAudioForCallsEnabledAsync(CancellationToken token = default);

        /// <summary>
        /// Toggles Spatial Audio For Calls in this product
        /// </summary>
        Task<bool> ToggleSpatialAudioForCallsAsync(bool enable, CancellationToken token = default);

        /// <summary>
        /// Reads whether ANC stays on during calls; the token cancels the wait.
        /// </summary>
        Task<bool> IsANCForCallsEnabledAsync(CancellationToken token = default);

        /// <summary>
        /// Switches ANC during calls on or off and returns whether that succeeded.
        /// </summary>
        Task<bool> ToggleANCForCallsAsync(bool enable, CancellationToken token = default);
        #endregion

        #region Call Sound Mode
        /// <summary>
        /// Gets the Call Sound Mode level from Spatial Audio Service
        /// </summary>
        /// <returns>
        /// Value of the Call Sound Mode.
        /// </returns>
        Task<int> GetCallSoundModeLevelAsync();

        /// <summary>
        /// Changes the Call Sound Mode level in Spatial Audio Service
        /// </summary>
        Task<bool> ChangeCallSoundModeLevelAsync(int amount);
        #endregion

        #region Spatial Audio Mode
        /// <summary>
        /// Gets the value of the spatial audio mode.
        /// </summary>
        /// <returns>
        /// null if an error occured, otherwise the current mode.
        /// </returns>
        Task<SpatialAudioValues.SpatialAudioMode?> GetSpatialAudioModeAsync();

        /// <summary>
        /// Changes the Spatial Audio Mode value in Spatial Audio Service
        /// </summary>
        Task<bool> ChangeSpatialAudioModeAsync(SpatialAudioValues.SpatialAudioMode spatialAudioMode);
        #endregion
    }
}
