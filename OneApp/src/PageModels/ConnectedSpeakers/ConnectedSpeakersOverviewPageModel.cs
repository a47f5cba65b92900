/*
 * Drives the connected-speakers overview step of product setup. It builds one list group for each
 * speaker link kind the product supports and gives the grouped list to a search controller, which
 * fills it. Cell taps arrive back here and do one of three things: start a setup flow through the
 * product setup initializer, show an explanatory sheet, or offer to remove a speaker or play its
 * test sound. Removing a speaker updates the setup parameters, asks the product output to drop the
 * connection, then updates the cloud configuration and removes the cell locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Controls;
using OneApp.Application.Controllers;
using OneApp.Application.Factories;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Cloud;
using OneApp.Controllers.ConnectedSpeakers;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Output;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.Sources;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ConnectedSpeakers;

namespace OneApp.PageModels.ConnectedSpeakers
{
	/// <summary>
	/// Tapping a cell raises the search controller's OnItemSelectedCommand, which routes here. The
	/// Done command advances the setup conductor.
	/// </summary>
	class ConnectedSpeakersOverviewPageModel : ListArchetypeViewModel<CommandActionCellViewModel>
	{
		private static readonly ILogger _logger = LoggerFactory.CreateLogger("ConnectedSpeakersOverviewPageModel");
		private readonly IAppManagers _appManagers;
		private readonly ISheetManager _sheetManager;
		private readonly IProductSetupInitializer _productSetupInitializer;
		private readonly IProductControlManager _productControlManager;
		private readonly ConnectedSpeakersSearchController _searchController;
		private readonly IProduct _product;
		private readonly OutputConfigurationController _configurationController;
		private readonly Lazy<ITinyMessengerHub> _messenger;
		private bool _shouldShowDoneButton;
		/// <summary>
		/// Stays true until the first OnDerivedLoadAsync, so only later loads ask the search
		/// controller for fresh speaker data.
		/// </summary>
		private bool _firstTimeOpen = true;

		public ConnectedSpeakersOverviewPageModel(IAppManagers appManagers, ISheetManager sheetManager, IProductSetupInitializer productSetupInitializer, IRepository repository, Lazy<ITinyMessengerHub> messenger, IProductControlManager productControlManager)
		{
			_appManagers = appManagers;
			_sheetManager = sheetManager;
			_productSetupInitializer = productSetupInitializer;
			_productControlManager = productControlManager;
			DoneCommand = new Command(Done);
			// Captured once at construction, whereas the Product property below re-reads the
			// conductor parameters on every access.
			_product = SetupConductor.Parameters?.Product;

			var groupedList = new GroupListObservableCollection<CommandActionCellViewModel>();

			// External Speaker List specific setup
			if (_product?.ProductType?.Capabilities.SoundCapabilities.SupportsDigitalPowerLinkConnections == true)
			{
				// The Digital Power Link group is only offered when the product reports software
				// version 4.1 or later.
				if (_product.ProductInfo?.ProductSoftwareVersion() >= new Version(4, 1))
				{
					groupedList.Add(new GroupObservableCollection<CommandActionCellViewModel>("Digital Power Link")
					{ TypeName = ConnectedSpeakerCellType.DigitalPowerlink.ToString() });
				}
			}

			if (_product?.ProductType?.Capabilities.SoundCapabilities.SupportsPowerLinkConnections == true)
			{
				// Products with Power Link support get two groups, Power Link first and then Other
				// for third-party speakers.
				groupedList.Add(new GroupObservableCollection<CommandActionCellViewModel>(PowerlinkText)
				{ TypeName = ConnectedSpeakerCellType.Powerlink.ToString() });

				groupedList.Add(new GroupObservableCollection<CommandActionCellViewModel>(FeatureResources.GeneralOther)
				{ TypeName = ConnectedSpeakerCellType.ThirdParty.ToString() });
			}

			if (_product?.ProductType?.Capabilities.SoundCapabilities.SupportsWisaConnections == true)
			{
				// Index 2 relies on at least two groups already being present. With Power Link,
				// Other the order becomes Power Link, Other, Wireless. With Digital Power Link,
				// Power Link, Other, the wireless group lands third, just before Other.
				groupedList.Insert(2, new GroupObservableCollection<CommandActionCellViewModel>(WirelessText)
				{ TypeName = ConnectedSpeakerCellType.Wisa.ToString() });
			}

			ListArchetypeType = ListArchetypeTypesEnum.Body;
			GroupedList = groupedList;

			BodyTextVM = new BodyTextViewModel();

			// Setup for the connected speakers for this page
			_searchController = new ConnectedSpeakersSearchController(SetupConductor.Parameters?.ConnectedSpeakersParameters, _product, _appManagers, _sheetManager, groupedList)
			{
				OnItemSelectedCommand = new Command<ConnectedSpeakerViewModel>(OnItemSelected)
			};

			// Reading messenger.Value here creates the messenger hub during construction rather
			// than on first publish.
			_configurationController = new OutputConfigurationController(SetupConductor.Parameters?.ConnectedSpeakersParameters, _product, repository, messenger.Value);
			_messenger = messenger;

			PageTitle = FeatureResources.GeneralConnectedSpeakers;
		}

		public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Close;
		public BodyTextViewModel BodyTextVM { get; }
		public Command DoneCommand { get; }

		// Properties
		public bool ShouldShowDoneButton
		{
			get => _shouldShowDoneButton;
			set => Set(ref _shouldShowDoneButton, value);
		}
		public string DoneText => FeatureResources.GeneralDone;
		private IProduct Product => SetupConductor.Parameters?.Product;

		// Text
		private string WirelessText => "Wireless Power Link";
		private string PowerlinkText => "Power Link";
		private ITinyMessengerHub Messenger => _messenger.Value;

		protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
		{
			// Asks the search controller to fill the groups before the base initialization runs.
			_searchController.GetInitialSpeakerList();

			// A flow started from local product control keeps the overview title and hides Done.
			// Any other start type shows the "connect" title and a Done button.
			if (SetupConductor.Parameters?.StartType != SetupStartType.LocalProductControl)
			{
				PageTitle = FeatureResources.GeneralConnectSpeakers;
			}

			ShouldShowDoneButton = SetupConductor.Parameters?.StartType != SetupStartType.LocalProductControl;

			BodyTextVM.Text = FeatureResources.PowerLinkIdentifySubHeader.SafeFormat(Product?.ProductType?.DisplayName);

			return base.OnViewInitializedAsync(parameters);
		}

		/// <summary>
		/// On leaving setup, turns off the output's force-on mode without waiting for it. For CA33
		/// it also reloads the product control tiles.
		/// </summary>
		protected override void OnExitSetup()
		{
			if (Product is not null)
			{
				BackgroundTask.RunNonBlocking(Product.Output.UpdateForceOnModeAsync(false));

				if (Product.ProductType?.Equals(ProductTypeFactory.AllProducts.CA33) == true)
				{
					_productControlManager.ReloadProductControlTiles(Product.ProductInfo);
				}
			}

			base.OnExitSetup();
		}

		protected override async Task OnDerivedLoadAsync()
		{
			// On the first load the controller's in-memory list is used. Later loads, such as
			// retries, fetch a new list first.
			if (_firstTimeOpen is false)
			{
				// Fetch new speaker list data on subsequent retries, except the first time,
				// for which we fetch the current speaker list from memory.
				await _searchController.UpdateSpeakersListAsync();
			}

			_firstTimeOpen = false;

			await base.OnDerivedLoadAsync();
		}

		/// <summary>
		/// These four launchers forward the constructor-captured product and the current start type
		/// to the initializer. They read SetupConductor.Parameters.StartType without a null check,
		/// so the parameters must be set when a cell is tapped.
		/// </summary>
		private async void AddWirelessPowerLink()
		{
			var connectedSpeakerParams = SetupConductor.Parameters?.ConnectedSpeakersParameters;
			await _productSetupInitializer.InitializeSearchForWisaPowerLinkSpeakerAsync(_product, SetupConductor.Parameters.StartType, connectedSpeakerParams);
		}

		private async void NavigateToDigitalPowerlink()
		{
			var connectedSpeakerParams = SetupConductor.Parameters?.ConnectedSpeakersParameters;
			await _productSetupInitializer.InitializeSearchForDigitalPowerlinkAsync(_product, SetupConductor.Parameters.StartType, connectedSpeakerParams);
		}

		private async void EditThirdPartySpeakers()
		{
			var connectedSpeakerParams = SetupConductor.Parameters?.ConnectedSpeakersParameters;
			await _productSetupInitializer.InitializeThirdPartyPowerLinkSpeakerAsync(_product, SetupConductor.Parameters.StartType,
				connectedSpeakerParams);
		}

		private async void EditPowerLink()
		{
			var connectedSpeakerParams = SetupConductor.Parameters?.ConnectedSpeakersParameters;
			await _productSetupInitializer.InitializePowerLinkSpeakerIdentificationAsync(_product, SetupConductor.Parameters.StartType,
				connectedSpeakerParams);
		}

		private async void Done()
		{
			await SetupConductor.NextComponentAsync();
		}

		/// <summary>
		/// The checks run in order. Third-party and Digital Power Link cells open their flows
		/// whatever their info text. A cell showing the no-connections text gets a help sheet.
		/// Power Link and Wireless info cells start their search flows. Every other cell is treated
		/// as a connected speaker and offers removal.
		/// </summary>
		async void OnItemSelected(ConnectedSpeakerViewModel vm)
		{
			if (vm.Type == ConnectedSpeakerCellType.ThirdParty)
			{
				EditThirdPartySpeakers();
				return;
			}

			if (vm.Type == ConnectedSpeakerCellType.DigitalPowerlink)
			{
				NavigateToDigitalPowerlink();
				return;
			}

			if (vm.InfoValue == FeatureResources.GeneralNoConnections)
			{
				var imageSheet = new BasicSelectionSheetModel
				{
					Title = FeatureResources.PowerLinkConnectTitle,
					BodyText = FeatureResources.PowerLinkConnectDescription.SafeFormat(_product.ProductType.DisplayName),
					NegativeButtonText = FeatureResources.GeneralDismiss
				};

				_ = await _sheetManager.DisplayBasicSelectionSheetAsync(imageSheet);
			}
			else if (vm.Type == ConnectedSpeakerCellType.Powerlink && vm.IsInfoView)
			{
				EditPowerLink();
			}
			else if (vm.Type == ConnectedSpeakerCellType.Wisa && vm.IsInfoView)
			{
				AddWirelessPowerLink();
			}
			else
			{
				// The code treats a true result as removal and a false result as a request to play
				// the speaker's sound. Any other result, or a cell with no speaker, does nothing.
				var imageSheet = new BasicSelectionSheetModel
				{
					Title = FeatureResources.ExternalSpeakerRemoveHeader.SafeFormat(vm.ConnectedSpeaker?.ProductType),
					BodyText = _product.ProductType == ProductTypeFactory.AllProducts.CA44
					? FeatureResources.ExternalSpeakerRemoveBodyWithListeningPositions.SafeFormat(vm.ConnectedSpeaker?.ProductType)
					: FeatureResources.ExternalSpeakerRemoveBody,
					DestructiveButtonText = FeatureResources.GeneralRemove,
					NegativeButtonText = FeatureResources.StereoPairingPlaySoundLabel
				};

				var result = await _sheetManager.DisplayBasicSelectionSheetAsync(imageSheet);

				if (vm.ConnectedSpeaker is not null)
				{
					if (result is true)
					{
						// Counted before the cell is removed, so the reported total still includes
						// the speaker being removed.
						var speakersConnectedForAnalytics = GetTotalNumberOfExternalSpeakersForAnalytics();

						Messenger.Publish(ExternalSpeakersAnalyticsMessage.RemoveSpeaker(speakersConnectedForAnalytics ?? 0,
							vm.ConnectedSpeaker.Output.ToString() ?? string.Empty,
							vm.ConnectedSpeaker.ProductType));

						// The cell's own Id wins, and the speaker's Id is the fallback when the
						// cell Id is null or empty.
						string idName = string.IsNullOrEmpty(vm.Id) ? vm.ConnectedSpeaker.Id : vm.Id;
						_logger.Info($"Trying to remove {vm.ConnectedSpeaker.ProductType} with ID {idName}");
						// Removed from the setup parameters before the device call. This step is
						// not undone if the device call fails.
						SetupConductor.Parameters.ConnectedSpeakersParameters.RemoveProduct(vm.ConnectedSpeaker);
						OverlayView.Instance.OverlayViewModel.IsLoading = true;
						// The discovery handler also clears the loading overlay once the product
						// reports WiSA discovery completed.
						_product.Output.OnWisaDiscoveryStateChanged += OnDiscoveryStateChanged;

						var removed = await _product.Output.RemoveConnectionAsync(idName);
						// On failure the overlay is hidden and the method returns. Cloud
						// configuration and the list stay as they were, and the discovery handler
						// stays subscribed.
						if (!removed)
						{
							OverlayView.Instance.OverlayViewModel.IsLoading = false;
							return;
						}

						await _configurationController.RemoveLinkedProductsOnCloudAsync(vm.ConnectedSpeaker.Output);
						await _configurationController.UpdateConfigurationOnCloudAsync(vm.ConnectedSpeaker.Output);

						// Bluetooth-out speakers are listed in the Wireless group, so their cell
						// is removed from there.
						if (vm.ConnectedSpeaker?.Output == OutputType.BluetoothOut)
						{
							var results = GroupedList.FirstOrDefault(x => x.TypeName == ConnectedSpeakerCellType.Wisa.ToString());

							// Cells are matched by reference on CommandParameter, so only the cell
							// built for this view model is removed.
							var item = results?.FirstOrDefault(x => x.CommandParameter == vm);

							if (item is not null && results is not null)
							{
								results.Remove(item);
							}
						}

						if (vm.ConnectedSpeaker?.Output == OutputType.Tap4)
						{
							// Tap4 speakers sit in the Power Link group, and their cell is removed
							// after a one-second wait.
							await Task.Delay(1000);
							var results = GroupedList.FirstOrDefault(x => x.TypeName == ConnectedSpeakerCellType.Powerlink.ToString());

							var item = results?.FirstOrDefault(x => x.CommandParameter == vm);

							if (item is not null && results is not null)
							{
								results.Remove(item);
							}
						}

						OverlayView.Instance.OverlayViewModel.IsLoading = false;
					}
					else if (result is false)
					{
						if (_product is not null)
						{
							BackgroundTask.RunNonBlocking(_product.Output.StartStopSoundForChannelAsync(vm.ConnectedSpeaker.Id));
						}
					}
				}
			}
		}

		/// <summary>
		/// Ignores every state except discovery completed. It unsubscribes itself then, so each
		/// subscription made during a removal is handled at most once.
		/// </summary>
		private void OnDiscoveryStateChanged(object sender, NotificationEventArgs<WisaOutState> state)
		{
			if (state.Notification != WisaOutState.DiscoveryIsCompleted)
			{
				return;
			}

			_product.Output.OnWisaDiscoveryStateChanged -= OnDiscoveryStateChanged;
			OverlayView.Instance.OverlayViewModel.IsLoading = false;
		}

		/// <summary>
		/// Adds the cell counts of the Wireless and Power Link groups, for example 2 + 3 = 5. If
		/// either group is missing, the nullable sum is null and the caller reports 0. A list with
		/// fewer than two groups also gives 0.
		/// </summary>
		private int? GetTotalNumberOfExternalSpeakersForAnalytics()
		{
			if (GroupedList.Count >= 2)
			{
				var wisaListItem = GroupedList.FirstOrDefault(x => x.TypeName == ConnectedSpeakerCellType.Wisa.ToString())?.Count;

				var powerlinkListItem = GroupedList.FirstOrDefault(x => x.TypeName == ConnectedSpeakerCellType.Powerlink.ToString())?.Count;

				return wisaListItem + powerlinkListItem;
			}

			return 0;
		}
	}
}
