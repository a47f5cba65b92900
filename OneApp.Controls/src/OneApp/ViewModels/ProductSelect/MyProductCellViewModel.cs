/*
 * Per-product cell state for a product list: five flags, each stored through the inherited Set
 * helper, on top of the product info handed to the base class.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using CommunityToolkit.Mvvm.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Utilities.Messenger.ConnectionSuccess;

namespace OneApp.ViewModels.ProductSelect;

public class MyProductCellViewModel : ProductHeroActionCellBaseViewModel
{
	private bool _isSelected;
	private bool _isPlaying;
	private bool _isConnected;
	private bool _isError;
	private bool _isPortableProduct;

	/// <summary>
	/// Callers add subscriptions here and must dispose them themselves; nothing in this class
	/// disposes the list.
	/// </summary>
	public List<IDisposable> Disposables { get; } = new();

	public MyProductCellViewModel(ProductInfo productInfo) : base(productInfo)
	{
	}

	public bool IsError
	{
		get => _isError;
		set => Set(ref _isError, value);
	}

	public bool IsPlaying
	{
		get => _isPlaying;
		set => Set(ref _isPlaying, value);
	}

	public bool IsSelected
	{
		get => _isSelected;
		set => Set(ref _isSelected, value);
	}

	public bool IsConnected
	{
		get => _isConnected;
		set => Set(ref _isConnected, value);
	}

	public bool IsPortableProduct
	{
		get => _isPortableProduct;
		set => Set(ref _isPortableProduct, value);
	}
}
