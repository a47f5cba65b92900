/*
 * Puts a value under one named JSON property. Wrapper<T> pairs an object with a key name.
 * WrapperConverter writes it as an object with a single property: the name comes from KeyName and
 * the value is the serialized object. When reading, it rebuilds the wrapper from such an object by
 * deserializing that one property's value as T. Any token other than the closing brace after that
 * value makes reading throw.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Common;

[JsonConverter(typeof(WrapperConverter))]
public class Wrapper<T>(T obj, string keyName) : IWrapper
{
    public T Object { get; set; } = obj;

    public string KeyName { get; set; } = keyName;

    /// <summary>
    /// Exposes the object untyped so the non-generic converter can serialize it.
    /// </summary>
    object IWrapper.WrappedObject => Object;
}

public class WrapperConverter : JsonConverter<IWrapper>
{
    public override IWrapper? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        const string keyName = "";
        
        // recreate the Wrapper<T>
        VerifyExpectedTokenAndReadForward(ref reader, JsonTokenType.StartObject);
        // Reading past the property name discards it, so the rebuilt wrapper gets its key name
        // from the constant above, not from the JSON.
        VerifyExpectedTokenAndReadForward(ref reader, JsonTokenType.PropertyName);
        // typeToConvert must be a closed Wrapper<T>; its first generic argument supplies T.
        var tType = typeToConvert.GenericTypeArguments[0];
        var tObject = JsonSerializer.Deserialize(ref reader, tType, options);
        // Matches the primary constructor order, the object first and then the key name.
        var wrappedObject = Activator.CreateInstance(typeToConvert, tObject, keyName);
        // Deserialize leaves the reader on the value's last token, so one Read should reach the
        // closing brace. A second property lands here instead and throws.
        reader.Read();
        if (reader.TokenType != JsonTokenType.EndObject)
        {
            throw new InvalidOperationException("Unexpected tokentype: " + reader.TokenType + ", expected " + JsonTokenType.EndObject);
        }
        return wrappedObject as IWrapper;
    }

    public override void Write(Utf8JsonWriter writer, IWrapper value, JsonSerializerOptions options)
    {
        if (value != null)
        {
            writer.WriteStartObject();
            writer.WritePropertyName(value.KeyName);
            JsonSerializer.Serialize(writer, value.WrappedObject, options);
            writer.WriteEndObject();
        }
    }

    public override bool CanConvert(Type typeToConvert) => true;

    private static void VerifyExpectedTokenAndReadForward(ref Utf8JsonReader reader, JsonTokenType tokenType)
    {
        if (reader.TokenType != tokenType)
        {
            throw new InvalidOperationException("Unexpected tokentype: " + reader.TokenType + ", expected " + tokenType);
        }

        reader.Read();
    }
}
