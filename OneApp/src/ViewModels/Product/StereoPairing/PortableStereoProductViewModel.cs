/*
 * Captures a portable product for stereo pairing, taking its friendly name and BLE UUID once at
 * construction. The channel setting starts as NotAssigned.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.TrueWireless;
using OneApp.Core.Models.TrueWireless.Models;
using OneApp.PageModels.Base;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.ViewModels.Product.StereoPairing
{
	public class PortableStereoProductViewModel : BindableViewModelBase
	{
		public PortableStereoProductViewModel(IProduct product)
		{
			// The cast throws InvalidCastException unless the product implements IPortableProduct.
			// ProductInfo must be non-null for the next lines.
			Product = (IPortableProduct)product;
			Name = product.FriendlyName;
			Uuid = product.ProductInfo.BleUuid;
			SelectedChannelSetting = ChannelSettings.NotAssigned;
		}

		public string Name { get; }
		public string Uuid { get; }
		public IPortableProduct Product { get; }
		public ChannelSettings SelectedChannelSetting { get; set; }
	}
}
