/*
 * Reconciles the speakers chosen during setup with a product's output connections and with the
 * cloud's list of linked products. Every public method takes its speakers from the setup
 * parameters, filtered by output type, and passes them either to the product's output interface or
 * to the repository. Removal drops wireless connections that the initial map lists but that are no
 * longer connected. The update methods return true only when no attempted speaker update fails.
 */
using System.Linq;
using OneApp.Application.Factories;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.ConnectedSpeakers;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.SetupParameters;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Application.Controllers
{
	public class OutputConfigurationController
	{
		private ConnectedSpeakersParameters _parameters;
		private IProduct _product;
		private IRepository _repository;
		private ITinyMessengerHub _messenger;
		
		public OutputConfigurationController(
			ConnectedSpeakersParameters parameters,
			IProduct product,
			IRepository repository,
			ITinyMessengerHub messenger)

		{
			_parameters = parameters;
			_product = product;
			_repository = repository;
			_messenger = messenger;
		}
		
		enum UpdateType { OnMozartProduct, OnCloud }

		public async Task RemoveUnusedConnectionsAsync()
		{
			var allConnectedSpeakersIDs = GetAllConnectedProductsWithValidType(OutputType.Wireless)
				.Select(x => x.Id)
				.ToList();
			
			// Only keys with a non-empty value count as connectable. If the parameters are null,
			// the list is null and the method returns without removing anything.
			var connectable = _parameters?.InitialPowerLinkSetupMap
				.Where(x => !string.IsNullOrEmpty(x.Value))
				.Select(x => x.Key)
				.ToList();

			// For example, with a map {A:"x", B:"y", C:""} and connected wireless IDs [A], the
			// unused list is [B]. C is never considered because its value is empty.
			var unusedConnections = connectable?.Except(allConnectedSpeakersIDs).ToList();

			if (unusedConnections is null)
				return;

			foreach (var unusedConnectionGUID in unusedConnections)
			{
				if (unusedConnectionGUID is null || _product is null)
					continue;
				
				// The removal result is discarded, so a failed removal does not stop the remaining
				// ones.
				_ = await _product.Output.RemoveConnectionAsync(unusedConnectionGUID);
			}
		}
		
		public async Task<bool> RemoveLinkedProductsOnCloudAsync(OutputType outputType)
		{
			return await _repository.RemoveAllLinkedProductsAsync(_product?.ProductInfo?.Serial, outputType);
		}
		
		public async Task<bool> UpdateConfigurationOnCloudAsync(OutputType outputType)
		{
			var configurableSpeakers = GetAllConnectedProductsWithValidType(outputType);
			return await UpdateSpeakersAsync(configurableSpeakers, _product, UpdateType.OnCloud);
		}
		
		public async Task<bool> UpdateConfigurationOnMozartAsync(OutputType outputType)
		{
			var configurableSpeakers = GetAllConnectedProductsWithValidType(outputType);
			return await UpdateSpeakersAsync(configurableSpeakers, _product, UpdateType.OnMozartProduct);
		}
		
		public void SendAnalyticsMessage(OutputType outputType)
		{ 
			foreach (var speaker in GetAllConnectedProductsWithValidType(outputType))
			{
				// Each message carries the same overall count of passive plus wireless speakers,
				// and that count is recomputed for every speaker.
				_messenger.Publish(ExternalSpeakersAnalyticsMessage.AddSpeakers(TotalNumberOfExternalSpeakers(), speaker.Output.ToString(), speaker.ProductType));
			}
		}

		private int TotalNumberOfExternalSpeakers()
		{
			var passive = GetAllConnectedProductsWithValidType(OutputType.Passive);
			var wireless = GetAllConnectedProductsWithValidType(OutputType.Wireless);
	
			return passive.Count() + wireless.Count();
		}
		
		
		/// <summary>
		/// Returns an empty list when the parameters or their result are null, so callers always
		/// iterate a list and never null.
		/// </summary>
		private List<ConnectedSpeaker> GetAllConnectedProductsWithValidType(OutputType outputType) => _parameters?.GetAllConnectedProductsWithValidType()?.Where(x => x.Output == outputType)?.ToList() ?? new List<ConnectedSpeaker>();
		
		private async Task<bool> UpdateSpeakersAsync(List<ConnectedSpeaker> configurableSpeakers, IProduct product, UpdateType type)
		{
			// A null product reports failure before any speaker is touched.
			if (configurableSpeakers is null || product is null)
				return false;
			
			var initialPowerLinkSetupMap = _parameters?.InitialPowerLinkSetupMap;
			var results = new List<bool>();
			
			foreach (var speaker in configurableSpeakers)
			{
				var result = false;
				if (type is UpdateType.OnMozartProduct)
				{
					var id = speaker.Id;
					var productType = speaker.ProductType;
					
					// A speaker whose ID already maps to the same product type in the initial map
					// is skipped and adds no result. If every speaker is skipped, the results list
					// stays empty and the method returns true.
					var isSameProductAsBefore = (initialPowerLinkSetupMap?.ContainsKey(id) ?? false) && initialPowerLinkSetupMap[id] == speaker.ProductType;
					
					if (isSameProductAsBefore)
						continue;
							
					result = await UpdateMozartProductAsync(product, id, productType);
				}
				else if (type is UpdateType.OnCloud)
				{
					result = await UpdateCloudAsync(product, speaker);
				}
				results.Add(result);
			}

			// True unless at least one attempted update returned false, so an empty result list
			// counts as success.
			return results.Contains(false) is false;
		}
		
		private async Task<bool> UpdateCloudAsync(IProduct product, ConnectedSpeaker speaker)
		{
			// Picks the first factory entry whose Name equals the speaker's product type. If
			// nothing matches, or the matched CloudId is empty, the method returns false without
			// calling the repository.
			var speakerType = PowerLinkSpeakerTypeFactory
				.AllPowerLinkSpeakers?
				.ToList()
				.FirstOrDefault(x => x.Name?.Equals(speaker.ProductType) ?? false);
					
			var typeId = speakerType?.CloudId;

			if (typeId is null || typeId == System.Guid.Empty)
				return false;

			var linkedProduct = new LinkedProductInfo
			{
				TypeName = speaker.ProductType,
				TypeId = typeId,
				ConnectionType = $"{speaker.Output}"
			};

			// Success means only that the repository returned a non-null response.
			return await _repository.AddLinkedProductAsync(product.ProductInfo?.Serial, linkedProduct) is not null;
		}
		
		private async Task<bool> UpdateMozartProductAsync(IProduct product, string id, string productType = null)
		{
			// A null product type removes the connection instead of changing the speaker type.
			if (productType is null)
				return await product.Output.RemoveConnectionAsync(id);
					
			return await product.Output.ModifySpeakerTypeAsync(id, productType);
		}
	}
}
