/*
 * Shows a read-only page of audio signal details for one product. The constructor creates five
 * cells that start at "-" and places them in an input group and an output group. When the view
 * initializes with a jabber id, the product is resolved and its current playback metadata is
 * fetched and applied. The page then subscribes to metadata changes, so each later update goes
 * through the same formatting in UpdatePlaybackState. Unloading removes that subscription. If the
 * id is missing or blank, or no product matches it, every cell keeps "-".
 */
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.Settings;

public class MozartSignalInfoPageModel : ListArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter key under which callers pass the product's jabber id.
    /// </summary>
    public const string ParameterKey = nameof(ParameterKey);
    /// <summary>
    /// Placeholder for any value that is missing, empty or not greater than zero.
    /// </summary>
    private const string DefaultValue = "-";
    private readonly IAppManagers _managers;
    private readonly CommandActionCellViewModel _inputChannelsAllocation;
    private readonly CommandActionCellViewModel _codec;
    private readonly CommandActionCellViewModel _outputChannelAllocation;
    private readonly CommandActionCellViewModel _channelProcessing;
    private readonly CommandActionCellViewModel _sampleRateBitDepth;
    /// <summary>
    /// Set only when a jabber id resolves; unload checks it before detaching the handler.
    /// </summary>
    private IProduct? _product;

    public BodyTextViewModel BodyTextVM { get; set; } = new();

    public MozartSignalInfoPageModel(IAppManagers managers)
    {
        PageTitle = FeatureResources.SoundInfoLabel;
        BodyTextVM.Text = FeatureResources.SignalInfoBody;
        _managers = managers;
        _inputChannelsAllocation = new CommandActionCellViewModel(FeatureResources.GeneralChannelAllocation, value: DefaultValue);
        _codec = new CommandActionCellViewModel("CODEC", value: DefaultValue);
        _outputChannelAllocation = new CommandActionCellViewModel(FeatureResources.GeneralChannelAllocationOutput, value: DefaultValue);
        _channelProcessing = new CommandActionCellViewModel(FeatureResources.GeneralChannelProcessingOutput, value: DefaultValue);
        _sampleRateBitDepth = new CommandActionCellViewModel(FeatureResources.SamepleRateBitDepth, value: DefaultValue);
        ListArchetypeType = ListArchetypeTypesEnum.InfoOnly;

        // The groups hold these same cell instances, so later InfoValue changes show up in the
        // list without rebuilding it.
        GroupedList = CreateGroupedList();
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A missing or blank id returns early, leaving placeholders and attaching no handler.
        if (!parameters.TryGetValue(ParameterKey, out var jabberValue)
            || string.IsNullOrWhiteSpace(jabberValue))
        {
            return;
        }

        _product = _managers.ProductList.ResolveByJabberId(jabberValue);

        if (_product is null)
        {
            return;
        }

        // The current state is shown first; the handler attached below applies each later change.
        var playbackState = await _product.Playback.GetPlaybackStateAsync();

        UpdatePlaybackState(playbackState);

        _product.Playback.OnContentMetaDataChanged += OnContentMetaDataChanged;
    }

    protected override Task OnDerivedUnloadAsync()
    {
        if (_product is not null)
        {
            // Detaching stops the product from calling back into this page after it unloads.
            _product.Playback.OnContentMetaDataChanged -= OnContentMetaDataChanged;
        }

        return base.OnDerivedUnloadAsync();
    }

    private GroupListObservableCollection<ActionCellBaseViewModel> CreateGroupedList()
    {
        GroupListObservableCollection<ActionCellBaseViewModel> returnList = [];
        // Input rows appear in the order sample rate and bit depth, channel allocation, then
        // codec.
        GroupObservableCollection<ActionCellBaseViewModel> inputSignalGroup = new(FeatureResources.GeneralInputSignal)
        {
            _sampleRateBitDepth,
            _inputChannelsAllocation,
            _codec
        };

        returnList.Add(inputSignalGroup);

        GroupObservableCollection<ActionCellBaseViewModel> outputSignalGroup = new(FeatureResources.GeneralOutputSignal)
        {
            _outputChannelAllocation,
            _channelProcessing
        };

        returnList.Add(outputSignalGroup);

        return returnList;
    }


    private void OnContentMetaDataChanged(object? sender, Core.Models.Product.Playback.PlaybackContentMetadata e)
    {
        UpdatePlaybackState(e);
    }

    private void UpdatePlaybackState(Core.Models.Product.Playback.PlaybackContentMetadata playbackState)
    {
        var metadata = playbackState;

        // Null processing shows the raw channel text, Atmos shows only a badge with empty text,
        // Upmix shows fixed text, and any other value shows the placeholder. Every branch sets
        // RightImage, so a badge left from an earlier Atmos update is cleared.
        if (metadata.InputChannelProcessing is null)
        {
            _inputChannelsAllocation.RightImage = null;
            var sourceChannels = metadata.InputChannels;
            _inputChannelsAllocation.InfoValue = string.IsNullOrEmpty(sourceChannels) ? DefaultValue : sourceChannels;
        }
        else if (metadata.InputChannelProcessing == Core.Models.Product.Playback.MetadataInputChannelProcessing.Atmos)
        {
            _inputChannelsAllocation.RightImage = Core.Models.Images.ImageType.DolbyAtmosBadge;
            _inputChannelsAllocation.InfoValue = string.Empty;
        }
        else if (metadata.InputChannelProcessing == Core.Models.Product.Playback.MetadataInputChannelProcessing.Upmix)
        {
            _inputChannelsAllocation.RightImage = null;
            _inputChannelsAllocation.InfoValue = "Dolby Surround";
        }
        else
        {
            _inputChannelsAllocation.RightImage = null;
            _inputChannelsAllocation.InfoValue = DefaultValue;
        }

        var encoding = metadata.Encoding;
        var bitrate = metadata.Bitrate;
        // Encoding is inserted as it is. For example, a bitrate of 320 gives "(320 kbps)" after
        // it, and a bitrate not above zero gives "(- kbps)".
        _codec.InfoValue = $"{encoding} ({(bitrate > 0 ? bitrate.ToString() : DefaultValue)} kbps)";

        var outputChannels = metadata.OutputChannels;
        _outputChannelAllocation.InfoValue = string.IsNullOrEmpty(outputChannels) ? DefaultValue : outputChannels;

        var outputChannelProcessing = metadata.OutputChannelProcessing;
        // The value's ToString text is shown as it is.
        _channelProcessing.InfoValue = outputChannelProcessing is null ? DefaultValue : outputChannelProcessing.ToString();

        var samplerate = metadata.Samplerate;
        var bitdepth = metadata.Bitdepth;
        // A sample rate of 48000 becomes 48.0 and is formatted "N1" as "48.0", so with a bit depth
        // of 24 the cell reads "48.0 kHz / 24 bit". A rate of 44100 gives "44.1". The digit
        // separators follow the current culture, and a null or non-positive rate gives "- kHz".
        _sampleRateBitDepth.InfoValue = $"{(samplerate > 0 ? (samplerate.Value / 1000.0).ToString("N1") : DefaultValue)} kHz / {(bitdepth > 0 ? bitdepth.ToString() : DefaultValue)} bit";
    }
}
