/*
 * Lets the user tell which of two PowerLink speakers is the main one by playing a test sound on
 * each side and swapping sides if needed, then saves the choice as speaker group roles.
 * OnViewInitializedAsync reads the product and the left and right speaker items from
 * SetupConductor.Parameters. The play commands map the left and right buttons to channel ids
 * through _isMainSpeakerOnLeft, which the swap command toggles. Next writes the roles to the
 * product's speaker group and moves the setup to its next component, and unloading turns the
 * product's force-on mode off.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.ConnectedSpeakers;

/// <summary>
/// Models the Powerlink speaker role page.
/// </summary>
internal class PowerLinkSpeakerRolePageModel : FixedArchetypeModel
{
    private IProduct? _product;
    private string? _mainSpeaker;
    private string? _otherSpeaker;
    private SpeakerItem? _powerLinkLeft;
    private SpeakerItem? _powerLinkRight;

    /// <summary>
    /// Output channel ids passed to StartStopSoundForChannelAsync; which one a button plays depends
    /// on _isMainSpeakerOnLeft.
    /// </summary>
    private readonly string _leftId = "pl1l";
    private readonly string _rightId = "pl1r";
    private bool _isMainSpeakerOnLeft = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="PowerLinkSpeakerRolePageModel"/> class.
    /// </summary>
    public PowerLinkSpeakerRolePageModel()
    {
        PageTitle = FeatureResources.PowerLinkChannelTitle;
        PlaySoundOnLeftSpeakerCommand = new RelayCommand(PlaySoundOnLeftSpeaker);
        PlaySoundOnRightSpeakerCommand = new RelayCommand(PlaySoundOnRightSpeaker);
        SwapSpeakerPositionsCommand = new RelayCommand(SwapSpeakerPositions);

        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralConfirm, new RelayCommand(Next));
    }

    /// <summary>
    /// Gets the PlaySoundOnLeftSpeakerCommand.
    /// </summary>
    public RelayCommand PlaySoundOnLeftSpeakerCommand { get; }

    /// <summary>
    /// Gets the PlaySoundOnRightSpeakerCommand.
    /// </summary>
    public RelayCommand PlaySoundOnRightSpeakerCommand { get; }

    /// <summary>
    /// Gets the SwapSpeakerPositionsCommand.
    /// </summary>
    public RelayCommand SwapSpeakerPositionsCommand { get; }

    /// <summary>
    /// Gets the top description text.
    /// </summary>
    public string TopDescriptionText { get => FeatureResources.PowerLinkChannelDescription; }

    /// <summary>
    /// Gets the other speaker.
    /// </summary>
    public string? OtherSpeaker
    {
        get => _otherSpeaker;
        set => Set(ref _otherSpeaker, value);
    }

    /// <summary>
    /// Gets the main speaker.
    /// </summary>
    public string? MainSpeaker
    {
        get => _mainSpeaker;
        set => Set(ref _mainSpeaker, value);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Throws if the setup parameters or their product are missing, so this page can only run
        // after a product has been set.
        _product = SetupConductor.Parameters?.Product ?? throw new ArgumentNullException("SetupConductor.Parameters.Product");
        _powerLinkLeft = SetupConductor.Parameters!.PowerLinkLeft;
        _powerLinkRight = SetupConductor.Parameters!.PowerLinkRight;

        // The labels come from the left and right items as read here; swapping later changes only
        // _isMainSpeakerOnLeft.
        MainSpeaker = _powerLinkLeft?.Type;
        OtherSpeaker = _powerLinkRight?.Type;

        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedUnloadAsync()
    {
        if (_product is not null)
        {
            await _product.Output.UpdateForceOnModeAsync(false);
        }
    }

    private void SwapSpeakerPositions()
    {
        _isMainSpeakerOnLeft = !_isMainSpeakerOnLeft;
    }

    private void PlaySoundOnLeftSpeaker()
    {
        // While the flag is true the left button plays pl1l; after one swap it plays pl1r instead.
        // The call is started without being awaited.
        string channelId = _isMainSpeakerOnLeft ? _leftId : _rightId;
        _ = _product?.Output.StartStopSoundForChannelAsync(channelId, true, false, false).RunNonBlocking();
    }

    private void PlaySoundOnRightSpeaker()
    {
        string channelId = _isMainSpeakerOnLeft ? _rightId : _leftId;
        _ = _product?.Output.StartStopSoundForChannelAsync(channelId, true, false, false).RunNonBlocking();
    }

    private async void Next()
    {
        using (PageLoader.CreateLoadingScope())
        {
            // Main and other are picked by the current flag: after one swap, the right item
            // becomes Main and the left item gets the Left role.
            var mainSpeaker = _isMainSpeakerOnLeft ? _powerLinkLeft : _powerLinkRight;
            var otherSpeaker = _isMainSpeakerOnLeft ? _powerLinkRight : _powerLinkLeft;

            // Roles are written only when the product has a speaker group and the parameters carry
            // a group id; otherwise nothing is saved, but the setup still advances.
            if (_product is { SpeakerGroup: { } } && SetupConductor.Parameters.SpeakerGroupId is string speakerGroupId)
            {
                List<SpeakerItem> speakerItems = [];
                if (mainSpeaker is not null)
                {
                    mainSpeaker.Role = SpeakerGroupMemberRole.Main;
                    speakerItems.Add(mainSpeaker);
                }

                if (otherSpeaker is not null)
                {
                    otherSpeaker.Role = SpeakerGroupMemberRole.Left;
                    speakerItems.Add(otherSpeaker);
                }

                // Only the items that are present are sent, so a missing side gives a one-item or
                // empty list.
                await _product.SpeakerGroup.UpdateSpeakerGroupItemListAsync(speakerGroupId, speakerItems);
            }

            // The next component is started without being awaited, so the loading scope closes as
            // soon as the call has begun.
            _ = SetupConductor.NextComponentAsync().RunNonBlocking();
        }
    }
}
