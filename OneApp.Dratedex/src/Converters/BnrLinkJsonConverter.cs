/*
 * Maps link objects of the form {"href": path} onto IBnrLink implementations. It builds the
 * concrete type by reflection, passing the path as the constructor argument.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Converters
{
	/// <summary>
	///     This converter is used to convert objects of type IBnrLink using
	///     <see cref="System.Text.Json" />.
	/// </summary>
	internal class BnrLinkJsonConverter : JsonConverter<IBnrLink>
	{
		public override IBnrLink Read(ref Utf8JsonReader reader,
			Type typeToConvert,
			JsonSerializerOptions options)
		{
			IBnrLink bnrLink = null;
			// Expects the reader on the object's start token. Only an object whose first property
			// is href produces a link; anything else returns null.
			if (reader.Read()
			    && reader.TokenType == JsonTokenType.PropertyName
			    && "href".Equals(reader.GetString()))
				try
				{
					reader.Read();
					var path = reader.GetString();
					// typeToConvert must have a public constructor that takes the path string. Any
					// exception in this block is swallowed and leaves the result null.
					bnrLink = Activator.CreateInstance(typeToConvert, path) as IBnrLink;
					// Advances to the token after the href value, which for a one-property object
					// is the closing brace.
					reader.Read();
				}
				catch (Exception)
				{
				}
			return bnrLink;
		}

		public override bool CanConvert(Type typeToConvert)
		{
			// Accepts every type it is asked about; Read instantiates whatever type it is given.
			return true;
		}

		public override void Write(Utf8JsonWriter writer, IBnrLink value, JsonSerializerOptions options)
		{
			var link = value;

			if (link != null)
			{
				writer.WriteStartObject();
				writer.WritePropertyName("href");
				writer.WriteStringValue(link.Path);
				writer.WriteEndObject();
			}
		}
	}
}
