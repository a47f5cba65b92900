/*
 * Describes one net radio stream: its identifier, type, URL, reliability score and codec, all set
 * by the constructor and all changeable afterwards.
 */
namespace OneApp.Core.Models.NetRadio
{
	public class NetRadioStreamInfo
	{
		public NetRadioStreamInfo(string id, string type, string url, double reliability, CodecInfo codec)
		{
			Id = id;
			Type = type;
			Url = url;
			Reliability = reliability;
			Codec = codec;
		}

		public string Id { get; set; }
		public string Type { get; set; }
		public string Url { get; set; }
		public double Reliability { get; set; }
		public CodecInfo Codec { get; set; }
	}
}
