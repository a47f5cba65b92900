/*
 * Lets the user choose how a speaker, and its stereo partner when paired, connects to the TV:
 * wired Power Link on the left or right channel, or wireless. On view initialization it resolves
 * the primary product and any secondary speaker, from the setup parameters or by asking the group
 * manager. On load it reads the product's wireless and Power Link settings, marks the matching
 * radio cell and subscribes to selection changes. Save writes the chosen settings to the primary
 * first and then to the secondary, and moves setup on only when every write succeeds. When opened
 * from settings, an extra button resets wireless pairing on both speakers.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Navigation.AppBars.Base;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Powerlink;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Product.Wisa;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Features.ProductSetup.SpeakerConnection;

public class SpeakerConnectionSelectionViewModel : ContentArchetypeViewModel
{
	#region Fields

	private RadioGroupViewModel? _radioGroupViewModel;
	private bool _isFromSettings;
	private IProduct? _product;
	/// <summary>
	/// Other speaker of a stereo pair, taken from the pair group or from the group manager; stays
	/// null for a single speaker.
	/// </summary>
	private IProduct? _secondarySpeaker;
	private readonly Lazy<ITinyMessengerHub> _messengerHub;
	private readonly IAppManagers _appManagers;
	private readonly Lazy<ISpeakerLinkGroupManager> _stereoPairedProductService;
	private readonly IAppServices _appServices;
	/// <summary>
	/// Settings snapshot read in OnDerivedLoadAsync; SetConnectionOption does nothing while this or
	/// _powerlinkSettings is null, so Save has no effect until that read has returned.
	/// </summary>
	private WisaSettings? _wisaSettings;
	private PowerlinkSettings? _powerlinkSettings;
	/// <summary>
	/// Set only by the selection changed handler; while it is null, Save falls back to whichever
	/// cell the group reports as selected.
	/// </summary>
	private RadioActionCellViewModel? _selectedItem;
	private readonly RadioActionCellViewModel _powerLinkLeftActionViewModel;
	private readonly RadioActionCellViewModel _powerLinkRightActionViewModel;
	private readonly RadioActionCellViewModel _wisaPowerLinkActionViewModel;
	private readonly SwitchActionCellViewModel _setSecondaryToSameActionViewModel;
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SpeakerConnectionSelectionViewModel));

	#endregion

	#region Constructors

	public SpeakerConnectionSelectionViewModel(Lazy<ITinyMessengerHub> messengerHub,
		Lazy<ISpeakerLinkGroupManager> stereoPairedProductService,
		IAppServices appServices,
		IAppManagers appManagers)
	{
		PageTitle = FeatureResources.WirelessPowerLinkTitle;

		_messengerHub = messengerHub;
		_appManagers = appManagers;

		_stereoPairedProductService = stereoPairedProductService;
		_appServices = appServices;

		// The TVSettings value passed last becomes ItemData, which SaveOption reads back; the
		// first argument is the Id that the selection handler compares with the event's string.
		_powerLinkLeftActionViewModel = new RadioActionCellViewModel("pll", FeatureResources.PowerLinkLeft, false, TVSettings.PowerLinkLeft);
		_powerLinkRightActionViewModel = new RadioActionCellViewModel("plr", FeatureResources.PowerLinkRight, false, TVSettings.PowerLinkRight);
		_wisaPowerLinkActionViewModel = new RadioActionCellViewModel("wpl", "Wireless Power Link", false, TVSettings.Wireless);
		_setSecondaryToSameActionViewModel = new SwitchActionCellViewModel(FeatureResources.SetSecondaryToSame, false);

		RadioGroupViewModel = new RadioGroupViewModel(string.Empty)
		{
			_powerLinkLeftActionViewModel,
			_powerLinkRightActionViewModel,
			_wisaPowerLinkActionViewModel,
		};

		FooterViewModel.IsStatic = true;
		// Save applies the cell chosen through the selection changed event, or else the cell that
		// is currently selected.
		FooterViewModel.UsePrimaryButton(FeatureResources.GeneralSave, new RelayCommand(SaveOption));
	}

	#endregion

	#region Public Properties

	public RadioGroupViewModel? RadioGroupViewModel
	{
		get => _radioGroupViewModel;
		private set => Set(ref _radioGroupViewModel, value);
	}

	public RadioActionCellViewModel PowerLinkLeftActionViewModel => _powerLinkLeftActionViewModel;

	public RadioActionCellViewModel PowerLinkRightActionViewModel => _powerLinkRightActionViewModel;

	public RadioActionCellViewModel WisaPowerLinkActionViewModel => _wisaPowerLinkActionViewModel;

	public SwitchActionCellViewModel SetSecondaryToSameActionViewModel => _setSecondaryToSameActionViewModel;

	#endregion

	#region Bindable Properties

	public FormattedText PowerLinkDescriptionText => new(FeatureResources.WirelessPowerLinkPowerLinkExplanationText);

	public FormattedText WisaPowerLinkDescriptionText => new FormattedText(FeatureResources.WirelessPowerLinkWisaExplanationText, ignoreTextToSpans: true).ConvertBoldTagsToSpan();

	public string PLText => "Power Link";
	
	public string WPLText => "Wireless Power Link";
	
	public string GeneralExplanationText => FeatureResources.WirelessPowerLinkDescriptionText;
	
	private string ResetWirelessPowerLinkButtonText => FeatureResources.WirelessPowerLinkPowerLinkResetButtonText;

	private string ResetWirelessPowerLinkExplanationText => FeatureResources.WirelessPowerLinkPowerLinkResetExplanationText;

	#endregion

	#region Private Properties

	private ITinyMessengerHub MessengerHub => _messengerHub.Value;

	private ISpeakerLinkGroupManager StereoPairedProductService => _stereoPairedProductService.Value;

	/// <summary>
	/// True only when the product reports being in a pair and a secondary speaker was found; every
	/// write to the secondary checks it.
	/// </summary>
	private bool IsPair { get; set; }

	#endregion

	#region Event Handlers

	protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		_isFromSettings = SetupConductor.Parameters?.StartType == SetupStartType.FromSpeakerLinkSettings;

		if (_isFromSettings)
		{
			_product = SetupConductor.Parameters?.Product;

			FooterViewModel.UseSecondaryButton(ResetWirelessPowerLinkButtonText, new GuardedRelayCommand(ResetPowerLink));
		}
		else
		{
			// Initial setup path: the speaker whose role is Primary becomes _product and the other
			// becomes _secondarySpeaker; for example, a Secondary left speaker gives _product =
			// right and _secondarySpeaker = left.
			var primarySpeaker = SetupConductor.Parameters?.SpeakerLinkPairGroup?.LeftSpeaker;
			var secondarySpeaker = SetupConductor.Parameters?.SpeakerLinkPairGroup?.RightSpeaker;

			// With no pair group the single setup product is used; a group with a left speaker but
			// no right one leaves _product null, so load and save then do nothing.
			if (primarySpeaker == null)
			{
				_product = SetupConductor.Parameters?.Product;
			}
			else if (primarySpeaker != null && secondarySpeaker != null)
			{
				_product = primarySpeaker.SpeakerLinkRole.Role == SpeakerLinkRole.Primary ? primarySpeaker.Product : secondarySpeaker.Product;
				_secondarySpeaker = primarySpeaker.SpeakerLinkRole.Role == SpeakerLinkRole.Secondary ? primarySpeaker.Product : secondarySpeaker.Product;
			}
		}

		// Runs on the settings path, or when no pair group was given; the first secondary the
		// group manager returns is used.
		if (_product?.ProductInfo.IsInPair == true && _secondarySpeaker == null)
		{
			var pair = await StereoPairedProductService.GetSpeakerLinkSecondariesAsync(_product);

			_secondarySpeaker = pair.FirstOrDefault();
		}

		// The "set secondary to same" switch is shown only for a resolved pair, because
		// SetConnectionOption ignores it otherwise.
		_setSecondaryToSameActionViewModel.IsVisible = IsPair = _product?.ProductInfo.IsInPair == true && _secondarySpeaker != null? true: false;

		await base.OnViewInitializedAsync(parameters);
	}

	protected override async Task OnDerivedLoadAsync()
	{
		// Shows the loader until the method returns, including both settings reads.
		using var _ = PageLoader.CreateLoadingScope();

		if (_product != null && RadioGroupViewModel != null)
		{
			_wisaSettings = await _product.Wisa.GetWisaSettingsAsync();
			_powerlinkSettings = await _product.Powerlink.GetPowerLinkSettingsAsync();

			// Only when both reads return settings are the cells set and the handler subscribed.
			if (_wisaSettings != null && _powerlinkSettings != null)
			{
				// A cell is on only when Power Link is enabled, its channel matches and wireless
				// is disabled. For example, Power Link enabled on Left with wireless disabled
				// turns on the left cell only. Wireless enabled turns on the wireless cell
				// whatever Power Link says, and both disabled leaves every cell off.
				_powerLinkLeftActionViewModel.Value = !_powerlinkSettings.Disabled && _powerlinkSettings.ChannelSelect == PowerLinkSettingsChannelSelect.Left && _wisaSettings.Disabled;
				_powerLinkRightActionViewModel.Value = !_powerlinkSettings.Disabled && _powerlinkSettings.ChannelSelect == PowerLinkSettingsChannelSelect.Right && _wisaSettings.Disabled;
				_wisaPowerLinkActionViewModel.Value = !_wisaSettings.Disabled;

				// Subscribed on each load and removed in OnDerivedUnloadAsync, so repeated load
				// and unload cycles keep at most one subscription.
				RadioGroupViewModel.RadioSelectionHasChanged += RadioGroupViewModel_RadioSelectionHasChanged;
			}
		}
	}

	protected override Task OnDerivedUnloadAsync()
	{
		if (RadioGroupViewModel != null)
		{
			RadioGroupViewModel.RadioSelectionHasChanged -= RadioGroupViewModel_RadioSelectionHasChanged;
		}

		return base.OnDerivedUnloadAsync();
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// An Id that matches no cell sets _selectedItem to null, so Save falls back to GetSelected.
	/// </summary>
	private void RadioGroupViewModel_RadioSelectionHasChanged(object? sender, string e)
		=> _selectedItem = RadioGroupViewModel?.FirstOrDefault(x => x.Id.Equals(e));

	private void SaveOption()
	{
		if (_product != null)
		{
			MessengerHub.Publish(ConnectedAudioStereoPairAnalyticsMessageBase.ConnectToTelevision(_product.ProductInfo, _product.ProductType));
		}

		// Nothing is written and the page stays open when no cell is chosen, ItemData is not a
		// TVSettings, or the value is None.
		if ((_selectedItem ?? RadioGroupViewModel?.GetSelected())?.ItemData is TVSettings option && option != TVSettings.None)
		{
			SetConnectionOption(option);
		}
	}

	/// <summary>
	/// This is async void, so exceptions are not seen by the caller. Setup moves on only after the
	/// wireless or wired writes have succeeded; a write that fails or throws shows an error and
	/// leaves the page open.
	/// </summary>
	private async void SetConnectionOption(TVSettings option)
	{
		if (_product != null && _powerlinkSettings != null && _wisaSettings != null)
		{
			// Starts as a completed true result, so an option other than the three handled below
			// counts as saved and setup advances without any writes.
			var write = Task.FromResult(true);

			if (option == TVSettings.Wireless)
			{
				// Keeps AutoSelectSource and passes false for the flag that SetPowerLinkOption
				// sets to true when it disables wireless.
				var newWisaSettings = new WisaSettings(
					_wisaSettings.AutoSelectSource,
					false
					);

				write = SetWirelessPowerLinkOption(newWisaSettings);
			}
			else if (option == TVSettings.PowerLinkLeft || option == TVSettings.PowerLinkRight)
			{
				var primaryPowerLinkRole = option == TVSettings.PowerLinkLeft
					? PowerLinkSettingsChannelSelect.Left
					: PowerLinkSettingsChannelSelect.Right;

				// The secondary gets the opposite channel: Left gives primary Left and secondary
				// Right. With a pair and the switch on, both get the primary's channel.
				var secondaryPowerLinkRole = primaryPowerLinkRole == PowerLinkSettingsChannelSelect.Left
					? PowerLinkSettingsChannelSelect.Right
					: PowerLinkSettingsChannelSelect.Left;

				if (IsPair && _setSecondaryToSameActionViewModel.Value)
				{
					secondaryPowerLinkRole = primaryPowerLinkRole;
				}

				// Both speakers get the primary's current audio latency.
				var newPrimaryPowerlinkSettings = new PowerlinkSettings(
					_powerlinkSettings.AudioLatencyMs,
					primaryPowerLinkRole,
					false
					);

				var newSecondaryPowerlinkSettings = new PowerlinkSettings(
					_powerlinkSettings.AudioLatencyMs,
					secondaryPowerLinkRole,
					false
					);

				write = SetPowerLinkOption(newPrimaryPowerlinkSettings, newSecondaryPowerlinkSettings);
			}

			// A thrown exception is logged and handled like a false result.
			var saved = false;
			try
			{
				saved = await write;
			}
			catch (Exception e)
			{
				_logger.Error(e, "Failed to set the speaker connection option");
			}

			if (!saved)
			{
				_appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.WirelessPowerLinkErrorText, NotificationType.Error));
				return;
			}

			await SetupConductor.NextComponentAsync();
		}
	}

	/// <summary>
	/// Writes to the primary first and tries the secondary only when the primary succeeded and a
	/// pair exists; returns false when there is no product.
	/// </summary>
	private async Task<bool> SetWirelessPowerLinkOption(WisaSettings wisaSettings)
	{
		if (_product != null)
		{
			var resultFromPrimary = await _product.Wisa.SetWisaSettingAsync(wisaSettings);
			_logger.Info($"Set wisa on primary with result: {resultFromPrimary}");
			var resultFromSecondary = true;

			if (resultFromPrimary && IsPair && _secondarySpeaker != null)
			{
				resultFromSecondary = await _secondarySpeaker.Wisa.SetWisaSettingAsync(wisaSettings);
				_logger.Info($"Set wisa on secondary with result: {resultFromSecondary}");
			}

			return resultFromPrimary && resultFromSecondary;
		}

		return false;
	}

	private async Task<bool> SetPowerLinkOption(PowerlinkSettings primaryPowerLinkSettings, PowerlinkSettings secondaryPowerLinkSettings)
	{
		if (_product != null)
		{
			var resultFromPrimary = await _product.Powerlink.SetPowerLinkSettingsAsync(primaryPowerLinkSettings);
			_logger.Info($"Primary powerlink settings set: {resultFromPrimary}, to role: {primaryPowerLinkSettings.ChannelSelect}");
			var resultFromSecondary = true;

			if (resultFromPrimary && IsPair && _secondarySpeaker != null)
			{
				resultFromSecondary = await _secondarySpeaker.Powerlink.SetPowerLinkSettingsAsync(secondaryPowerLinkSettings);
				_logger.Info($"Secondary powerlink settings set: {resultFromSecondary}, to role: {secondaryPowerLinkSettings.ChannelSelect}");
			}

			// Wireless is turned off only on the settings path; during initial setup a wired
			// choice leaves the wireless settings as they are.
			if (_isFromSettings && _wisaSettings != null)
			{
				var wisaSettings = new WisaSettings(
					_wisaSettings.AutoSelectSource,
					true
					);

				var resultFromPrimaryDisableWisa = await _product.Wisa.SetWisaSettingAsync(wisaSettings);
				_logger.Info($"Primary wisa disable result: {resultFromPrimaryDisableWisa}");
				var resultFromSecondaryDisableWisa = true;

				if (resultFromPrimaryDisableWisa && IsPair && _secondarySpeaker != null)
				{
					resultFromSecondaryDisableWisa = await _secondarySpeaker.Wisa.SetWisaSettingAsync(wisaSettings);
					_logger.Info($"Secondary wisa disable result: {resultFromSecondaryDisableWisa}");
				}

				// Succeeds only when all four writes succeed; secondary writes that were skipped
				// count as successes.
				return resultFromPrimary && resultFromSecondary && resultFromPrimaryDisableWisa && resultFromSecondaryDisableWisa;
			}

			return resultFromPrimary && resultFromSecondary;
		}

		return false;
	}

	/// <summary>
	/// Bound through GuardedRelayCommand, which takes a synchronous action, so this is async void
	/// and the caller does not see its exceptions.
	/// </summary>
	private async void ResetPowerLink()
	{
		if (_product != null)
		{
			// Cancelling the prompt leaves everything unchanged.
			if (await _appServices.Dialog.ShowPromptAsync(ResetWirelessPowerLinkExplanationText, ResetWirelessPowerLinkButtonText, FeatureResources.GeneralContinue, FeatureResources.GeneralCancel))
			{
				using var _ = PageLoader.CreateLoadingScope();

				var resultFromPrimary = await _product.Wisa.ResetWisaPairingAsync();
				var resultFromSecondary = true;

				if (resultFromPrimary && IsPair && _secondarySpeaker != null)
				{
					resultFromSecondary = await _secondarySpeaker.Wisa.ResetWisaPairingAsync();
				}

				_logger.Info($"Wireless Powerlink settings have been reset for primary {resultFromPrimary} and secondary {resultFromSecondary}");

				if (resultFromPrimary && resultFromSecondary)
				{
					_appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.WirelessPowerLinkPowerLinkResetSuccessfulText, NotificationType.Info));
				}
				else
				{
					_appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.WirelessPowerLinkPowerLinkResetUnsuccessfulText, NotificationType.Error));
				}

				// Polls wireless status ten times, one second apart, only to log it; the results
				// do not change what happens next and add about ten seconds under the loader.
				for (int i = 0; i < 10; i++)
				{
					var wisaStatus = await _product.Wisa.GetWisaStatusAsync();

					_logger.Info($"Primary wisa state: {wisaStatus?.WisaState}");

					if (IsPair && _secondarySpeaker != null)
					{
						var secondaryWisaStatus = await _secondarySpeaker.Wisa.GetWisaStatusAsync();

						_logger.Info($"Secondary wisa state: {secondaryWisaStatus?.WisaState}");
					}

					await Task.Delay(1000);
				}

				// Setup advances whether or not the reset succeeded; the notification above is the
				// only report of the result.
				await SetupConductor.NextComponentAsync();
			}
		}
	}

	#endregion
}
