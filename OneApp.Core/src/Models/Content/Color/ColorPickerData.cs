/*
 * Plain data for one color option: its code, id, name and raw image bytes.
 */
namespace OneApp.Core.Models.Content.Color
{
    public class ColorPickerData
    {
        public string ColorCode { get; set; }

        public string ColorId { get; set; }

        public byte[] Image { get; set; }

        public string ColorName { get; set; }
    }
}
