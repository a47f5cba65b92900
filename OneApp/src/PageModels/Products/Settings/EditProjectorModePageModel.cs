/*
 * Edits one product's projector settings: the projector model, connection type, IP address, port
 * and an on/off switch. OnViewInitializedAsync takes the navigation parameters, resolves the
 * product from the JabberIdKey entry, loads the projector models and builds the model and
 * connection-type pickers. OnDerivedLoadAsync reads the product's current settings into the fields
 * and then subscribes to the switch. The footer Save button sends the picked values back through
 * the product, and each flip of the switch is written at once. _product and _projectors are set
 * during initialization and read by load, save and the switch handler.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using System.Linq;

namespace OneApp.PageModels.Products.Settings;

public class EditProjectorModePageModel : ContentArchetypeViewModel
{
  /// <summary>
  /// Required navigation parameter: the dictionary indexer below throws if this key is absent.
  /// </summary>
  public const string JabberIdKey = "JabberIdKey";
  private static readonly ILogger _logger = LoggerFactory.CreateLogger("EditProjectorModePageModel");
  private readonly IAppManagers _appManagers;
  private readonly ISheetManager _sheetManager;
  /// <summary>
  /// The repository is created only on the first read of Repository.
  /// </summary>
  private readonly Lazy<IRepository> _repository;
  private IProduct _product;
  private List<Core.Models.Product.Projector.ProjectorMode> _projectors;
  private SelectInputViewModel _modelSelectionsVm;
  private FormFieldViewModel _modelSelect;
  private FormFieldViewModel _typeSelect;
  private SelectInputViewModel _connectionTypesVm;
  private FormFieldViewModel _ipAddressEntry;
  private FormFieldViewModel _portEntry;

  public EditProjectorModePageModel(IAppManagers appManagers, ISheetManager sheetManager, Lazy<IRepository> repository)
  {
    PageTitle = Unfinished.CA44.Text("Set up projector");
    _appManagers = appManagers;
    _repository = repository;
    _sheetManager = sheetManager;
    ProjectorModeEnabled = new SwitchActionCellViewModel(Unfinished.CA44.Text("Projector mode enabled"), false);
    _ipAddressEntry = new FormFieldViewModel(new EntryInputViewModel() { Placeholder = Unfinished.CA44.Text("IP address") });
    _portEntry = new FormFieldViewModel(new EntryInputViewModel() { Placeholder = Unfinished.CA44.Text("Port") });

    FooterViewModel.IsStatic = true;
    // The footer's single primary button runs SaveSettingsAsync.
    FooterViewModel.UsePrimaryButton(FeatureResources.GeneralSave, new RelayCommand(SaveSettingsAsync));
  }

  public IRepository Repository => _repository.Value;
  public FormFieldViewModel ModelSelect
  {
    get => _modelSelect;
    set => Set(ref _modelSelect, value);
  }
  public FormFieldViewModel TypeSelect
  {
    get => _typeSelect;
    set => Set(ref _typeSelect, value);
  }
  public FormFieldViewModel IpAddressEntry
  {
    get => _ipAddressEntry;
    set => Set(ref _ipAddressEntry, value);
  }

  public FormFieldViewModel PortEntry
  {
    get => _portEntry;
    set => Set(ref _portEntry, value);
  }

  public SwitchActionCellViewModel ProjectorModeEnabled { get; }

  protected override async Task OnDerivedLoadAsync()
  {
    if (_product == null)
    {
      _logger.Warn("Product is null"); return;
    }
    var projectors = await Repository.GetProjectorModelsAsync();
    var enabled = await _product.Projector.GetProjectorModeEnabledAsync();
    // The ValueChanged handler is attached only at the end of this method, so this assignment of
    // the stored state is not passed to the handler or written back.
    ProjectorModeEnabled.Value = enabled;
    var projectorSetup = await _product.Projector.GetProjectorSettingAsync();
    IpAddressEntry.Value = projectorSetup.ServerSetting?.IpAddress ?? string.Empty;
    // If the setting has no server part, both fields become empty.
    PortEntry.Value = projectorSetup.ServerSetting?.Port.ToString() ?? string.Empty;
    // Ids are matched ignoring case. With no match, or with pickers not yet built, both pickers
    // keep their current values.
    var selectedProjector =  projectors.FirstOrDefault(x => x.Id.Equals(projectorSetup.ProjectorId, StringComparison.InvariantCultureIgnoreCase));
    if (selectedProjector != null && ModelSelect != null && TypeSelect != null)
    {
      // Uses the same "Vendor - Model" text as the picker options, so the value equals one of the
      // options.
      ModelSelect.Value = $"{selectedProjector.Vendor} - {selectedProjector.Model}";
      TypeSelect.Value = projectorSetup.ConnectionType?.ToString() ?? string.Empty;
    }
      
    // Removed again in OnDerivedUnloadAsync, so each load and unload pair adds and removes exactly
    // one subscription.
    ProjectorModeEnabled.ValueChanged += ProjectorModeEnabled_ValueChanged;
  }

  protected override Task OnDerivedUnloadAsync()
  {
    ProjectorModeEnabled.ValueChanged -= ProjectorModeEnabled_ValueChanged;

    return base.OnDerivedUnloadAsync();
  }

  protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
  {
    var jabberId = parameters[JabberIdKey];
    _product = _appManagers.ProductList.ResolveByJabberId(jabberId);
    _projectors = await Repository.GetProjectorModelsAsync();
    // Each option reads "Vendor - Model". SaveSettingsAsync splits this text to find the chosen
    // projector again.
    _modelSelectionsVm = new SelectInputViewModel(FeatureResources.ControlThirdPartyDevicesProjectorModel, _projectors.Select(x => $"{x.Vendor} - {x.Model}").ToList(), _sheetManager);
    ModelSelect = new FormFieldViewModel(_modelSelectionsVm)
    {
      Title = FeatureResources.ControlThirdPartyDevicesProjectorModel,
      Value = string.Empty
    };
    // The model picker is built even when no product resolves, but the connection-type picker is
    // not, so TypeSelect stays null and saving does nothing.
    if (_product == null)
    {
      _logger.Warn("Product is null"); return;
    }
    var types = _product.Projector.GetProjectorConnectionTypes();
    _connectionTypesVm = new SelectInputViewModel(FeatureResources.GeneralSelectConnection, types, _sheetManager);
    TypeSelect = new FormFieldViewModel(_connectionTypesVm)
    {
      Title = FeatureResources.GeneralSelectConnection,
      Value = string.Empty
    };
  }

  private async void SaveSettingsAsync()
  {
    if (_product != null && TypeSelect != null)
    {
      // For example, "Acme - X100" splits into ["Acme", "X100"].
      var vendormodel = ModelSelect?.Value.Split(" - ");
      // Picks the first loaded projector whose vendor and model both appear among the split
      // pieces. An empty selection matches none.
      var projectormode = _projectors.FirstOrDefault(x => vendormodel?.Contains(x.Vendor) == true && vendormodel?.Contains(x.Model) == true);
      if (projectormode == null)
      {
        _appManagers.NotificationManager.ShowNotification(new NotificationMessage("Something went wrong updating projector settings"));
        return;
      }
      // Sends the raw text of the type, IP and port fields together with the matched projector Id.
      // A false result means the update did not succeed.
      var updated = await _product.Projector.UpdateProjectorSettingsAsync(TypeSelect.Value, projectormode.Id, IpAddressEntry.Value, PortEntry.Value);
      if(!updated)
      {
        _appManagers.NotificationManager.ShowNotification(new NotificationMessage("Something went wrong updating projector settings"));
        return;
      }
        _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.ProjectorSettingsSavedSuccesfully));
    }
  }

  private async void ProjectorModeEnabled_ValueChanged(object sender, bool e)
  {
    if (_product == null) return;

    // Writes the switch's new state at once, without waiting for Save. A false result shows a
    // notification.
    var enabled = await _product.Projector.SetProjectorModeEnabledAsync(e);
    if (!enabled)
    {
      _appManagers.NotificationManager.ShowNotification(new NotificationMessage($"Something went wrong enabling {(e ? "enabling" : "disabling")}"));
    }
  }
}
