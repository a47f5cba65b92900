/*
 * Converts Artist to and from JSON. Read buffers the value and builds a plain Artist from a few
 * known keys. Write sends Tidal and Deezer subclasses to their own serialization and writes a
 * two-field object for anything else. Read always returns the base Artist type, never a subclass.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Artists;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Converters
{
	public class ArtistItemJsonConverter : JsonConverter<Artist>
	{
		public override Artist Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
		{
			
				using (var doc = JsonDocument.ParseValue(ref reader))
				{
					var root = doc.RootElement;
					return ParseArtist(root, typeToConvert, options);
				}
		}
		public override void Write(Utf8JsonWriter writer, Artist value, JsonSerializerOptions options)
		{
			// Tidal and Deezer artists are serialized by type; a plain Artist writes its id and name.
			if (value is TidalArtist tidalArtist)
				JsonSerializer.Serialize(writer, tidalArtist, typeof(TidalArtist), options);
			else if (value is DeezerArtist deezerArtist)
				JsonSerializer.Serialize(writer, deezerArtist, typeof(DeezerArtist), options);
			else
			{
				writer.WriteStartObject();
				writer.WriteString("id", value.Id);
				writer.WriteString("name", value.Name);
				writer.WriteEndObject();
			}
		}
		/// <summary>
		/// Keys that are not recognised are skipped, and typeToConvert and options are not used
		/// here.
		/// </summary>
		private Artist ParseArtist(JsonElement root, System.Type typeToConvert, JsonSerializerOptions options)
		{
			var deserializedElement = new Artist();
			foreach (var property in root.EnumerateObject())
			{
				switch (property.Name)
				{
					case "id":
						// ToString gives the element's text, so a numeric id such as 42 becomes
						// "42".
						deserializedElement.Id = property.Value.ToString();
						break;
					case "name":
						deserializedElement.Name = property.Value.ToString();
						break;
					// Both name and nameNormalized assign Name, so whichever appears later in the
					// object wins.
					case "nameNormalized":
						deserializedElement.Name = property.Value.ToString();
						break;
					// Image data is passed over and not stored.
					case "image":
					{
						break;
					}	
				}
			}
			return deserializedElement;
		}
	}
}
