/*
 * An Image whose source follows a bound ProductType. The product type is looked up as raw bytes in
 * ImageMemoryCacheProvider's selector cache, and those bytes are turned into a stream-backed
 * ImageSource.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Controls.Providers;
using OneApp.Core.Models.Product;
using OneApp.PageModels.Features.Products.Selector;
using OneApp.Strings;
using OneApp.Styles;
using System.IO;

namespace OneApp.Pages.Products.Selector;

public class AddProductImageView : Image
{
	/// <summary>
	/// The default value is null. Every change recomputes Source through OnProductTypeChanged.
	/// </summary>
	public static readonly BindableProperty ProductTypeProperty = BindableProperty.Create(nameof(ProductType), typeof(ProductType), typeof(AddProductImageView), null, propertyChanged: OnProductTypeChanged);
	public ProductType ProductType
	{
		get => (ProductType)GetValue(ProductTypeProperty);
		set => SetValue(ProductTypeProperty, value);
	}

	private static void OnProductTypeChanged(BindableObject bindable, object oldValue, object newValue)
	{
		UpdateImageMeasure(bindable);
	}

	private static void UpdateImageMeasure(BindableObject bindable)
	{
		// A null ProductType leaves the previous Source in place instead of clearing it.
		if (bindable is AddProductImageView addProductImageView &&
			addProductImageView.ProductType is var productType &&
			productType is not null)
		{
			addProductImageView.Source = GetImageSourceFromProductType(productType);
		}
	}

	private static ImageSource GetImageSourceFromProductType(ProductType productType)
	{
		var cachedImage = ImageMemoryCacheProvider.GetSelectorImageOrNull(productType);
		// When the cache has no image, Source becomes null. Otherwise the factory creates a fresh
		// MemoryStream on each load, so the same byte array can be read again.
		return cachedImage is null ? null : ImageSource.FromStream(() => new MemoryStream(cachedImage));
	}
}
