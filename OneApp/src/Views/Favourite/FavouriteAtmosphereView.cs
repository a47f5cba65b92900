/*
 * Stacks the three favourite-atmosphere sections (sound mode, listening position and volume) in a
 * grid of three auto-height rows with no spacing between them. Each section view gets the same
 * sheet view model, so they share its state. SetupContainer must run first because it creates the
 * row definitions that the index passed to each AddWithSpan call refers to.
 */
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Favourite;

public class FavouriteAtmosphereView : Grid
{
    private readonly AtmosphereFavouriteSheetViewModel _viewModel;

    public FavouriteAtmosphereView(AtmosphereFavouriteSheetViewModel viewModel)
    {
        _viewModel = viewModel;
        SetupContainer();
        SetupSoundModeView();
        SetupListeningPositionView();
        SetupVolumeView();
    }

    private void SetupContainer()
    {
        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Auto }
        };

        RowSpacing = 0;
    }

    private void SetupSoundModeView()
    {
        var soundModeView = new FavouriteSoundModeView(_viewModel);

        this.AddWithSpan(soundModeView, 0);
    }

    private void SetupListeningPositionView()
    {
        var listeningPositionView = new FavouriteListeningPositionView(_viewModel);

        this.AddWithSpan(listeningPositionView, 1);
    }

    private void SetupVolumeView()
    {
        var volumeView = new FavouriteVolumeView(_viewModel);

        this.AddWithSpan(volumeView, 2);
    }
}
