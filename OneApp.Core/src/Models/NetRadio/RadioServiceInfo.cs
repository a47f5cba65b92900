/*
 * JSON model that maps the lowercase radioservicetype field to RadioServiceType.
 */
namespace OneApp.Core.Models.NetRadio
{
	using System.Text.Json.Serialization;

	public class RadioServiceInfo
	{
		[JsonPropertyName("radioservicetype")]
		public string RadioServiceType { get; set; }
	}
}
