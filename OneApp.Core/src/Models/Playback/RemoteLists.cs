using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Playback 
{
	/// <summary>
	/// The converter writes names as strings, not numbers, with System.Text.Json.
	/// </summary>
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public enum RemoteLists
	{
		/// <summary>
		/// EnumMember sets the text for serializers that honour it; System.Text.Json uses
		/// JsonStringEnumMemberName.
		/// </summary>
		[EnumMember(Value="tv")]
		[JsonStringEnumMemberName("tv")]
		TV= 0,
		[EnumMember(Value="music")]
		[JsonStringEnumMemberName("music")]
		Music = 1,
		Favorites,
		Playback,
		UserControl,
		Tv = TV
	}
}
