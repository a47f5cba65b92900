using OneApp.Core.Interfaces;

namespace OneApp.Mozart.Models
{
	/// <summary>
	/// A product that runs the Mozart platform (its HTTP/WebSocket API), as MozartProduct.
	/// </summary>
	public interface IMozartProduct : IProduct
	{
	}
}
