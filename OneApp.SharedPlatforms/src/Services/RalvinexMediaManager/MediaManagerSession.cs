using System;
using MediaManager;
using MediaManager.Library;

namespace OneApp.SharedPlatforms.Services.RalvinexMediaManager
{
    /// <summary>
    /// There can be only one mediamanager session at a time
    /// </summary>
    public class MediaManagerSession
    {
        /// <summary>
        /// Created lazily on first read of Instance; the constructor is private so this is the only
        /// instance.
        /// </summary>
        private static MediaManagerSession _instance;

        private MediaManagerSession()
        {

        }

        /// <summary>
        /// Get singleton instance
        /// </summary>
        public static MediaManagerSession Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MediaManagerSession();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Get current media manager instance
        /// </summary>
        public IMediaManager MediaManager { get; private set; }

        /// <summary>
        /// Current session type
        /// </summary>
        public MediaSessionType Type { get; private set; }

        /// <summary>
        /// Is MediaManagerSession initialised
        /// </summary>
        public bool IsInitialised { get; private set; }

        /// <summary>
        /// Clear and reset available queue
        /// </summary>
        public void ClearQueue()
        {
            MediaManager.Queue.Clear();
            MediaManager.Queue.CurrentIndex = 0;
        }

        /// <summary>
        /// Switch MediaManagerSession to radio type,
        /// it should be used when player is switching to radio mode
        /// </summary>
        public void SwithToRadioSession()
        {
            // Already in radio mode: returns early so subscribers are not notified twice.
            if (Type == MediaSessionType.Radio)
            {
                return;
            }
            Type = MediaSessionType.Radio;
            // The event is static, so the sender is always null; handlers get only the new type.
            OnMediaSessionChanged?.Invoke(null, Type);
        }

        /// <summary>
        /// Switch MediaManagerSession to music type,
        /// it should be used when player is switching to music mode
        /// </summary>
        public void SwitchToMusicSession()
        {
            if (Type == MediaSessionType.Music)
            {
                return;
            }
            Type = MediaSessionType.Music;
            OnMediaSessionChanged?.Invoke(null, Type);
        }

        /// <summary>
        /// Switch MediaManagerSession to bluetooth type,
        /// it should be used when player is switching to bluetooth mode
        /// </summary>
        public void SwitchToBluetoothSession()
        {
            Type = MediaSessionType.Bluetooth;
            OnMediaSessionChanged?.Invoke(null, Type);
        }

        /// <summary>
        /// Initialise media manager session if needed
        /// </summary>
        public void InitialiseIfNeeded()
        {
            if (!IsInitialised)
            {
                Initialise();
            }
        }

        /// <summary>
        /// Finish current media manager session
        /// </summary>
        public void Dispose()
        {
            MediaManager.Dispose();
            IsInitialised = false;
        }
        
        private void Initialise()
        {
            MediaManager = CrossMediaManager.Current;
            MediaManager.Init();
            IsInitialised = true;
        }

        /// <summary>
        /// Will be raised after MediaManager session has changed
        /// </summary>
        public static event EventHandler<MediaSessionType> OnMediaSessionChanged;
    }
}
