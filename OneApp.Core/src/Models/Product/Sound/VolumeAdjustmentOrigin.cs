namespace OneApp.Core.Models.Product.Sound;

/// <summary>
/// Sources of a volume change, such as buttons, sliders, gestures, remotes or background polling.
/// </summary>
public enum VolumeAdjustmentOrigin
{
	/// <summary>
	/// HardwareButton is 0, so it is the default when no origin is set.
	/// </summary>
	HardwareButton,
	Notification,
	Request,
	Wheel,
	ControlsPage,
	Slider,
	Other,
	VolumeSlider,
	VolumeGestureUp,
	VolumeGestureDown,
	BackgroundPolling,
	Button,
	DuringSlide,
	Followed,
	Internal,
	Legacy,
	LeverPlusMinus,
	MediaControl,
	Mozart,
	Physical,
	Query,
	Remote,
	Startup,
	TileSlider,
	Touch
}
