/*
 * Card that offers setup for online WISA speakers that the active speaker group lists with the
 * NoOperation role. ShouldBeShownAsync records the type of the first online WISA speaker and
 * builds the card text from it. Through HasUnconfiguredSpeaker, it also collects the matching
 * speaker ids. OnTap passes that type and those ids to the USB speaker setup view, so a tap uses
 * whatever the last visibility check stored.
 */
using OneApp.Application.Services;
using OneApp.Core.Event.UnitDataManager.UnitDataManagerEvents;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Cards.Base;

namespace OneApp.ViewModels.ProductControl.Cards;

public class ProductControlCardUSBSetupViewModel : ProductControlCardBaseViewModel
{
    /// <summary>
    /// Shared by all instances because it is static.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlCardUSBSetupViewModel));
    /// <summary>
    /// Filled by HasUnconfiguredSpeaker and read by OnTap.
    /// </summary>
    private List<string> _speakerIds = [];
    private string _usbSpeakerType = string.Empty;

    public ProductControlCardUSBSetupViewModel(IProduct product)
        : base(product)
    {
    }

    public override ProductImageType? ProductImageType => OneApp.Core.Models.Images.ProductImageType.USBC;

    public async override Task<bool> ShouldBeShownAsync()
    {
        var speakers = await Product.Output.GetConnectedSpeakersAsync(false);
        var activeSpeakerGroup = await Product.SpeakerGroup.GetActiveSpeakerGroupAsync();
        // With no active group, the method returns false without touching the text, type or ids,
        // so values from an earlier call remain.
        if (activeSpeakerGroup != null)
        {
            var speakerGroup = await Product.SpeakerGroup.GetRawSpeakerGroupAsync(activeSpeakerGroup.Id.ToString());

            // This query is lazy and is re-run by each Count, FirstOrDefault and Select that
            // follows. A null speaker list stays null here.
            var usbSpeakers = speakers?.Where(x => x.OutputType == OutputType.WISA && x.Status == OutputStatus.Online);
            // Empty when there are no online WISA speakers.
            _usbSpeakerType = usbSpeakers?.FirstOrDefault()?.Type ?? string.Empty;
            // With an empty type, the text is the set-up resource followed by a trailing space.
            Text = $"{FeatureResources.GeneralSetUp} {_usbSpeakerType}";

            if (usbSpeakers is not null && usbSpeakers.Count() > 0)
            {
                _logger.Info($"Found {usbSpeakers?.Count()} usb speakers to setup");
            }
            // Returns false if either the speaker list or the raw group is null.
            return HasUnconfiguredSpeaker(usbSpeakers, speakerGroup);
        }

        return false;
    }

    public override void OnTap()
    {
        ServiceHelper.GetService<INavigationService>()
            .NavigateToUSBSpeakerSetupView(Product.ProductInfo.JabberId, _speakerIds, _usbSpeakerType);
    }

    /// <summary>
    /// Returns true when at least one group member has the NoOperation role and an id that is also
    /// among the given speakers. Every such id is collected for OnTap.
    /// </summary>
    private bool HasUnconfiguredSpeaker(IEnumerable<OutputSpeaker>? speakers, SpeakerGroup? speakerGroup)
    {
        // Cleared before the null check, so a null input also leaves no ids for a later tap.
        _speakerIds.Clear();
        if (speakers == null || speakerGroup == null)
        {
            return false;
        }

        var speakerIds = speakers.Select(x => x.Id);
        var speakerNotConfigured = false;
        foreach (var speaker in speakerGroup.Items)
        {
            // Example: with online ids a and b, and group members a (NoOperation), b (another
            // role) and c (NoOperation), only a is collected, because c is not online and b has
            // another role.
            if (speaker.Role == SpeakerGroupMemberRole.NoOperation && speakerIds.Contains(speaker.Id))
            {
                // The list is cleared at the start of each call, so it only holds ids from this call.
                _speakerIds.Add(speaker.Id);
                // The loop does not stop at the first match, so every unconfigured id is gathered.
                speakerNotConfigured = true;
                _logger.Info($"Found usb speaker with id {speaker.Id} that is not set up");
            }
        }
        return speakerNotConfigured;
    }
}
