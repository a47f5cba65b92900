namespace OneApp.Core.Models.Product.Equalizer;

/// <summary>
/// Equalizer bands: fixed frequencies from 32 Hz to 16 kHz, followed by grouped band layouts.
/// </summary>
public enum EqualizerBand
{
	Unknown,
	F32,
	F64,
	F125,
	F250,
	F500,
	F1k,
	F2k,
	F4k,
	F8k,
	F16k,
	BassMidTreble,
	BassTreble,
	HighTreble,
	HighTrebleUpper,
	MidHighTreble,
	MidTreble,
	TopFullRange,
	TopTreble,
	UpperHighTreble,
	UpperHighTrebleTop,
	/// <summary>
	/// The EqFrequency names alias the short ones, so EqFrequency32Hz equals F32 (1) and
	/// EqFrequency16Khz equals F16k (10).
	/// </summary>
	EqFrequencyNa = Unknown,
	EqFrequency32Hz = F32,
	EqFrequency64Hz = F64,
	EqFrequency125Hz = F125,
	EqFrequency250Hz = F250,
	EqFrequency500Hz = F500,
	EqFrequency1Khz = F1k,
	EqFrequency2Khz = F2k,
	EqFrequency4Khz = F4k,
	EqFrequency8Khz = F8k,
	EqFrequency16Khz = F16k
}
