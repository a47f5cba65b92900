namespace OneApp.Core.Models.Product.Gesture;

// ReSharper disable InconsistentNaming
public enum GestureComponent
{
	/// <summary>
	/// Unknown is 0, and new components keep existing numbers only when added last.
	/// </summary>
	Unknown,
	ButtonVoiceAssistant,
	Gaming,
	LeftTouchPanel,
	RightTouchPanel,
	LeftSlider,
	RightSlider,
	Power,
	GVAMicMuteVolumeUnmute,
	ProximitySensor,
	Anc,
	ButtonLeft,
	ButtonRight,
	WheelLeft,
	WheelRight,
	ButtonDual,
	CaseButton,
	ImuLeft,
	ImuRight
}
