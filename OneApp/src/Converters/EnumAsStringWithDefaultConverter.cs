using System.Reflection;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace OneApp.Converters;

/// <summary>
/// Reads and writes an enum as its wire name: the [EnumMember] value of the member, or the
/// member's name where it has none. A name the enum does not know, a number or null reads as
/// default(T), so a product that sends a newer value does not break the whole message.
/// </summary>
public class EnumAsStringWithDefaultConverter<T> : JsonConverter<T> where T : struct, Enum
{
    private static readonly Dictionary<string, T> _valuesByName = new Dictionary<string, T>();
    private static readonly Dictionary<T, string> _namesByValue = new Dictionary<T, string>();

    static EnumAsStringWithDefaultConverter()
    {
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var value = (T)field.GetValue(null);
            string name = field.GetCustomAttribute<EnumMemberAttribute>()?.Value ?? field.Name;
            _valuesByName.TryAdd(name, value);
            _namesByValue.TryAdd(value, name);
        }
    }

    public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.String)
        {
            reader.Skip();
            return default;
        }

        string name = reader.GetString();
        if (name != null && _valuesByName.TryGetValue(name, out T value))
        {
            return value;
        }

        return name != null && _valuesByName.FirstOrDefault(pair => string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase)) is { Key: not null } match
            ? match.Value
            : default;
    }

    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(_namesByValue.TryGetValue(value, out string name) ? name : value.ToString());
    }
}
