namespace OneApp.Core.Models.Product.Gesture;

// ReSharper disable InconsistentNaming
public enum GestureAction
{
	/// <summary>
	/// NotUsed is 0, so an unset action reads as NotUsed.
	/// </summary>
	NotUsed,
	Play,
	Pause,
	PlayPause,
	NextTrack,
	PrevTrack,
	VolumeUp,
	VolumeDown,
	VolumeMute,
	MicrophoneMute,
	CallAccept,
	CallHangUp,
	CallReject,
	CallHold,
	VoiceAssistant,
	AncToggle,
	AncWindSuppressionToggle,
	AncIncrease,
	AncDecrease,
	SliderAncTransparency,
	SliderGameChatBalance,
	GamingMicrophoneMute,
	ConnectGaming,
	PairGaming,
	DisconnectGaming,
	GamingDisconnectAndUnpair,
	GaminCancelConnecting,
	GamingConnectToggle,
	GamingMicrophoneMuteToggle,
	AudioTransferHFP,
	AudioTransferAG,
	NextEq,
	Authorize,
	EnterPairing,
	CancelPairing,
	BluetoothToggle,
	PowerOff,
	PowerOn,
	AppLaunch,
	TeamsControls,
	TeamsRaiseHand,
	FactoryReset,
	RalvinexJoin,
	SpatialToggle,
	QuickListenStart,
	QuickListenStop,
	/// <summary>
	/// Unknown sits mid-list at 46, not at 0. The members after it keep their order-based values,
	/// 47 to 49.
	/// </summary>
	Unknown,
	WorldVolume,
	MediaVolume,
	CallHangUpReject,
}
