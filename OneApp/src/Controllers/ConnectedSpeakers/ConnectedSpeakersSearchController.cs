/*
 * Builds and refreshes the grouped speaker lists held in externalSpeakerItems (WiSA, Power Link,
 * Digital Power Link and third party) from the channel data in connectedSpeakersParms.
 * GetInitialSpeakerList fills the groups from the data already present. UpdateSpeakersListAsync
 * first reads fresh output from the product, passes it to CreateInitialListOfOutputs and then
 * rebuilds the three channel groups. Each group update clears its group on the UI, adds one cell
 * per channel and ends with a trailing button or info cell. Every cell wraps a
 * ConnectedSpeakerViewModel and is bound to OnItemSelectedCommand, while WiSA receiver rows also
 * get a checkbox handler that lets the user pick and send a speaker type.
 */
using System.Windows.Input;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.ConnectedSpeakers;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.SetupParameters;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Strings.Constants;
using OneApp.ViewModels.ConnectedSpeakers;

namespace OneApp.Controllers.ConnectedSpeakers;

/// <summary>
/// Every dependency is nullable. Most methods simply return when connectedSpeakersParms or the
/// matching group is absent.
/// </summary>
public class ConnectedSpeakersSearchController(ConnectedSpeakersParameters? connectedSpeakersParms,
                                               IProduct? product,
                                               IAppManagers? appManagers,
                                               ISheetManager? sheetManager,
                                               GroupListObservableCollection<CommandActionCellViewModel>? externalSpeakerItems)
{
  #region Public props
  /// <summary>
  /// Passed into each cell when CreateCommandViewModel builds it, so it must be assigned before the
  /// lists are built. Cells that already exist keep the command they were created with.
  /// </summary>
  public ICommand? OnItemSelectedCommand { get; set; }

  /// <summary>
  /// Becomes true once UpdatedWisaListAsync adds a non-receiver WiSA channel, and nothing in this
  /// class sets it back to false.
  /// </summary>
  public bool HasChangedWisaSet
  {
    get => _hasChangedWisaSet;
    private set => _hasChangedWisaSet = value;
  }
  #endregion

  #region Private methods

  /// <summary>
  /// Applied after a receiver's speaker type has been changed: the title shows the chosen speaker,
  /// the subtitle shows the fixed receiver name, and Value = true shows the row as checked.
  /// </summary>
  private static void SetConnectedReceiverCellItemState(ConnectedSpeakerViewModel receiver, string speaker)
  {
    receiver.Title = speaker;
    receiver.ExternalSpeakerAsString = speaker;
    receiver.SubTitle = "Zaldelio R1";
    receiver.Value = true;
  }

  /// <summary>
  /// Restores the fixed receiver name and clears the subtitle. Value is left as it is because this
  /// is only reached when it is already false.
  /// </summary>
  private static void SetNotConnectedReceiverCellItemState(ConnectedSpeakerViewModel receiver)
  {
    receiver.Title = "Zaldelio R1";
    receiver.ExternalSpeakerAsString = "Zaldelio R1";
    receiver.SubTitle = null;
  }

  /// <summary>
  /// Builds the groups synchronously in the order WiSA, Power Link, Digital Power Link, then the
  /// third-party button. The third-party button is added only here and not by UpdateLists.
  /// </summary>
  public void GetInitialSpeakerList()
  {
    if (connectedSpeakersParms is null)
    {
      return;
    }

    var connectedWisaChannels = connectedSpeakersParms.GetConnectedWisaChannels();
    var connectedPowerLink = connectedSpeakersParms.GetConnectedPowerLinkChannels();
    var connectedDigitalPowerLink = connectedSpeakersParms.GetDigitalPowerLinkChannels();

    _logger.Info("GetInitialSpeakerList - Seeing these Wisa speakers: " + string.Join(", ", connectedWisaChannels.Select(x => x.SerialNumber).ToList()));
    // Only Power Link channels that have a ProductType are logged, which matches the filter
    // UpdatePowerLinkList applies.
    _logger.Info("GetInitialSpeakerList - Seeing these Power Link speakers: " + string.Join(", ", connectedPowerLink.Where(x => x.ProductType != null).Select(x => x.Id).ToList()));

    UpdatedWisaListAsync(connectedWisaChannels);
    // The physical cable count, not the number of listed speakers, drives the text of the Power
    // Link info cell.
    UpdatePowerLinkList(connectedPowerLink, connectedSpeakersParms.GetPhysicalConnectedPowerLinkCables().Count);
    UpdateDigitalPowerLinkList(connectedDigitalPowerLink);
    AddButtonForThirdPartySpeakers();
  }

  /// <summary>
  /// Does nothing unless both connectedSpeakersParms and product exist. Channel data is refreshed
  /// through CreateInitialListOfOutputs before UpdateLists reads it, so the lists never show output
  /// from the previous read.
  /// </summary>
  public async Task UpdateSpeakersListAsync()
  {
    if (connectedSpeakersParms is not null && product is not null)
    {
      var speakersOutput = await product.Output!.GetConnectedSpeakersAsync(false);
      connectedSpeakersParms.CreateInitialListOfOutputs(speakersOutput);
      UpdateLists();
    }
  }

  /// <summary>
  /// Rebuilds the groups in the order WiSA, Digital Power Link, Power Link. The third-party group
  /// is left untouched.
  /// </summary>
  private void UpdateLists()
  {
    if (connectedSpeakersParms is not null)
    {
      if (WisaSpeakers() is not null)
      {
        UpdatedWisaListAsync(connectedSpeakersParms.GetConnectedWisaChannels());
      }

      if (DigitalPowerlinkSpeakers() is not null)
      {
        UpdateDigitalPowerLinkList(connectedSpeakersParms.GetDigitalPowerLinkChannels());
      }

      if (PowerLinkSpeakers() is not null)
      {
        UpdatePowerLinkList(connectedSpeakersParms.GetConnectedPowerLinkChannels(), connectedSpeakersParms.GetPhysicalConnectedPowerLinkCables().Count());
      }
    }
  }

  /// <summary>
  /// Each channel is resolved by serial number against the known products, and channels whose
  /// serial does not resolve are skipped. The rows are info rows with the checkbox hidden, and an
  /// add-speaker button is always appended last.
  /// </summary>
  private void UpdateDigitalPowerLinkList(List<ConnectedSpeaker>? connectedSpeakers)
  {
    var dataCollection = DigitalPowerlinkSpeakers();

    if (dataCollection is null)
    {
      return;
    }

    // Clearing first keeps rows from an earlier build from piling up.
    dataCollection.ClearOnUI();

    foreach (var channel in connectedSpeakers!)
    {
      var product = appManagers!.ProductList.ResolveBySerialNumber(channel.SerialNumber);

      if (product is not null)
      {
        var infoViewModel = new ConnectedSpeakerViewModel(product, channel, false, true)
        {
          IsCheckboxVisible = false,
          ProductInfo = product?.ProductInfo,
          Type = ConnectedSpeakerCellType.DigitalPowerlink
        };

        AddDPLSpeakerToList(infoViewModel);
      }
    }

    AddSpeakerLinkButton();
  }

  private void UpdatePowerLinkList(List<ConnectedSpeaker>? connectedSpeakers, int physicalCableConnections)
  {
    var dataCollection = PowerLinkSpeakers();

    if (dataCollection is null)
    {
      return;
    }

    dataCollection.ClearOnUI();

    if (connectedSpeakers != null)
    {
      // Channels whose ProductType is null or "Other" are left out. For example, channels typed
      // "A", null and "Other" produce a single row for "A".
      foreach (var channel in connectedSpeakers.Where(x => x.ProductType is not null and not "Other").ToList())
      {
        var infoViewModel = new ConnectedSpeakerViewModel(channel, false)
        {
          Type = ConnectedSpeakerCellType.Powerlink,
        };

        AddPowerLinkSpeakerToList(infoViewModel);
      }
    }

    // The info cell is appended even when no speaker row was added.
    AddButtonForPowerLinkSpeakers(physicalCableConnections);
  }

  /// <summary>
  /// Receiver channels, identified by ProductTypeId, get an unchecked checkbox row wired to
  /// SelectReceiverDeviceAsync. Other channels use the stored product when the serial resolves and
  /// the channel data alone otherwise. The trailing button is added only when connectedSpeakers is
  /// non-null, so a null list leaves the group cleared and empty.
  /// </summary>
  private void UpdatedWisaListAsync(List<ConnectedSpeaker>? connectedSpeakers)
  {
    var dataCollection = WisaSpeakers();

    if (dataCollection is null)
    {
      return;
    }

    dataCollection.ClearOnUI();

    if (connectedSpeakers != null)
    {
      foreach (var channel in connectedSpeakers)
      {
        if (MozartConstants.ZaldelioReceiverProductTypeIds.Contains(channel.ProductTypeId))
        {
          // This case is for connected Receiver speakers.
          var infoViewModel = new ConnectedSpeakerViewModel(channel, false)
          {
            Type = ConnectedSpeakerCellType.Wisa,
            // This Value represents if the item should be marked as active/checked.
            Value = false,
            CheckedCommand = new Command<CheckboxActionCellViewModel>(SelectReceiverDeviceAsync)
          };

          AddWisaSpeakerToList(infoViewModel);
        }
        else
        {

          // If this connected speaker is one that we have previously connected and know of,
          // we populate the details from the previously stored product...
          IProduct? product = null;
          // An empty serial skips the lookup, and the row is then built from the channel alone.
          if (!string.IsNullOrEmpty(channel.SerialNumber))
          {
            product = appManagers!.ProductList.ResolveBySerialNumber(channel.SerialNumber);
          }
          if (product is not null)
          {
            AddWisaSpeakerToList(new(product, channel, true, false) { Type = ConnectedSpeakerCellType.Wisa });
          }
          else
          { // ..otherwise we populate the details from the data we can infer out of the mozart system
            // either from hardcoded values or from the initial informationm we have about the speaker
            AddWisaSpeakerToList(new(channel, true) { Type = ConnectedSpeakerCellType.Wisa });
          }

          _logger.Info("GetUpdatedWisaListAsync - connected speaker found : " + channel.SerialNumber);
          HasChangedWisaSet = true;
        }
      }
      AddButtonForWisaSpeakers();
    }
  }

  /// <summary>
  /// A group is matched by TypeName equal to the enum member's name, and the first match is used.
  /// The method returns null when no group has that name.
  /// </summary>
  private GroupObservableCollection<CommandActionCellViewModel?>? WisaSpeakers() => externalSpeakerItems.FirstOrDefault(x => x.TypeName == ConnectedSpeakerCellType.Wisa.ToString());
  private GroupObservableCollection<CommandActionCellViewModel?>? PowerLinkSpeakers() => externalSpeakerItems.FirstOrDefault(x => x.TypeName == ConnectedSpeakerCellType.Powerlink.ToString());
  private GroupObservableCollection<CommandActionCellViewModel?>? DigitalPowerlinkSpeakers() => externalSpeakerItems.FirstOrDefault(x => x.TypeName == ConnectedSpeakerCellType.DigitalPowerlink.ToString());

  private void AddWisaSpeakerToList(ConnectedSpeakerViewModel vm)
  {
    var dataCollection = WisaSpeakers();

    if (dataCollection is not null)
    {
      // The duplicate test compares the wrapped view model by reference. Callers create a new view
      // model each time, so only the very same instance is rejected.
      if (dataCollection.Any(x => ReferenceEquals(x?.CommandParameter as ConnectedSpeakerViewModel, vm)))
      {
        _logger.Debug(() => $"external speakers already contains {vm}");
        return;
      }

      var data = CreateCommandViewModel(vm);
      dataCollection.Add(data);
    }
  }

  private void AddPowerLinkSpeakerToList(ConnectedSpeakerViewModel vm)
  {
    // Info views are added without being logged.
    if (!vm.IsInfoView)
    {
      _logger.Info("Adding Power Link product of type " + vm.ConnectedSpeaker?.ProductType + " and ID: " + vm.ConnectedSpeaker?.Id);
    }

    var dataCollection = PowerLinkSpeakers();

    if (dataCollection is not null)
    {
      var data = CreateCommandViewModel(vm);
      dataCollection.AddOnUI(data);
    }
  }

  private void AddDPLSpeakerToList(ConnectedSpeakerViewModel vm)
  {
    if (!vm.IsInfoView)
    {
      _logger.Info("Adding DPL product of type " + vm.ConnectedSpeaker?.ProductType + " and ID: " + vm.ConnectedSpeaker?.Id);
    }

    var dataCollection = DigitalPowerlinkSpeakers();

    if (dataCollection is not null)
    {
      var data = CreateCommandViewModel(vm);
      dataCollection.AddOnUI(data);
    }
  }

  private void AddButtonForPowerLinkSpeakers(int count)
  {
    var dataCollection = PowerLinkSpeakers();

    if (dataCollection is not null)
    {
      // A count of 0 shows the no-connections text, a count greater than 1 uses the multiple
      // format, and any other count uses the single format. For example, 3 gives the multiple text
      // formatted with 3, and 1 gives the single text.
      var viewModel = new ConnectedSpeakerViewModel(FeatureResources.WisaPowerLinkSearchViewPowerLinkInfoViewHeader, false)
      {
        Type = ConnectedSpeakerCellType.Powerlink,
        InfoValue = count == 0 ? FeatureResources.GeneralNoConnections : count > 1 ? FeatureResources.WisaPowerLinkSearchViewPowerLinkInfoViewValueMultiple.SafeFormat(count) : FeatureResources.WisaPowerLinkSearchViewPowerLinkInfoViewValueSingle.SafeFormat(count),
      };
      var data = CreateCommandViewModel(viewModel);
      dataCollection.AddOnUI(data);
    }
  }

  private void AddButtonForWisaSpeakers()
  {
    var dataCollection = WisaSpeakers();

    if (dataCollection is not null)
    {
      // Reuses the Power Link header resource and sets no InfoValue.
      var viewModel = new ConnectedSpeakerViewModel(FeatureResources.WisaPowerLinkSearchViewPowerLinkInfoViewHeader, false)
      {
        Type = ConnectedSpeakerCellType.Wisa
      };
      var data = CreateCommandViewModel(viewModel);
      dataCollection.AddOnUI(data);
    }
  }

  private void AddButtonForThirdPartySpeakers()
  {
    // Without a third-party group, nothing is added.
    var dataCollection = externalSpeakerItems?.FirstOrDefault(x => x.TypeName == ConnectedSpeakerCellType.ThirdParty.ToString());

    if (dataCollection is null)
    {
      return;
    }

    var viewModel = new ConnectedSpeakerViewModel(FeatureResources.PowerLinkThirdPartyAdd, false)
    {
      Type = ConnectedSpeakerCellType.ThirdParty
    };

    var data = CreateCommandViewModel(viewModel);
    dataCollection.Add(data);
  }

  private void AddSpeakerLinkButton()
  {
    var dataCollection = DigitalPowerlinkSpeakers();

    if (dataCollection is not null)
    {
      var viewModel = new ConnectedSpeakerViewModel(FeatureResources.GeneralAddSpeaker, false)
      {
        Type = ConnectedSpeakerCellType.DigitalPowerlink
      };
      var data = CreateCommandViewModel(viewModel);
      dataCollection.Add(data);
    }
  }

  /// <summary>
  /// Runs when a receiver checkbox changes, as an async void handler. Unchecking restores the
  /// default state. Checking first sets Value back to false, so the row stays unchecked unless the
  /// user picks a speaker and ModifySpeakerTypeAsync returns true. On success,
  /// SetConnectedReceiverCellItemState marks the row checked.
  /// </summary>
  private async void SelectReceiverDeviceAsync(CheckboxActionCellViewModel vm)
  {
    if (vm is not ConnectedSpeakerViewModel receiver)
    {
      return;
    }

    var wisaChannelId = receiver.ConnectedSpeaker?.Id ?? string.Empty;

    if (string.IsNullOrWhiteSpace(wisaChannelId))
    {
      return;
    }

    if (!receiver.Value)
    {
      SetNotConnectedReceiverCellItemState(receiver);
      return;
    }

    if (receiver.Value)
    {
      receiver.Value = false;
    }

    //show external speakers value list
    var speakerList = new List<CommandActionCellViewModel>();

    // When connectedSpeakersParms is null, the list stays empty but the sheet is still shown.
    connectedSpeakersParms?.AllSupportedProducts.ForEach(productString =>
    {
      var cellItem = new CommandActionCellViewModel(productString, null)
      {
        ExternalSpeakerAsString = productString
      };
      speakerList.Add(cellItem);
    });

    //display speaker list page
    CommandActionCellViewModel? speaker = await sheetManager!.DisplaySelectListAsync(FeatureResources.GeneralSupportedSpeakers, speakerList);
    // Cancelling, picking an entry with a blank title, or having no product leaves the row
    // unchecked.
    if (speaker is null || string.IsNullOrWhiteSpace(speaker.Title) || product is null)
    {
      return;
    }

    _logger.Info($"Updating Receiver speaker type for wisaChannelId: {wisaChannelId} with {speaker}");
    if (!await product.Output!.ModifySpeakerTypeAsync(wisaChannelId, speaker?.Title ?? string.Empty))
    {
      _logger.Error("Failed updating Receiver speaker type");
      return;
    }

    SetConnectedReceiverCellItemState(receiver, speaker?.Title ?? string.Empty);
  }


  /// <summary>
  /// Right icon: info views get Sleep, otherwise Forward is shown if ShowMoreIcon is set, otherwise
  /// no icon. CommandParameter keeps the source view model so the selection command and the
  /// duplicate check in AddWisaSpeakerToList can reach it.
  /// </summary>
  private CommandActionCellViewModel CreateCommandViewModel(ConnectedSpeakerViewModel vm)
  {
    FontImageEnum? rightFontImage = vm.IsInfoView ? FontImageEnum.Sleep : vm.ShowMoreIcon ? FontImageEnum.Forward : null;

    return new CommandActionCellViewModel(vm.Title, OnItemSelectedCommand, null, null, null, null, false, rightFontImage)
    {
      SubTitle = vm.SubTitle,
      ExternalSpeakerAsString = vm.ExternalSpeakerAsString,
      ProductInfo = vm.ProductInfo,
      CommandParameter = vm,
    };
  }
  #endregion

  /// <summary>
  /// Static, so one logger is shared by every instance.
  /// </summary>
  private static ILogger _logger = LoggerFactory.CreateLogger(nameof(ConnectedSpeakersSearchController));
  private bool _hasChangedWisaSet;
}
