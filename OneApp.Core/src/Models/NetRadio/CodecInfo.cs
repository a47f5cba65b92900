namespace OneApp.Core.Models.NetRadio
{
	/// <summary>
	/// Codec details of one radio stream; Bitrate is in bits per second, so 128 kbps is 128000.
	/// </summary>
	public class CodecInfo
	{
		public string Name { get; set; } = string.Empty;

		/// <summary>
		/// Name is overwritten here, so the empty default only matters if set to null later.
		/// </summary>
		public CodecInfo(string name, int bitrate, int sampling, int channels)
		{
			Name = name;
			Bitrate = bitrate;
			Sampling = sampling;
			Channels = channels;
		}

		/// <summary>
		/// Audio bitrate
		/// </summary>
		/// <value>Audio bitrate in bps (meaning bits per second)</value>
		public int Bitrate { get; set; }

		/// <summary>
		/// Sampling frequency in Hz (also called sample rate)
		/// </summary>
		/// <value>Number of times audio is sampled per second</value>
		public int Sampling { get; set; }

		/// <summary>
		/// Number of channels (mono=1, stereo=2)
		/// </summary>
		/// <value>Number of audio channels</value>
		public int Channels { get; set; }
	}
}
