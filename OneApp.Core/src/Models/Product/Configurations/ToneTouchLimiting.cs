/*
 * Gives the X, Y and Z ranges for tone touch coordinates, read from JSON or built directly, as min
 * and max pairs.
 */
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product.Configurations
{
    public class ToneTouchLimiting
    {
        /// <summary>
        /// System.Text.Json uses this constructor, so any bound missing from the JSON keeps these
        /// values: X and Y from -1 to 1, and Z up to 1.
        /// </summary>
        public ToneTouchLimiting()
        {
            MinX = MinY = -1;
            MaxX = MaxY = Z = 1;
        }

        public ToneTouchLimiting(float minX, float minY, float maxX, float maxY, float z)
        {
            MinX = minX;
            MinY = minY;
            MaxX = maxX;
            MaxY = maxY;
            Z = z;
        }

        [JsonPropertyName("x_min")]
        public float MinX { get; set; }

        [JsonPropertyName("y_min")]
        public float MinY { get; set; }

        [JsonPropertyName("x_max")]
        public float MaxX { get; set; }

        [JsonPropertyName("y_max")]
        public float MaxY { get; set; }

        [JsonPropertyName("z")]
        public float Z { get; set; }

        public (float min, float max) XLimits => (MinX, MaxX);

        public (float min, float max) YLimits => (MinY, MaxY);

        /// <summary>
        /// Z has no stored minimum: its range always starts at 0, so a Z of 1 gives (0, 1).
        /// </summary>
        public (float min, float max) ZLimits => (0, Z);
    }
}
