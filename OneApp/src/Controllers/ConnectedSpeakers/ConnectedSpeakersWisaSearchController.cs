/*
 * Builds and maintains one shared, observable list of WiSA speaker view models for a speaker-setup
 * step, and turns the user's checkbox choices into work for the setup parameters.
 * GetInitialWisaList fills the list from two sources: account products that can be discovered on
 * WiSA, then WiSA channels whose serial is not on the account. GetUpdatedWisaListAsync then
 * appends WiSA output speakers whose channel id is not yet listed. Receiver entries get a command
 * that opens a sheet for picking a speaker type and sends the choice to the product.
 * PrepareWisaSpeakers must run last, because it reads the final checkbox states to queue products
 * to remove, connect or add.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.SetupParameters;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Strings.Constants;
using OneApp.ViewModels.ConnectedSpeakers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.ConnectedSpeakers;

#nullable enable
namespace OneApp.Controllers.ConnectedSpeakers
{
  public class ConnectedSpeakersWisaSearchController
  {
    private readonly IProductSetupConductor _setupConductor;
    private readonly IProduct _product;
    private readonly IAppManagers _appManagers;
    private readonly ISheetManager _sheetManager;
    /// <summary>
    /// Every list method appends to and returns this same instance, so a view bound to it sees each
    /// addition. Nothing in this class clears it.
    /// </summary>
    private readonly 
    #nullable disable
    DispatchedObservableCollection<ConnectedSpeakerViewModel> _wisaSpeakers = new DispatchedObservableCollection<ConnectedSpeakerViewModel>();
    /// <summary>
    /// Static, so every instance of the controller logs through the same logger.
    /// </summary>
    private static ILogger _logger = LoggerFactory.CreateLogger(nameof (ConnectedSpeakersWisaSearchController));

    public ConnectedSpeakersWisaSearchController(
      IProductSetupConductor setupConductor,
      IProduct product,
      IAppManagers appManagers,
      ISheetManager sheetManager)
    {
      this._setupConductor = setupConductor;
      this._product = product;
      this._appManagers = appManagers;
      this._sheetManager = sheetManager;
    }

    /// <summary>
    /// Returns the shared collection after appending entries. onlyConnected keeps only account
    /// products already on WiSA. The two include flags drop WiSA-connected account products or
    /// channel-only products.
    /// </summary>
    public DispatchedObservableCollection<ConnectedSpeakerViewModel> GetInitialWisaList(
      bool onlyConnected,
      bool includeConnectedMozart = true,
      bool includeConnectedOlderProducts = true)
    {
      // With no setup parameters or no connected-speaker parameters, the list is returned exactly
      // as it was and nothing is appended.
      ConnectedSpeakersParameters connectedSpeakersParameters = this._setupConductor.Parameters?.ConnectedSpeakersParameters;
      if (connectedSpeakersParameters == null)
        return this._wisaSpeakers;
      List<ConnectedSpeaker> connectedWisaChannels = connectedSpeakersParameters.GetConnectedWisaChannels();
      List<ConnectedSpeaker> powerLinkChannels = connectedSpeakersParameters.GetDigitalPowerLinkChannels();
      ConnectedSpeakersWisaSearchController._logger.Info("GetInitialSpeakerList - Seeing these Wisa speakers: " + string.Join(", ", connectedWisaChannels.Select<ConnectedSpeaker, string>(x => x.SerialNumber).ToList<string>()));
      // Only an explicit true passes this filter. A product with no ProductType gives null, and
      // null is excluded just like false.
      List<IProduct> wisaSupportedProducts = this._appManagers.ProductList.Products.Where<IProduct>(x =>
      {
        bool? discoverableOnWisa = x.ProductType?.Capabilities.SetupCapabilities.DiscoverableOnWisa;
        bool flag = true;
        return discoverableOnWisa.GetValueOrDefault() == flag & discoverableOnWisa.HasValue;
      }).ToList<IProduct>();
      List<string> connectedWisaSerials = connectedWisaChannels.Select<ConnectedSpeaker, string>(x => x.SerialNumber).ToList<string>();
      // A product without ProductInfo contributes a null serial here, which cannot match a WiSA
      // serial in the intersection below.
      List<string> wisaOnAccountSerials = wisaSupportedProducts.Select<IProduct, string>(x => x?.ProductInfo?.Serial).ToList<string>();
      ConnectedSpeakersWisaSearchController._logger.Debug(() => "wisaOnAccountSerials " + string.Join(", ", wisaOnAccountSerials));
      // Holds the distinct serials seen both on WiSA and on the account. For example, WiSA serials
      // [A, B] and account serials [B, C] give [B].
      List<string> connectedSerialsOnAccount = connectedWisaSerials.Intersect<string>(wisaOnAccountSerials).ToList<string>();
      foreach (IProduct wisaSpeaker in wisaSupportedProducts)
      {
        // When onlyConnected is false, an account product is left out if any digital power link
        // channel id ends with its serial. For example, channel id "X-123" removes serial "123".
        // When onlyConnected is true, this power-link check is skipped.
        if (wisaSpeaker != null && (onlyConnected || !powerLinkChannels.Exists(x => x.Id.EndsWith(wisaSpeaker.ProductInfo.Serial))))
        {
          // Value and IsMozartProductWisaConnected both start true only when the serial is in the
          // intersection. The checkbox is shown and enabled only while the product is online.
          ConnectedSpeakerViewModel connectedSpeakerViewModel = new ConnectedSpeakerViewModel(wisaSpeaker, null, false, false)
          {
            ProductInfo = wisaSpeaker.ProductInfo,
            SubTitle = wisaSpeaker.IsConnected ? wisaSpeaker.ProductType.FamilyName : FeatureResources.GeneralOffline,
            Value = connectedSerialsOnAccount.Contains(wisaSpeaker.ProductInfo.Serial),
            IsMozartProductWisaConnected = connectedSerialsOnAccount.Contains(wisaSpeaker.ProductInfo.Serial),
            ProductImageType = new ProductImageType?(ProductImageType.Default),
            IsEnabled = wisaSpeaker.IsConnected,
            IsCheckboxVisible = wisaSpeaker.IsConnected
          };
          // Attaches the WiSA channel id found by serial. An account product not seen on WiSA gets
          // an empty id.
          if (connectedSpeakerViewModel.ConnectedSpeaker != null)
          {
            string channelId = connectedWisaChannels.FirstOrDefault<ConnectedSpeaker>(x => x.SerialNumber == wisaSpeaker.ProductInfo.Serial)?.Id;
            connectedSpeakerViewModel.ConnectedSpeaker.Id = channelId ?? string.Empty;
          }
          // includeConnectedMozart is checked first, so an entry it drops is never tested against
          // onlyConnected.
          if (!includeConnectedMozart && connectedSpeakerViewModel.IsMozartProductWisaConnected)
            ConnectedSpeakersWisaSearchController._logger.Info("Skipping " + connectedSpeakerViewModel.Product?.ProductInfo?.Serial + ". It wil not be added to the visual list because 'includeConnectedMozart' is false");
          else if (onlyConnected && !connectedSpeakerViewModel.Value)
            ConnectedSpeakersWisaSearchController._logger.Info("Skipping " + connectedSpeakerViewModel.Product?.ProductInfo?.Serial + ". It wil not be added to the visual list because 'onlyConnected' is true and this product is not connected");
          else
          {
            ConnectedSpeakersWisaSearchController._logger.Info($"GetInitialSpeakerList - Add speaker from account {connectedSpeakerViewModel.ProductInfo} - {connectedSpeakerViewModel.SubTitle}");
            this._wisaSpeakers.Add(connectedSpeakerViewModel);
          }
        }
      }
      // Second pass over WiSA channels. Channels with a null ProductType are never listed.
      foreach (ConnectedSpeaker connectedSpeaker in connectedWisaChannels.Where<ConnectedSpeaker>(x => x.ProductType != null).ToList<ConnectedSpeaker>())
      {
        // A serial in the intersection is not re-added here, even if the first pass skipped it
        // because of a filter flag.
        if (connectedSerialsOnAccount.Contains(connectedSpeaker.SerialNumber))
        {
          ConnectedSpeakersWisaSearchController._logger.Info("Product with serial number " + connectedSpeaker.SerialNumber + " is already added");
        }
        else
        {
          ConnectedSpeakerViewModel connectedSpeakerViewModel;
          // A serial of "0" skips the removal check, so such a channel is always listed as an
          // older product, even a Zaldelio 28 or Zaldelio 8.
          if (connectedSpeaker.SerialNumber != "0")
          {
            // Zaldelio 28 and Zaldelio 8 seen on WiSA but missing from the account are queued for
            // removal and never shown.
            if (connectedSpeaker.ProductType.Equals("Zaldelio 28") || connectedSpeaker.ProductType.Equals("Zaldelio 8"))
            {
              // The channel is passed to IdentifyWisaProductsToRemove as a (channel id, product)
              // pair, and continue keeps it out of the list.
              ConnectedSpeakersWisaSearchController._logger.Info("GetInitialSpeakerList - Found " + connectedSpeaker.ProductType + " that is not on the account. Product will be removed later in the flow. SN=" + connectedSpeaker.SerialNumber);
              ConnectedSpeakerViewModel speakerViewModel = new ConnectedSpeakerViewModel(connectedSpeaker, false);
              List<ConnectedSpeakerViewModel> speakersToRemove = new List<ConnectedSpeakerViewModel>()
              {
                speakerViewModel
              };
              this._setupConductor.Parameters.ConnectedSpeakersParameters.IdentifyWisaProductsToRemove(speakersToRemove.Select<ConnectedSpeakerViewModel, (string, IProduct)>(x => (x.ConnectedSpeaker.Id, x.Product)).ToList<(string, IProduct)>());
              continue;
            }
          }
          // Channels that reach this point are shown as not-on-account entries unless
          // includeConnectedOlderProducts is false.
          connectedSpeakerViewModel = new ConnectedSpeakerViewModel(connectedSpeaker, true);
          if (!includeConnectedOlderProducts)
          {
            ConnectedSpeakersWisaSearchController._logger.Info("Skipping " + connectedSpeakerViewModel.ConnectedSpeaker?.ProductType + " from visual list, because 'includeConnectedOlderProducts' is false");
          }
          else
          {
            ConnectedSpeakersWisaSearchController._logger.Info("GetInitialSpeakerList - Add speaker, that is not on the account " + connectedSpeakerViewModel.Title + ", SN=" + connectedSpeakerViewModel.ConnectedSpeaker?.SerialNumber);
            this._wisaSpeakers.Add(connectedSpeakerViewModel);
          }
        }
      }
      return this._wisaSpeakers;
    }

    /// <summary>
    /// When no speakers are passed in, they are fetched from the product's output. Only WiSA
    /// outputs are considered, and a speaker whose channel id is already listed is just logged as
    /// not added.
    /// </summary>
    public async Task<DispatchedObservableCollection<ConnectedSpeakerViewModel>> GetUpdatedWisaListAsync(
      List<OutputSpeaker> connectedSpeakers = null)
    {
      if (connectedSpeakers == null)
        connectedSpeakers = await this._product.Output.GetConnectedSpeakersAsync();
      // The ids are read once, before the loop, so entries appended during this call are not in
      // the list. An entry without a ConnectedSpeaker contributes a null id.
      List<string> enabledChannelIds = this._wisaSpeakers.Select<ConnectedSpeakerViewModel, string>(x => x.ConnectedSpeaker?.Id).ToList<string>();
      // As in GetInitialWisaList, an account product with no ProductType counts as not
      // discoverable on WiSA.
      List<IProduct> wisaSupportedProducts = this._appManagers.ProductList.Products.Where<IProduct>(x => x.ProductType?.Capabilities.SetupCapabilities.DiscoverableOnWisa == true).ToList<IProduct>();
      List<string> wisaOnAccountSerials = wisaSupportedProducts != null ? wisaSupportedProducts.Select<IProduct, string>(x => x.ProductInfo.Serial).ToList<string>() : null;
      foreach (OutputSpeaker connectedSpeaker in connectedSpeakers.Where<OutputSpeaker>(x => x.OutputType == OutputType.Wisa).ToList<OutputSpeaker>())
      {
        if (connectedSpeaker != null && enabledChannelIds != null && !enabledChannelIds.Contains(connectedSpeaker?.Id))
        {
          // Same removal rule as in GetInitialWisaList: Zaldelio 28 or Zaldelio 8 with a serial other
          // than "0".
          bool isRemovableWisaProduct = connectedSpeaker?.SerialNumber != "0"
            && (connectedSpeaker?.Type?.Equals("Zaldelio 28") == true || connectedSpeaker?.Type?.Equals("Zaldelio 8") == true);
          if (isRemovableWisaProduct)
          {
            // Removal is queued only when the account serial list exists and lacks this serial. A
            // removable type that is on the account is neither added nor logged.
            if (wisaOnAccountSerials?.Contains(connectedSpeaker.SerialNumber) == false)
            {
              ConnectedSpeaker speaker = new ConnectedSpeaker(connectedSpeaker);
              ConnectedSpeakerViewModel viewModel = new ConnectedSpeakerViewModel(speaker, false);
              List<ConnectedSpeakerViewModel> speakerViewModels = new List<ConnectedSpeakerViewModel>()
              {
                viewModel
              };
              this._setupConductor.Parameters.ConnectedSpeakersParameters.IdentifyWisaProductsToRemove(speakerViewModels.Select<ConnectedSpeakerViewModel, (string, IProduct)>(x => (x.ConnectedSpeaker.Id, x.Product)).ToList<(string, IProduct)>());
              ConnectedSpeakersWisaSearchController._logger.Info("Found " + speaker.ProductType + " that is not on the account. Product will be removed later in the flow. SN=" + speaker.SerialNumber);
            }
          }
          else
          {
            ConnectedSpeakerViewModel speakerViewModel = new ConnectedSpeakerViewModel(new ConnectedSpeaker(connectedSpeaker), false);
            // A receiver type id gives an unchecked entry whose checkbox runs
            // SelectReceiverDeviceAsync. continue skips the generic entry and its log line.
            if (((IEnumerable<string>) MozartConstants.ZaldelioReceiverProductTypeIds).Contains<string>(connectedSpeaker.TypeId))
            {
              speakerViewModel.Value = false;
              speakerViewModel.CheckedCommand = new Command<CheckboxActionCellViewModel>(new Action<CheckboxActionCellViewModel>(this.SelectReceiverDeviceAsync));
              this._wisaSpeakers.Add(speakerViewModel);
              continue;
            }
            // Any other new WiSA speaker is appended as a separate entry.
            ConnectedSpeakerViewModel connectedSpeakerViewModel = new ConnectedSpeakerViewModel(new ConnectedSpeaker(connectedSpeaker), true);
            this._wisaSpeakers.Add(connectedSpeakerViewModel);
            ConnectedSpeakersWisaSearchController._logger.Info("GetUpdatedWisaListAsync - connected speaker found : " + connectedSpeaker.SerialNumber);
          }
        }
        else
        {
          ConnectedSpeakersWisaSearchController._logger.Info($"GetUpdatedWisaListAsync - Product not added : {connectedSpeaker?.Type} - {connectedSpeaker?.FriendlyName} - {connectedSpeaker?.Id}");
        }
      }
      return this._wisaSpeakers;
    }

    /// <summary>
    /// Sorts the list into setup actions. Entries with no Product that are unchecked go to removal.
    /// Account entries that are checked go to connect. Account entries that are unchecked but were
    /// WiSA-connected go to removal. Checked entries with no Product are added as passive products.
    /// For example, an unchecked account product that was not WiSA-connected gets no action at all.
    /// </summary>
    public void PrepareWisaSpeakers()
    {
      // Seeds the removal list before the loop, so the loop below only appends account products to
      // it.
      List<ConnectedSpeakerViewModel> removeViewModels = this._wisaSpeakers.Where<ConnectedSpeakerViewModel>(x => !x.Value && x.Product == null).ToList<ConnectedSpeakerViewModel>();
      List<ConnectedSpeakerViewModel> connectViewModels = new List<ConnectedSpeakerViewModel>();
      foreach (ConnectedSpeakerViewModel connectedSpeakerViewModel in this._wisaSpeakers)
      {
        if (connectedSpeakerViewModel.Product != null)
        {
          if (connectedSpeakerViewModel.Value)
          {
            connectViewModels.Add(connectedSpeakerViewModel);
            continue;
          }
          if (connectedSpeakerViewModel.IsMozartProductWisaConnected)
          {
            removeViewModels.Add(connectedSpeakerViewModel);
            continue;
          }
        }
        // Checked account products never reach this point because of the continue above, so
        // AddProduct only sees channel-only entries.
        if (connectedSpeakerViewModel.Value)
        {
          ConnectedSpeaker connectedSpeaker = connectedSpeakerViewModel.ConnectedSpeaker;
          if (connectedSpeaker != null)
          {
            ConnectedSpeakersWisaSearchController._logger.Info("Passive product has been added to the list of already connected speakers. Product: " + connectedSpeaker.FriendlyName + ", Id: " + connectedSpeaker.Id);
            this._setupConductor.Parameters.ConnectedSpeakersParameters.AddProduct(connectedSpeaker);
          }
        }
      }
      // Entries without a Product log as empty names, because the selector returns null for them.
      ConnectedSpeakersWisaSearchController._logger.Info("Will remove " + string.Join(", ", removeViewModels.Select<ConnectedSpeakerViewModel, string>(s =>
      {
        IProduct product = s.Product;
        return product == null ? null : product.ProductInfo.FriendlyName;
      }).ToList<string>()));
      ConnectedSpeakersWisaSearchController._logger.Info("Will connect " + string.Join(", ", connectViewModels.Select<ConnectedSpeakerViewModel, string>(s =>
      {
        IProduct product = s.Product;
        return product == null ? null : product.ProductInfo.FriendlyName;
      }).ToList<string>()));
      // Both lists are handed over as (channel id, product) pairs. Removal pairs from channel-only
      // entries carry a null product.
      this._setupConductor.Parameters.ConnectedSpeakersParameters.IdentifyWisaProductsToRemove(removeViewModels != null ? removeViewModels.Select<ConnectedSpeakerViewModel, (string, IProduct)>(x => (x.ConnectedSpeaker.Id, x.Product)).ToList<(string, IProduct)>() : null);
      this._setupConductor.Parameters.ConnectedSpeakersParameters.IdentifyMozartSpeakersToWisaConnect(connectViewModels != null ? connectViewModels.Select<ConnectedSpeakerViewModel, (string, IProduct)>(x => (x.ConnectedSpeaker.Id, x.Product)).ToList<(string, IProduct)>() : null);
    }

    /// <summary>
    /// Used after a speaker type change succeeds: the cell shows the chosen type as its title,
    /// shows the fixed receiver label below it, and is checked.
    /// </summary>
    private static void SetConnectedReceiverCellItemState(
      ConnectedSpeakerViewModel receiver,
      string speaker)
    {
      receiver.Title = speaker;
      receiver.ExternalSpeakerAsString = speaker;
      receiver.SubTitle = "Zaldelio R1";
      receiver.Value = true;
    }

    /// <summary>
    /// Puts the cell back to the plain receiver label with no subtitle. Value is left as it is.
    /// </summary>
    private static void SetNotConnectedReceiverCellItemState(
      ConnectedSpeakerViewModel receiver)
    {
      receiver.Title = "Zaldelio R1";
      receiver.ExternalSpeakerAsString = "Zaldelio R1";
      receiver.SubTitle = null;
    }

    /// <summary>
    /// Checkbox handler for receiver cells. It ignores other cell types and receivers with an empty
    /// channel id. Unchecking only resets the cell. Checking first clears the box, then offers
    /// every supported product string in a sheet. A cancelled or blank choice leaves the box
    /// unchecked, and a failed ModifySpeakerTypeAsync only logs an error. Only a successful change
    /// checks the cell again, through SetConnectedReceiverCellItemState.
    /// </summary>
    private async void SelectReceiverDeviceAsync(CheckboxActionCellViewModel vm)
    {
      if (!(vm is ConnectedSpeakerViewModel receiver))
        return;
      string channelId = receiver.ConnectedSpeaker?.Id ?? string.Empty;
      if (string.IsNullOrWhiteSpace(channelId))
        return;
      if (!receiver.Value)
      {
        ConnectedSpeakersWisaSearchController.SetNotConnectedReceiverCellItemState(receiver);
      }
      else
      {
        if (receiver.Value)
          receiver.Value = false;
        List<CommandActionCellViewModel> speakerList = new List<CommandActionCellViewModel>();
        this._setupConductor.Parameters.ConnectedSpeakersParameters.AllSupportedProducts.ForEach(productString =>
        {
          // Each supported product string becomes both the title and the ExternalSpeakerAsString
          // of its sheet row. The chosen row's Title is what gets sent to the product.
          CommandActionCellViewModel actionCellViewModel = new CommandActionCellViewModel(productString)
          {
            ExternalSpeakerAsString = productString
          };
          speakerList.Add(actionCellViewModel);
        });
        CommandActionCellViewModel speaker = await this._sheetManager.DisplaySelectListAsync(FeatureResources.GeneralSupportedSpeakers, speakerList);
        if (speaker == null || string.IsNullOrWhiteSpace(speaker.Title))
          return;
        ConnectedSpeakersWisaSearchController._logger.Info($"Updating Receiver speaker type for wisaChannelId: {channelId} with {speaker}");
        if (!await this._product.Output.ModifySpeakerTypeAsync(channelId, speaker?.Title ?? string.Empty))
        {
          ConnectedSpeakersWisaSearchController._logger.Error("Failed updating Receiver speaker type");
        }
        else
        {
          ConnectedSpeakersWisaSearchController.SetConnectedReceiverCellItemState(receiver, speaker?.Title ?? string.Empty);
        }
      }
    }
  }
}
