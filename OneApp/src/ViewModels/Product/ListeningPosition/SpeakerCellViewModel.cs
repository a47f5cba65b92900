/*
 * A listening-position action cell for one speaker. It carries subtitle, two value strings, asset
 * name, image type, product type and product info, all raising change notifications, plus a
 * command and a type string.
 */
using System.Windows.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;

namespace OneApp.ViewModels.Product.ListeningPosition
{
	public class SpeakerCellViewModel : ActionCellBaseViewModel
	{
		private string _subTitle;
		private string _firstValue;
		private string _secondValue;
		private string _assetName;
		private ProductImageType? _internalImageType;
		private ProductType _productType;
		private ProductInfo _productInfo;

		public SpeakerCellViewModel(
			string id,
			string type,
			string title,
			string subTitle,
			string firstValue,
			string secondValue,
			ICommand command,
			string assetName,
			ProductImageType? internalImageType = null,
			ProductType productType = null,
			ProductInfo productInfo = null)
			: base(title ?? string.Empty)
		{
			// The fields are set directly rather than through the setters, so construction raises
			// no change notifications. Id is assigned after the fields, just before Type and
			// Command.
			_subTitle = subTitle;
			_firstValue = firstValue;
			_secondValue = secondValue;
			_assetName = assetName;
			_internalImageType = internalImageType;
			_productType = productType;
			Id = id;
			Type = type;
			Command = command;
			_productInfo = productInfo;
		}

		public string SubTitle
		{
			get => _subTitle;
			set => Set(ref _subTitle, value);
		}

		public string FirstValue
		{
			get => _firstValue;
			set => Set(ref _firstValue, value);
		}

		public string SecondValue
		{
			get => _secondValue;
			set => Set(ref _secondValue, value);
		}

		public string AssetName
		{
			get => _assetName;
			set => Set(ref _assetName, value);
		}
		
		public ProductInfo ProductInfo 
		{
			get => _productInfo; 
			set => Set(ref _productInfo, value); 
		}

		public ProductImageType? InternalImageType
		{
			get => _internalImageType;
			set => Set(ref _internalImageType, value);
		}

		public ProductType ProductType
		{
			get => _productType;
			set => Set(ref _productType, value);
		}

		/// <summary>
		/// Command and Type are plain auto-properties, so reassigning them later does not notify
		/// bindings.
		/// </summary>
		public ICommand Command { get; set; }

		public string Type { get; set; }
	}
}
