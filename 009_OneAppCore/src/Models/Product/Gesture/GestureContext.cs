namespace OneApp.Core.Models.Product.Gesture;

// ReSharper disable InconsistentNaming
public enum GestureContext
{
	Unknown,
	InCall,
	Music,
	EstablishCall,
	Idle,
	Gaming,
	WiredGaming,
	Authentication,
	ThreeWayCall,
	ThreeWayCallEstablished,
	BothEarbudsInCaseAndLidOpen,
	OneOrMoreEarbudsOutsideCase,
	Sensitivity,
	/// <summary>
	/// Off (13) and All (14) are plain values, not flags, so they don't combine.
	/// </summary>
	Off,
	All
}
