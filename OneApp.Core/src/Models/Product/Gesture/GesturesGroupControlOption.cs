namespace OneApp.Core.Models.Product.Gesture;

/// <summary>
/// The four groups of gesture controls: media, call, slider and assistant.
/// </summary>
public enum GesturesGroupControlOption
{
	MediaControls,
	CallControls,
	SliderControls,
	AssistantControls,
	/// <summary>
	/// Every name below aliases one of the four groups, so parsing any of them yields a value from
	/// 0 to 3, and ToString may return a different name for that value.
	/// </summary>
	Media = MediaControls,
	MediaControl = MediaControls,
	GesturesMediaControl = MediaControls,
	Call = CallControls,
	PhoneCall = CallControls,
	GesturesCallControl = CallControls,
	Slider = SliderControls,
	GesturesSlider = SliderControls,
	Assistant = AssistantControls,
	VoiceAssistant = AssistantControls,
	GesturesVolumeControl = AssistantControls
}
