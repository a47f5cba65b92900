/*
 * Records machine-learning audio scene readings from a Syrotec product into timed sessions. Every
 * debug indication from the ML monitor API is re-raised to listeners. Between StartSession and
 * StopSession, each indication is also stored as a timestamped reading. A one-second timer counts
 * the session's elapsed seconds and reports every tick, and StopSession packages the readings,
 * duration, start time, serial and user feedback into one MlSessionData.
 */
using IdentityModel;
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Models.ML;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.ML;

public class BaldwinMLPerformanceManager : PortableAudioProductManagerBase
{
    #region Private Fields

    /// <summary>
    /// It ticks once per second, so _duration counts whole seconds since StartSession, and it only
    /// runs between StartSession and StopSession.
    /// </summary>
    private readonly System.Timers.Timer _timer = new() { Interval = 1000 };
    private readonly List<MlDeviceData> _readings = new();
    private int _duration;
    private DateTime _sessionStartTime;

    #endregion Private Fields

    #region Public Properties

    public event EventHandler<AudioSceneDebugInd> MLPerformanceValuesChanged;
    public event EventHandler<int> SessionTimeElapsedChanged;

    /// <summary>
    /// Compared with true, so a missing product, type or capability set reads as unsupported.
    /// </summary>
    public bool IsMLPerformanceMonitorSupported => BaldwinProduct?.ProductType?.Capabilities.PortableAudioCapabilities?.SupportsMLPeformanceMonitor == true;

    public MlUserObservation UserFeedback { get; private set; } = new MlUserObservation();

    #endregion Public Properties

    #region Private Properties

    bool IsSessionStarted { get; set; }
    private SyrotecPortableAudioProduct BaldwinProduct => PortableProduct as SyrotecPortableAudioProduct;

    #endregion Private Properties

    #region Interface Methods - To be implemented by inheritors.

    #region Implementation - PortableAudioProductManagerBase Members

    protected override void OnLoad()
    {
        base.OnLoad();
        // Audio scene events are wired only when the capability is reported and the API exists.
        // The timer handler is attached regardless, yet it only fires while a session has the
        // timer running.
        if (IsMLPerformanceMonitorSupported)
        {
            if (BaldwinProduct?.MlMonitorApi != null)
            {
                BaldwinProduct.MlMonitorApi.AudioSceneDebugEvent += OnAudioSceneChangeEventReceived;
            }
        }

        _timer.Elapsed += OnTimerElapsed;
    }


    protected override void CleanUp()
    {
        base.CleanUp();
        if (IsMLPerformanceMonitorSupported)
        {
            if (BaldwinProduct?.MlMonitorApi != null)
            {
                BaldwinProduct.MlMonitorApi.AudioSceneDebugEvent -= OnAudioSceneChangeEventReceived;
            }
        }

        _timer.Elapsed -= OnTimerElapsed;
    }

    protected override Task InitAsync()
    {
        return Task.FromResult(true);
    }

    #endregion Implementation - PortableAudioProductManagerBase Members

    private void OnAudioSceneChangeEventReceived(object sender, AudioSceneDebugInd audioScene)
    {
        MLPerformanceValuesChanged?.Invoke(this, audioScene);

        // Listeners get every indication above, but readings are kept only while a session is
        // running.
        if (IsSessionStarted)
        {
            MlDeviceData reading = new()
            {
                AudioScene = audioScene.AudioScene,
                CalmPassive = audioScene.CalmPassive,
                CalmActive = audioScene.CalmActive,
                BoringNoisy = audioScene.BoringNoisy,
                ChaoticNoisy = audioScene.ChaoticNoisy,
                Entropy = audioScene.Entropy,
                HMM = audioScene.HMM,
                Timestamp = DateTime.Now.ToEpochTime()
            };
            _readings.Add(reading);
        }
    }

    private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs args)
    {
        _duration++;
        SessionTimeElapsedChanged?.Invoke(this, _duration);
    }

    #endregion Interface Methods - To be implemented by inheritors.

    #region Public Methods

    public void StartSession()
    {
        // A second call during a session is ignored, so it cannot reset the duration or drop
        // readings already collected.
        if (IsSessionStarted)
        {
            return;
        }

        UserFeedback = new MlUserObservation();
        _duration = 0;
        _sessionStartTime = DateTime.Now;
        _readings.Clear();
        IsSessionStarted = true;
        _timer.Start();
    }

    public MlSessionData StopSession()
    {
        _timer.Stop();

        // Readings are copied into a new list, so the next StartSession clearing _readings leaves
        // the returned data intact. The UserFeedback object itself is handed over, and
        // StartSession replaces it with a new one rather than changing it.
        MlSessionData sessionData = new()
        {
            Timestamp = _sessionStartTime,
            SessionId = Guid.NewGuid(),
            DeviceSerial = BaldwinProduct?.Serial ?? string.Empty,
            Readings = new List<MlDeviceData>(_readings),
            Duration = _duration,
            UserObservation = UserFeedback
        };

        IsSessionStarted = false;
        return sessionData;
    }

    #endregion Public Methods
}
