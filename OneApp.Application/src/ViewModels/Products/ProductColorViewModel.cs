using System.Collections.Generic;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Color;

namespace OneApp.Application.ViewModels.Products;

/// <summary>
/// One colour of the colour pickers: its id and code, the product picture in that colour and, for
/// multipart products, the material and the colours of the next part.
/// </summary>
public class ProductColorViewModel : ViewModelBase
{
    private bool _isSelected;

    public string ColorId { get; set; }

    public string ColorCode { get; set; }

    public string Name { get; set; }

    public byte[] ProductImage { get; set; }

    public byte[] HighResImage { get; set; }

    public Material Material { get; set; }

    public List<MultipartColorPickerData> Sub { get; set; }

    public bool IsSelected
    {
        get => _isSelected;
        set => Set(ref _isSelected, value);
    }

    /// <summary>
    /// Two colours are the same colour when their ids match.
    /// </summary>
    public static bool Comparison(ProductColorViewModel color, ProductColorViewModel other)
    {
        return color != null && other != null && color.ColorId == other.ColorId;
    }
}
