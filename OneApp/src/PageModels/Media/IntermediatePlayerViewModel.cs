/*
 * Adds a speaker volume value to the basic player model and keeps it in step with the player
 * manager whenever the volume-changed event fires. It reuses the base constructor, passing its
 * arguments in the order the base expects.
 */
using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Sound;
using OneApp.Interfaces;

namespace OneApp.PageModels.Media;

public abstract class IntermediatePlayerViewModel : BasicPlayerViewModel
{
    private RangeValue _speakerVolume;

    protected IntermediatePlayerViewModel(
        Lazy<IPlayerManager> playerManager,
        Lazy<IProductManager> productManager,
        Lazy<IProductsState> productState,
        Lazy<IAppManagers> appManagers,
        Lazy<ISheetManager> sheetManager)
        : base(playerManager, productManager, productState, sheetManager, appManagers)
    {
    }

    public RangeValue SpeakerVolume
    {
        get { return _speakerVolume; }
        // When Set reports no change, PropertyChanged is raised anyway, so bindings still refresh
        // when the player manager hands back a value the setter treats as equal.
        set
        {
            if (!Set(ref _speakerVolume, value, nameof(SpeakerVolume)))
            {
                RaisePropertyChanged(nameof(SpeakerVolume));
            }
        }
    }

    protected override void OnVolumeChanged(object sender, VolumeEventArgs eargArgs)
    {
        // The base call updates the mute flag first, and then the volume is read from the player
        // manager rather than taken from the event arguments.
        base.OnVolumeChanged(sender, eargArgs);
        SpeakerVolume = PlayerManager.Volume;
    }
}
