/*
 * Handles lists of artists by handing each element to ArtistItemJsonConverter under a fixed set of
 * options built on each call; neither direction uses the caller's options.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Models;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Converters
{
	public class ArtistListJsonConverter : JsonConverter<List<Artist>>
	{
		public override List<Artist> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			// These options register only the item converter and the enum converter. The list
			// itself therefore falls back to built-in collection handling, and this converter is
			// not entered again.
			var itemsOptions = new JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = true,
				PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
				DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
				Converters =
				{
					new ArtistItemJsonConverter(),
					new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, false)
				}
			};
			return JsonSerializer.Deserialize<List<Artist>>(ref reader, itemsOptions);
		}

		public override void Write(Utf8JsonWriter writer, List<Artist> value, JsonSerializerOptions options)
		{
			var itemsOptions = new JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = true,
				PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
				DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
				Converters =
				{
					new ArtistItemJsonConverter(),
					new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, false)
				}
			};
			// A null list writes nothing at all, not a JSON null.
			if (value != null)
			{
				writer.WriteStartArray();
				// Each element is serialized with declared type Artist so the item converter
				// handles it, including its Tidal and Deezer dispatch.
				foreach (var artist in value) JsonSerializer.Serialize(writer, artist, typeof(Artist), itemsOptions);
				writer.WriteEndArray();
			}
		}
	}
}
