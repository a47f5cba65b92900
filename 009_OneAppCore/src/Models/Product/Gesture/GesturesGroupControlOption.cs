namespace OneApp.Core.Models.Product.Gesture;

public enum GesturesGroupControlOption
{
	/// <summary>
	/// These are not flags, so one value names one group. MediaControls is 0.
	/// </summary>
	MediaControls,
	CallControls,
	SliderControls,
	AssistantControls,
	Assistant,
	Call,
	GesturesCallControl,
	GesturesMediaControl,
	GesturesSlider,
	GesturesVolumeControl,
	Media,
	MediaControl,
	PhoneCall,
	Slider,
	VoiceAssistant
}
