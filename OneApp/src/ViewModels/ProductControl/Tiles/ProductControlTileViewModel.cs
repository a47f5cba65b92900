/*
 * Base view model for a product-control tile, holding the bindable text, icon, image, animation
 * and active state that the tile views display. Each property raises a change only when its value
 * actually changes. IsActive, Animation and ActiveAnimation also run optional commands that a view
 * can attach. Subclasses set Title, Value and images and override the lifecycle hooks.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Graphics;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductControl;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Styles;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlTileViewModel : ProductControlTileBaseViewModel
{
	private bool _isActive;

	private string _value = string.Empty;

	private string _title;

	private LottieAnimationTypes? _animation;

	private LottieAnimationTypes? _activeAnimation;

	private FontImageEnum? _fontImage;

	private ProductInfo _productInfo;

	private ProductImageType? _productImageType;

	private ImageType? _imageTypeIcon;

	private Color _fontImageColor = RalvinexColors.RalvinexBlack;

	/// <summary>
	/// Default highlight color for an active tile; subclasses may override it.
	/// </summary>
	public virtual Color ActiveColor { get; } = RalvinexColors.RalvinexYellow;

	public ProductControlTileViewModel(IProduct product, int columns)
		: base(product, columns)
	{
		_productInfo = product.ProductInfo;
	}

	/// <summary>
	/// Only this constructor sets TileType from configuration. The columns-only constructor leaves
	/// it at its default value.
	/// </summary>
	public ProductControlTileViewModel(IProduct product, ProductControlTileConfiguration setting)
		: base(product, setting.Columns)
	{
		TileType = setting.TileType;
		_productInfo = product.ProductInfo;
	}

	public virtual bool IsHeroTile => false;

	/// <summary>
	/// Run with the new value, and only after IsActive really changed and the command allows it.
	/// </summary>
	public RelayCommand<bool> OnIsActiveChanged { get; set; }

	/// <summary>
	/// Run with the current IsActive value whenever Animation or ActiveAnimation changes.
	/// </summary>
	public RelayCommand<bool> OnAnimationChanged { get; set; }

	public bool IsActive
	{
		get
		{
			return _isActive;
		}
		set
		{
			// Set returns true only on a real change. Assigning the same value therefore neither
			// notifies nor runs the command.
			if (Set(ref _isActive, value, "IsActive") && OnIsActiveChanged?.CanExecute(value) == true)
			{
				OnIsActiveChanged.Execute(value);
			}
		}
	}

	public string Value
	{
		get
		{
			return _value;
		}
		set
		{
			Set(ref _value, value, "Value");
		}
	}

	public string Title
	{
		get
		{
			return _title;
		}
		set
		{
			Set(ref _title, value, "Title");
		}
	}

	public virtual LottieAnimationTypes? Animation
	{
		get
		{
			return _animation;
		}
		set
		{
			if (Set(ref _animation, value, "Animation") && OnAnimationChanged?.CanExecute(_isActive) == true)
			{
				OnAnimationChanged.Execute(_isActive);
			}
		}
	}

	public virtual LottieAnimationTypes? ActiveAnimation
	{
		get
		{
			return _activeAnimation;
		}
		set
		{
			if (Set(ref _activeAnimation, value, "ActiveAnimation") && OnAnimationChanged?.CanExecute(_isActive) == true)
			{
				OnAnimationChanged.Execute(_isActive);
			}
		}
	}

	public virtual float MidAnimation => 1f;

	public virtual ProductControlTileTypes TileType { get; }

	public virtual FontImageEnum? FontImage
	{
		get
		{
			return _fontImage;
		}
		set
		{
			Set(ref _fontImage, value, "FontImage");
		}
	}

	public virtual ProductImageType? ProductImageType
	{
		get
		{
			return _productImageType;
		}
		set
		{
			Set(ref _productImageType, value, "ProductImageType");
		}
	}

	public virtual ImageType? ImageTypeIcon
	{
		get
		{
			return _imageTypeIcon;
		}
		set
		{
			Set(ref _imageTypeIcon, value, "ImageTypeIcon");
		}
	}

	public Color FontImageColor
	{
		get
		{
			return _fontImageColor;
		}
		set
		{
			Set(ref _fontImageColor, value, "FontImageColor");
		}
	}

	public ProductInfo ProductInfo
	{
		get
		{
			return _productInfo;
		}
		set
		{
			Set(ref _productInfo, value, "ProductInfo");
		}
	}

	public override void OnInitialize()
	{
		// Only an instance of this exact type shows the placeholder text; any subclass keeps its
		// own Value.
		if (GetType() == typeof(ProductControlTileViewModel))
		{
			Value = "Not implemented";
		}
		base.OnInitialize();
	}
}
