using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Color
{
    public class ColorPickerData
    {
        public string ColorCode { get; set; }
        public string ColorId { get; set; }
        public byte[] Image { get; set; }
        public string ColorName { get; set; }
    }

    /// <summary>
    /// Nests recursively, so one color can hold sub-colors that hold their own sub-colors.
    /// </summary>
    public class MultipartColorPickerData : ColorPickerData
    {
        public List<MultipartColorPickerData> SubColorPickerData { get; set; }

        public byte[] HighResImage { get; set; }

        public Material Material { get; set; }
    }
}
