/*
 * Extends colour picker data into a tree of nested sub-pickers, each carrying an image and a
 * material.
 */
using System.Collections.Generic;
using OneApp.Core.Models.Content.Color;

namespace OneApp.Core.Models.Product.Color
{
    public class MultipartColorPickerData : ColorPickerData
    {
        public List<MultipartColorPickerData> SubColorPickerData { get; set; }

        public byte[] HighResImage { get; set; }

        public Material Material { get; set; }
    }
}
