/*
 * Lets the user choose, for each audio notification event of a product, which indicator method it
 * uses. On load it builds one cell per event, grouped, and uses the play-specific groups when the
 * product supports play prompt configuration. It then reads the current indicators from a portable
 * product and writes their methods into the matching cells. If no indicators come back, it shows
 * an error dialog and navigates back. Tapping a cell opens a sheet of the supported methods, and a
 * changed choice is written to the product. The product is resolved in OnViewInitializedAsync,
 * which must run before the load.
 */
using System.Collections;
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec.Api.VoicePrompt;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.VoicePrompt;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;

namespace OneApp.PageModels.VoiceLanguage;

public class ConfigureVoicePromptPageViewModel : ListArchetypeViewModel
{
  /// <summary>
  /// Navigation parameter whose value is the jabber id that resolves the product; it is read with
  /// the dictionary indexer, so a missing entry throws.
  /// </summary>
  public const string JabberIdParameterKey = nameof(JabberIdParameterKey);

  private readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ConfigureVoicePromptPageViewModel));
  private readonly IAppManagers _appManagers;
  private readonly IAppServices _appServices;
  /// <summary>
  /// Every use checks for null or pattern-matches, so an unresolved product gives the generic
  /// groups and no indicator fetch or write.
  /// </summary>
  private IProduct? _product;
  private ISheetManager _sheetManager;

  public ConfigureVoicePromptPageViewModel(IAppServices appServices, IAppManagers appManagers, ISheetManager sheetManager)
  {
    _appServices = appServices;
    _appManagers = appManagers;
    _sheetManager = sheetManager;

    PageTitle = FeatureResources.GeneralTypesOfNotifications;

    ListArchetypeType = ListArchetypeTypesEnum.ScrollView;
  }

  /// <summary>
  /// Only true when a product is resolved and its type reports play prompt support; it switches
  /// both the group set and the method options.
  /// </summary>
  private bool IsPlayProduct => _product?.ProductType.Capabilities.PortableAudioCapabilities.SupportsPlayPromptsConfiguration ?? false;

  protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
  {
    _product = _appManagers.ProductList.ResolveByJabberId(parameters[JabberIdParameterKey]);
    return base.OnViewInitializedAsync(parameters);
  }

  protected override async Task OnDerivedLoadAsync()
  {
    // The cells must exist before the fetch, because UpdateItemIfAny only fills cells that are
    // already in GroupedList.
    GroupedList = CreateIndicatorList();

    if (_product is not null)
    {
      // Removed again in OnDerivedUnloadAsync, so every load is paired with one unload and the
      // handler is not attached twice.
      _product.IsReachableChanged += OnReachabilityChanged;
    }

    await GetAudioIndicatorsAsync();
  }

  protected override Task OnDerivedUnloadAsync()
  {
    if (_product is not null)
    {
      _product.IsReachableChanged -= OnReachabilityChanged;
    }

    return base.OnDerivedUnloadAsync();
  }

  /// <summary>
  /// Sets IsEnabled on every cell to the product's reachability; a null product also disables all
  /// cells.
  /// </summary>
  private void OnReachabilityChanged(object sender, ProductEventArgs eventArgs)
  {
    if (_product is not null && _product.IsReachable)
    {
      foreach (var group in GroupedList)
      {
        foreach (var item in group)
        {
          item.IsEnabled = true;
        }
      }
    }
    else
    {
      foreach (var group in GroupedList)
      {
        foreach (var item in group)
        {
          item.IsEnabled = false;
        }
      }
    }
  }

  private async Task GetAudioIndicatorsAsync()
  {
    if (_product is IPortableProduct portableProduct)
    {
      // Declared with using var, so the loading scope stays open until the if block ends,
      // including the error dialog.
      using var _ = PageLoader.CreateLoadingScope();
      var indicators = await portableProduct.VoicePrompt.GetAudioIndicatorsAsync();

      // An empty result is treated as a failed read, not as a product with no indicators.
      if (indicators.Any())
      {
        // Indicators whose event has no cell are ignored by UpdateItemIfAny.
        indicators.ForEach(x => UpdateItemIfAny(x));
      }
      else
      {
        _logger.Debug(() => $"Getting audio indicator from product failed");
        await _appServices.Dialog.ShowMessageAsync(FeatureResources.GeneralSomethingWentWrong, null, FeatureResources.GeneralGoBack);

        // Runs only after the dialog is dismissed, because ShowMessageAsync is awaited first.
        _appServices.Navigation.GoBack(1);
      }
    }
  }

  private GroupListObservableCollection CreateIndicatorList()
  {
    var groupedList = new GroupListObservableCollection();
    var groupedEvents = _product is not null && IsPlayProduct
      ? AudioIndicatorHelper.GetPlayAudioIndicatorGroups(_product.ProductInfo)
      : AudioIndicatorHelper.GetAudioIndicatorGroups();

    foreach (var groupedEvent in groupedEvents)
    {
      var itemList = new List<ActionCellBaseViewModel>();

      foreach (var notification in groupedEvent)
      {
        var displayName = AudioIndicatorHelper.GetEventFriendlyName(notification);

        // Each cell starts with method None until the fetch fills it. The command parameter is the
        // same model that UpdateItemIfAny later changes, so a tap compares against the current
        // method.
        var item = new CommandActionCellViewModel<AudioIndicatorModel>(displayName, new RelayCommand<AudioIndicatorModel>(DisplayIndicatorMethods), ImageType.ForwardArrow, commandParameter: new AudioIndicatorModel(notification, AudioIndicatorMethodsEnum.None));
        itemList.Add(item);
      }

      var groupedItems = new GroupedActionCellsViewModel(groupedEvent.GroupName, itemList);
      groupedList.Add(groupedItems);
    }

    return groupedList;
  }

  /// <summary>
  /// Sends a one-item list and shows a failure or success notification. It returns the product's
  /// result, or false without any notification for a non-portable product.
  /// </summary>
  private async Task<bool> UpdateAudioIndicatorsAsync(AudioIndicatorModel indicator)
  {
    if (_product is IPortableProduct portableProduct)
    {
      var toSet = new List<AudioIndicatorModel> { indicator };
      var wasIndicatorUpdated = await portableProduct.VoicePrompt.SetAudioIndicatorsAsync(toSet);

      if (!wasIndicatorUpdated)
      {
        _logger.Debug(() => $"Setting indicator {indicator.IndicatorEvent}-{indicator.Method} failed");
        var notification = new NotificationMessage(FeatureResources.GeneralFailedUpdatingNotification, NotificationType.FailNotification);
        _appServices.Notification.ShowNotification(notification);
      }
      else
      {
        _logger.Debug(() => $"Indicator {indicator.IndicatorEvent}-{indicator.Method} set successfully");
        _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.GeneralSuccess));
      }

      return wasIndicatorUpdated;
    }

    return false;
  }

  /// <summary>
  /// Runs when a cell is tapped; its options follow the same play or generic split as the list.
  /// </summary>
  private async void DisplayIndicatorMethods(AudioIndicatorModel indicator)
  {
    var eventFriendlyName = AudioIndicatorHelper.GetEventFriendlyName(indicator.IndicatorEvent);

    // Fetch supported methods and create a dialog object
    var supportedMethods = IsPlayProduct
      ? AudioIndicatorHelper.GetPlaySupportedAudioIndicatorMethods(indicator.IndicatorEvent)
      : AudioIndicatorHelper.GetSupportedAudioIndicatorMethods(indicator.IndicatorEvent);

    var options = supportedMethods.Select(x =>
    {
      var friendlyName = AudioIndicatorHelper.GetMethodFriendlyName(x);

      return new SheetOption<AudioIndicatorMethodsEnum>(friendlyName, x);
    }).ToList();

    var sheet = new ListOfOptionsSheetModel<AudioIndicatorMethodsEnum>(eventFriendlyName, options);

    // Loads and displays the sheet
    var userResponse = await _sheetManager.DisplayListOfOptionsSheetAsync(sheet);

    // A null response means the sheet closed without a choice, and nothing changes.
    if (userResponse is not null)
    {
      var audioIndicator = userResponse.Data;

      // Picking the method already shown skips the write and the notification.
      if (indicator.Method != audioIndicator)
      {
        var updatedIndicatorModel = new AudioIndicatorModel(indicator.IndicatorEvent, audioIndicator);

        // The cell is changed only after the product accepts the value, so the list does not show
        // a method that failed to save.
        if (await UpdateAudioIndicatorsAsync(updatedIndicatorModel))
        {
          UpdateItemIfAny(updatedIndicatorModel);
        }
      }
    }
  }

  private void UpdateItemIfAny(AudioIndicatorModel model)
  {
    // The first cell whose parameter has the same event wins. For example, an indicator for event
    // E with method M sets that cell's Method to M and its InfoValue to M's friendly name.
    var itemToUpdate = GroupedList.SelectMany(x => x).OfType<CommandActionCellViewModel<AudioIndicatorModel>>().ToList()
                                  .FirstOrDefault(x => x.KnownCommandParameter?.IndicatorEvent == model.IndicatorEvent);

    if (itemToUpdate?.KnownCommandParameter is not null)
    {
      itemToUpdate.KnownCommandParameter.Method = model.Method;
      itemToUpdate.InfoValue = AudioIndicatorHelper.GetMethodFriendlyName(model.Method);
    }
  }
}
