namespace OneApp.Core.Models.Product.InputSignal;

/// <summary>
/// Audio codecs an input signal may carry. Unknown is the default.
/// </summary>
public enum InputAudioCodec
{
	Unknown,
	Aac,
	Alac,
	DolbyDigital,
	DolbyDigitalPlus,
	DolbyTrueHd,
	Dts,
	DtsEs,
	DtsEsDiscrete,
	DtsEs8ChDiscrete,
	Dts9624,
	Dts9624EsMatrix,
	DtsHd,
	DtsHdMa,
	DtsX,
	Flac,
	HeAac,
	Mp1,
	Mp2,
	Mp3,
	Lpcm,
	Opus,
	Pcm,
	Vorbis,
	Wma,
	WmaPro,
	WmaLossless,
	DtsEs8CDiscrete,
	DtsEsMatrix,
	DtsHdHighResolution,
	DtsHdMasterAudio,
	Mpeg1,
	Mpeg2,
	/// <summary>
	/// These spellings alias existing members, so DolbyTrueHD equals DolbyTrueHd and Dts96_24
	/// equals Dts9624.
	/// </summary>
	DolbyTrueHD = DolbyTrueHd,
	Dts96_24 = Dts9624,
	Dts96_24EsMatrix = Dts9624EsMatrix
}
