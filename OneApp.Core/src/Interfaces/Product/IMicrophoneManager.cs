using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Microphone;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the microphone on the product
/// </summary>
public interface IMicrophoneManager
{
    /// <summary>
    /// Event fired when the microphone info changes
    /// </summary>
    event EventHandler<MicrophoneInfo> MicrophoneInfoChanged;

    /// <summary>
    /// gets the current microphone info struts 
    /// </summary>
    MicrophoneInfo CurrentMicrophoneInfo { get; }

    /// <summary>
    /// turns on or off the products microphone
    /// </summary>
    /// <param name="isMuting">bool telling if the product should mute or unmute the microphone</param>
    Task<bool> MuteOrUnmuteMicrophoneAsync(bool isMuting);
}
