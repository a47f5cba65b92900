/*
 * Reads and writes the polymorphic IActionValue by inspecting the JSON. Read buffers the value
 * into a JsonDocument and probes for a property found only in each known action type. It then
 * deserializes the raw text as that concrete type. Probe names come from GetJsonPropertyName, so a
 * JsonPropertyName attribute on either type keeps detection matching the serialized form.
 */
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Home.Trigger;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Converters
{
	internal class ActionValueConverter : JsonConverter<IActionValue>
	{
		public override IActionValue Read(ref Utf8JsonReader reader, System.Type typeToConvert,
			JsonSerializerOptions options)
		{
			using (var doc = JsonDocument.ParseValue(ref reader))
			{
				var root = doc.RootElement;

				// The probes run in order and the first match wins, so an object carrying both
				// properties becomes an AddToPlayQueueActionValue.
				if (root.TryGetProperty(GetJsonPropertyName<AddToPlayQueueActionValue>(nameof(AddToPlayQueueActionValue.PlayQueueItem)), out var _))
					return JsonSerializer.Deserialize<AddToPlayQueueActionValue>(root.GetRawText(), options);

				if (root.TryGetProperty(GetJsonPropertyName<SetPowerStateActionValue>(nameof(SetPowerStateActionValue.PowerState)), out var _))
					return JsonSerializer.Deserialize<SetPowerStateActionValue>(root.GetRawText(), options);
			}

			// An object with neither probed property yields UnknownActionValue instead of an
			// error.
			return new UnknownActionValue();
		}

		public override void Write(Utf8JsonWriter writer, IActionValue value, JsonSerializerOptions options)
		{
			// Any other value, such as UnknownActionValue, writes nothing.
			if (value is AddToPlayQueueActionValue || value is SetPowerStateActionValue)
				JsonSerializer.Serialize(writer, value, value.GetType(), options);
		}

		/// <summary>
		/// Returns the JsonPropertyName override if there is one, otherwise the CLR property name,
		/// or null if T has no public property by that name.
		/// </summary>
		public static string GetJsonPropertyName<T>(string propertyName)
		{
			var property = typeof(T).GetProperty(propertyName);
			if (property == null)
				return null;

			var jsonPropertyNameAttribute = property.GetCustomAttribute<JsonPropertyNameAttribute>();
			return jsonPropertyNameAttribute?.Name ?? property.Name;
		}
	}
}
