namespace OneApp.Core.Models.Product.Pairing;

/// <summary>
/// Commands that start, stop or connect audio pairing and reconnection.
/// </summary>
public enum AudioConnectActionCommand
{
	StartPairing = 0,
	StopPairing,
	StartReconnecting,
	StopReconnecting,
	Connect,
	Pairing,
	PairingCancel,
	PairingStart
}
