namespace OneApp.Core.Models.Product.Gesture;

// ReSharper disable InconsistentNaming
public enum GestureType
{
	Unknown,
	Tap,
	TapAndHold,
	DoubleTap,
	DoubleTapAndHold,
	TripleTap,
	SwipeForward,
	SwipeBackward,
	TurnUp,
	TurnDown,
	ShortPress,
	LongPress,
	VeryLongPress,
	VeryVeryLongPress,
	RepeatPress,
	DoublePress,
	TriplePress,
	ProximityDetected,
	ProximityNotDetected,
	SwipeUp,
	SwipeDown,
	DoubleTapTwoFingers,
	LongPressTap,
	PalmCover,
	PalmRemove,
	TapContinuous,
	/// <summary>
	/// WheelTurn is 26, and values follow declaration order.
	/// </summary>
	WheelTurn
}
