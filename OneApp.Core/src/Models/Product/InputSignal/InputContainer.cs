namespace OneApp.Core.Models.Product.InputSignal;

/// <summary>
/// Container formats that incoming media may arrive in. Unknown is the default.
/// </summary>
public enum InputContainer
{
	Unknown,
	Asf,
	Avi,
	Evo,
	Flac,
	Flw,
	Matroska,
	Mov,
	M2ts,
	Ts,
	Mp4,
	Ogg,
	Raw,
	Vob,
	Wave,
	Webm,
	DolbyMat
}
