/*
 * Shows read-only information about the audio signal of a product found by the jabber id passed to
 * the page: three input cells and two output cells in two groups, each starting at "-". View
 * initialization resolves the product, starts a background read of its input signal info and
 * subscribes to its input signal state changes. Both the read and every notification pass through
 * one update method that turns codec and Dolby values into display text and an icon. Unload
 * removes the subscription.
 */
using System.Reactive.Disposables;

using CommunityToolkit.Maui.Core.Primitives;

using OneApp.Application.Managers;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Events;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.InputSignal;
using OneApp.Layouts.Archetypes;
using OneApp.Resources.Managers;
using OneApp.Strings;
using OneApp.Utilities.Logging;
using OneApp.Utilities.Logging.Enum;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Tiles.Sharps;
using OneApp.Volumio.OVObjectModel.ServiceClient.Features.VolumioPlay;

using CommunityToolkit.Mvvm.Messaging;

using OneApp.Messages;
using OneApp.ViewModels.ProductControl.Tiles;

using OneApp.Core.Audio.Control;

using OneApp.Audio.Interface.Enums;
using OneApp.Audio.Interface.Interfaces.Common;
using OneApp.Core.Features.Audio;
using OneApp.Core.Interfaces;

namespace OneApp.PageModels.Features.Products.Settings;

public class DRATEDEXSignalInfoPageModel : ListArchetypeViewModel
{
	/// <summary>
	/// Navigation parameter holding the jabber id of the product to show.
	/// </summary>
	public const string ParameterKey = "ParameterKey";
	/// <summary>
	/// Shown in every cell until a value arrives, and for unknown or unmapped codec and Dolby
	/// values.
	/// </summary>
	private const string DefaultValue = "-";

	private readonly IAppManagers _managers;

	private readonly CommandActionCellViewModel _inputDolbyIndicator;
	private readonly CommandActionCellViewModel _inputChannelsAllocation;
	private readonly CommandActionCellViewModel _inputCodec;

	private readonly CommandActionCellViewModel _outputChannelAllocation;
	private readonly CommandActionCellViewModel _outputChannelProcessing;
	
	private IProduct? _product;

	public BodyTextViewModel BodyTextVM { get; set; } = new();
	public DRATEDEXSignalInfoPageModel(IAppManagers managers)
	{
		PageTitle = FeatureResources.SoundInfoLabel;
		BodyTextVM.Text = FeatureResources.SignalInfoBody;

		_managers = managers;

		// Cells are created disabled since they only display values.
		_inputDolbyIndicator = new CommandActionCellViewModel(FeatureResources.GeneralInputSignal, null, null, null, DefaultValue, isEnabled: false);
		_inputChannelsAllocation = new CommandActionCellViewModel(FeatureResources.GeneralChannelAllocation, null, null, null, DefaultValue, isEnabled: false);
		_inputCodec = new CommandActionCellViewModel("CODEC", null, null, null, DefaultValue, isEnabled: false);
		
		_outputChannelAllocation = new CommandActionCellViewModel(FeatureResources.GeneralChannelAllocationOutput, null, null, null, DefaultValue, isEnabled: false);
		_outputChannelProcessing = new CommandActionCellViewModel(FeatureResources.GeneralChannelProcessingOutput, null, null, null, DefaultValue, isEnabled: false);
		
		ListArchetypeType = ListArchetypeTypesEnum.Grouped;
		// The cells exist before the grouped list is built, so the list holds the same instances
		// that UpdateInputSignal later changes.
		GroupedList = CreateGroupedList();
		ListArchetypeType = ListArchetypeTypesEnum.Grouped;
	}
	
	
	protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		// A missing or blank id, or an id that resolves to no product, leaves all cells at "-" and
		// subscribes to nothing.
		if (!parameters.TryGetValue(ParameterKey, out var jabberId) || string.IsNullOrWhiteSpace(jabberId))
		{
			return;
		}

		_product = _managers.ProductList.ResolveByJabberId(jabberId);
		if (_product == null)
		{
			return;
		}
		
		// The read is not awaited, so initialization returns right away and the subscription is
		// made while the read may still be running.
		BackgroundTask.RunNonBlocking(LoadInputSignalAsync(), true);
		_product.InputSignal.OnStateChanged += HandleInputSignalNotificationChanged;
	}
	
	protected override Task OnDerivedUnloadAsync()
	{
		if (_product != null)
		{
			// _product is only set once initialization found a product, so the null check covers
			// pages that never subscribed.
			_product.InputSignal.OnStateChanged -= HandleInputSignalNotificationChanged;
		}
		
		return base.OnDerivedUnloadAsync();
	}
	
	private GroupListObservableCollection<ActionCellBaseViewModel> CreateGroupedList()
	{
		GroupListObservableCollection<ActionCellBaseViewModel> groupedList =
		[
			new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.GeneralInputSignal)
			{
				_inputDolbyIndicator,
				_inputChannelsAllocation,
				_inputCodec
			},
			
			new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.GeneralOutputSignal)
			{
				_outputChannelAllocation,
				_outputChannelProcessing
			}
		];
		
		return groupedList;
	}
	
	private async Task LoadInputSignalAsync()
	{
		// Runs only after _product was resolved to a non-null value in OnViewInitializedAsync.
		var inputSignalInfo = await _product.InputSignal.GetInputSignalInfoAsync();
		if(inputSignalInfo == null)
		{
			return;
		}
		
		UpdateInputSignal(inputSignalInfo);
	}
	
	/// <summary>
	/// Without Dolby indicators the Dolby cell keeps its previous text and icon; the other four
	/// cells are overwritten on every call.
	/// </summary>
	private void UpdateInputSignal(InputSignalInfo inputSignalInfo)
	{
		if (inputSignalInfo.DolbyIndicators != null)
		{
			_inputDolbyIndicator.InfoValue = ConvertDolbyIndicatorToString(inputSignalInfo.DolbyIndicators.RequiredIndicator);
			_inputDolbyIndicator.LeftImage = ConvertDolbyIndicator(inputSignalInfo.DolbyIndicators.RequiredIndicator);
		}

		// The Dolby cell takes its visibility from the output processing cell.
		_inputDolbyIndicator.IsVisible = _outputChannelProcessing.IsVisible;
		
		_inputCodec.InfoValue = ConvertAudioCodecToFriendlyName(inputSignalInfo.AudioCodec);
		_inputChannelsAllocation.InfoValue = inputSignalInfo.ChannelAllocation;
		
		_outputChannelAllocation.InfoValue = inputSignalInfo.Output.ChannelAllocation;
		// Channel processing is shown through its ToString result.
		_outputChannelProcessing.InfoValue = inputSignalInfo.Output.ChannelProcessing.ToString();
	}

	private string ConvertDolbyIndicatorToString(DolbyIndicator dolbyIndicator)
	{
		return dolbyIndicator switch
		{
			DolbyIndicator.Unknown => DefaultValue,
			DolbyIndicator.DolbyAtmos => "Dolby Atmos",
			DolbyIndicator.DolbySurround => "Dolby Surround",
			DolbyIndicator.DolbyDigital => "Dolby Digital",
			DolbyIndicator.DolbyDigitalPlus => "Dolby Digital Plus",
			DolbyIndicator.DolbyTrueHD => "Dolby TrueHD",
			DolbyIndicator.MultichannelPcm => "Multi Channel PCM",
			_ => DefaultValue
		};
	}
	
	
	/// <summary>
	/// Maps each codec to its display name; values without a case fall back to "-".
	/// </summary>
	private string ConvertAudioCodecToFriendlyName(InputAudioCodec codec)
	{
		return codec switch
		{
			InputAudioCodec.Unknown => DefaultValue,
			InputAudioCodec.Aac => "ACC",
			InputAudioCodec.Alac => "ALAC",
			InputAudioCodec.DolbyDigital => "Dolby Audio - Dolby Digital",
			InputAudioCodec.DolbyDigitalPlus => "Dolby Audio - Dolby Digital Plus",
			InputAudioCodec.DolbyTrueHD => "Dolby Audio - Dolby TrueHD",
			InputAudioCodec.Dts => "DTS",
			InputAudioCodec.DtsEsMatrix => "DTS-ES Matrix",
			InputAudioCodec.DtsEsDiscrete => "DTS-ES Discrete",
			InputAudioCodec.DtsEs8CDiscrete => "DTS-ES 8ch Discrete",
			InputAudioCodec.Dts96_24 => "DTS 96/24",
			InputAudioCodec.Dts96_24EsMatrix => "DTS 96/24 ES Matrix",
			InputAudioCodec.DtsHdHighResolution => "DTS-HD High Resolution",
			InputAudioCodec.DtsHdMasterAudio => "DTS-HD Master Audio",
			InputAudioCodec.DtsX => "DTS:X",
			InputAudioCodec.Flac => "FLAC",
			InputAudioCodec.HeAac => "HE-ACC",
			InputAudioCodec.Mpeg1 => "MPEG-1",
			InputAudioCodec.Mpeg2 => "MPEG-2",
			InputAudioCodec.Mp3 => "MP3",
			InputAudioCodec.Lpcm => "LPCM",
			InputAudioCodec.Opus => "Opus",
			InputAudioCodec.Pcm => "PCM",
			InputAudioCodec.Vorbis => "Vorbis",
			InputAudioCodec.Wma => "WMA",
			InputAudioCodec.WmaPro => "WMA Pro",
			InputAudioCodec.WmaLossless => "WMA Lossless",
			_ => DefaultValue
		};
	}
	
	/// <summary>
	/// Dolby Atmos gets its own icon, TrueHD, Digital, Digital Plus and multichannel PCM share one,
	/// and every other value, Dolby Surround included, yields null.
	/// </summary>
	private ImageType? ConvertDolbyIndicator(DolbyIndicator dolbyIndicator)
	{
		return dolbyIndicator switch
		{
			DolbyIndicator.DolbyAtmos =>  ImageType.DolbyAtmos,
			DolbyIndicator.DolbyTrueHD => ImageType.DolbyTruhdDigital,
			DolbyIndicator.DolbyDigital => ImageType.DolbyTruhdDigital,
			DolbyIndicator.DolbyDigitalPlus => ImageType.DolbyTruhdDigital,
			DolbyIndicator.MultichannelPcm => ImageType.DolbyTruhdDigital,
			_ => null,
		};
	}
	
	/// <summary>
	/// A null event or null data is ignored so the cells keep their current values.
	/// </summary>
	private void HandleInputSignalNotificationChanged(object? sender, EventArg<InputSignalInfo>? e)
	{
		var stateInfo = e?.Data;
		if (stateInfo == null)
		{
			return;
		}

		UpdateInputSignal(stateInfo);
	}
	
}
