/*
 * Re-serials a Play case over BLE. StartSwappingCaseAsync connects to the given case, writes the
 * new serial through its FactoryTest channel, sends a reset, then searches discovery for a case
 * reporting the new serial. Each step returns a bool, and the chain stops at the first false.
 * PairingStateChanged reports Connecting, Pairing and Rebooting as those steps begin. The lazy
 * discovery manager is first resolved by the reboot or discovery step.
 */
using OneApp.Logging;
using OneApp.Play.Enums;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio.Models.Accessories;

namespace OneApp.Play.Managers;

public class CaseSwapManager(Lazy<IBleDiscoveryManager> discoveryManager)
{
	static readonly ILogger _logger = LoggerFactory.CreateLogger("CaseSwapManager");
	readonly Lazy<IBleDiscoveryManager> _discoveryManager = discoveryManager;

	public event EventHandler<PairingStateType> PairingStateChanged;

	IBleDiscoveryManager DiscoveryManager => _discoveryManager.Value;

	/// <summary>
	/// Returns true only if all four steps succeed, in this fixed order: the discovery search runs
	/// only after the reboot step has removed the old serial's entry.
	/// </summary>
	public async Task<bool> StartSwappingCaseAsync(PlayCaseBleProduct theCase, string newSerial, CancellationToken cancellationToken)
	{
		if (!await ConnectToFoundCaseAsync(theCase, cancellationToken))
		{
			_logger.Info("Failed connecting to case");
			return false;
		}

		if (!await WriteNewSerialAsync(theCase, newSerial, cancellationToken))
		{
			_logger.Info("Failed writing new serial to case");
			return false;
		}

		if (!await RebootAsync(theCase, cancellationToken))
		{
			_logger.Info("Failed rebooting case");
			return false;
		}

		if (!await DiscoverNewCaseAsync(newSerial, cancellationToken))
		{
			_logger.Info("Failed discovering case with new serial");
			return false;
		}

		_logger.Info("Case swap succeeded");
		return true;
	}

	async Task<bool> ReconnectToCaseAsync(PlayCaseBleProduct caseProduct, CancellationToken token)
	{
		if (caseProduct?.IsBleConnected == false)
		{
			await ConnectToFoundCaseAsync(caseProduct, token);
		}

		return caseProduct?.IsBleConnected == true;
	}

	/// <summary>
	/// Connecting is raised even for a null case. The predicate passed to ConnectAsync accepts
	/// every argument. After the connect, success needs a non-null FactoryTest, an untriggered
	/// token and an open BLE link.
	/// </summary>
	async Task<bool> ConnectToFoundCaseAsync(PlayCaseBleProduct caseProduct, CancellationToken token)
	{
		PairingStateChanged?.Invoke(this, PairingStateType.Connecting);

		try
		{
			if (caseProduct != null)
			{
				await caseProduct.ConnectAsync((_) => true, token);
			}
		}
		catch (TaskCanceledException)
		{
			_logger.Info("ConnectToFoundCaseAsync (1) cancellation requested");
			return false;
		}
		catch (Exception ex)
		{
			_logger.Warn(ex, "Exception occured finding/connecting to case.");
			return false;
		}

		// A null case also ends here, because FactoryTest is read through ?., so it returns false.
		if (caseProduct?.FactoryTest == null)
		{
			_logger.Info("FactoryTest is null");
			return false;
		}

		if (token.IsCancellationRequested)
		{
			_logger.Info("ConnectToFoundCaseAsync (1) cancellation requested");
			return false;
		}

		return caseProduct?.IsBleConnected == true;
	}

	/// <summary>
	/// A missing case or FactoryTest returns false without raising Pairing.
	/// </summary>
	async Task<bool> WriteNewSerialAsync(PlayCaseBleProduct caseProduct, string newSerial, CancellationToken token)
	{
		if (caseProduct?.FactoryTest is { } factoryTest)
		{
			PairingStateChanged?.Invoke(this, PairingStateType.Pairing);
			var didWriteSerial = await factoryTest.WriteAsync((FactoryCommand.WriteSerial, newSerial), token);

			if (!didWriteSerial)
			{
				return false;
			}

			if (token.IsCancellationRequested)
			{
				_logger.Info("WriteNewSerialAsync cancellation requested");
				return false;
			}

			// After a confirmed write, waits two seconds before returning, so the reset in
			// RebootAsync follows the write by at least that long.
			await Task.Delay(TimeSpan.FromSeconds(2));
			return didWriteSerial;
		}

		return false;
	}

	/// <summary>
	/// Even when the reset write reports false, the case is still disconnected and its old serial
	/// removed from discovery; that result is returned only at the end.
	/// </summary>
	async Task<bool> RebootAsync(PlayCaseBleProduct caseProduct, CancellationToken token)
	{
		if (caseProduct?.FactoryTest is not { } factoryTest)
		{
			return false;
		}

		PairingStateChanged?.Invoke(this, PairingStateType.Rebooting);

		var didReboot = await factoryTest.WriteAsync((FactoryCommand.Reset, null), token);

		if (token.IsCancellationRequested)
		{
			_logger.Info("RebootAsync (1) cancellation requested");
			return false;
		}

		await caseProduct.DisconnectAsync(token);

		DiscoveryManager.RemoveCase(caseProduct.Serial);

		if (token.IsCancellationRequested)
		{
			_logger.Info("RebootAsync (2) cancellation requested");
			return false;
		}

		return didReboot;
	}

	/// <summary>
	/// Success means FindCaseAsync finished with the token untriggered; whether a device matches is
	/// decided by IsCaseFound.
	/// </summary>
	async Task<bool> DiscoverNewCaseAsync(string newSerial, CancellationToken token)
	{
		try
		{
			await DiscoveryManager.FindCaseAsync((foundCase) => IsCaseFound(foundCase, newSerial), token);

			if (token.IsCancellationRequested)
			{
				return false;
			}

			return true;
		}
		catch (TaskCanceledException)
		{
			_logger.Info("DiscoverNewCaseAsync cancellation requested");
			return false;
		}
		catch (Exception ex)
		{
			_logger.Warn(ex, "Exception occured finding/connecting to case.");

			return false;
		}
	}

	/// <summary>
	/// Exact string match: for newSerial "B" only a device reporting "B" matches. A null product or
	/// an empty serial never matches.
	/// </summary>
	bool IsCaseFound(IBleProduct foundCaseProduct, string newSerial)
	{
		if (foundCaseProduct != null)
		{
			var serial = foundCaseProduct.Device.GetSerial();
			if (!string.IsNullOrEmpty(serial))
			{
				return serial == newSerial;
			}
		}

		return false;
	}
}
