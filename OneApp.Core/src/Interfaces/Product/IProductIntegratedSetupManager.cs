using OneApp.Core.Models.IntegratedSetup;

namespace OneApp.Core.Interfaces.Product;

/**
 * The product integrated setup manager is responsible for managing the integrated setup of product (speaker).
 * With this it is possible ask if the speaker is part of an integrated setup, if it is the master or the slave.
 * It is also possible to trigger the parse of integrated setup info.
 */
public interface IProductIntegratedSetupManager
{
	/// <summary>
	/// Event triggered when the integrated setup info has changed.
	/// </summary>
	event EventHandler IntegratedSetupChanged;

	/// <summary>
	/// Whether the product is part of an integrated setup.
	/// </summary>
	bool IsPartOfIntegratedSetup { get; }

	/// <summary>
	/// Whether the product is the master of the integrated setup.
	/// </summary>
	bool IsIntegratedSetupMaster { get; }

	/// <summary>
	/// Whether the product is the slave of the integrated setup.
	/// </summary>
	bool IsIntegratedSetupSlave { get; }

	/// <summary>
	/// Whether the product can be shown on the home page.
	/// </summary>
	bool CanBeShownOnHomePage { get; }

	/// <summary>
	/// Gets the product that the product is integrated with.
	/// </summary>
	/// <returns>The product that the product is integrated with or null if not found.</returns>
	IProduct GetIntegratedWithProduct();

	/// <summary>
	/// Sets the integrated setup info.
	/// </summary>
	/// <param name="integratedSetupInfo">The integrated setup info.</param>
	/// <returns>True if the info was set, false otherwise.</returns>
	bool SetIntegratedSetupInfo(IntegratedSetupInfo integratedSetupInfo);
}
