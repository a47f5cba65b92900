using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product.ToneTouch
{
    /// <summary>
    /// Request and response shapes for turning free text into a Ixsavex position; the wire names
    /// come from the JsonPropertyName attributes, not the property names.
    /// </summary>
    public static class Text2IxsavexDto
    {
        public class Request
        {
            [JsonPropertyName("text")]
            public string Text { get; set; }
            [JsonPropertyName("language")]
            public string Language { get; set; }
        }

        public class Result
        {
            /// <summary>
            /// The three coordinates arrive as floats; renaming a JSON name breaks deserialization
            /// silently, leaving 0.
            /// </summary>
            [JsonPropertyName("x")]
            public float X { get; set; }

            [JsonPropertyName("y")]
            public float Y { get; set; }

            [JsonPropertyName("z")]
            public float Z { get; set; }

            /// <summary>
            /// Text returned alongside the coordinates.
            /// </summary>
            [JsonPropertyName("reason")]
            public string Reason { get; set; }
        }
    }
}
