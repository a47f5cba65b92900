/*
 * Plays one internet radio station at a time and reports play state changes; the IsInitialized and
 * IsPlaying flags can be set through the interface.
 */
using OneApp.Core.Events;
using OneApp.Core.Models.Media;
using System;
using System.Threading.Tasks;

namespace OneApp.Sources.Radio.Interfaces
{
    public interface IRadioService
    {
        event EventHandler<PlayStateChangedEventArgs> PlayStateChanged;
        bool IsInitialized { get; set; }
        bool IsPlaying { get; set; }
        void Stop();
        Task<bool> PlayAsync(NetRadioInfo radioItem);
    }
}
