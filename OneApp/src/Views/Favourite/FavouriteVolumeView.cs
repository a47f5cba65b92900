/*
 * A Grid with three fixed-height rows: a header, a switch cell for VolumeSwitchViewModel, and a
 * VolumeSlider for SliderViewModel, both taken from the sheet view model. Unlike the sound mode
 * view, it sets no BindingContext; the children get their view models directly.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Sliders;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Shared;
using OneApp.Strings;
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Favourite;

public class FavouriteVolumeView:Grid
{
    private readonly AtmosphereFavouriteSheetViewModel _viewModel;

    public FavouriteVolumeView(AtmosphereFavouriteSheetViewModel viewModel)
    {
        _viewModel = viewModel;

        SetupContainer();
        SetupHeader();
        SetupVolumeToggle();
        SetupVolumeSlider();
    }

    /// <summary>
    /// Runs first in the constructor so that the 52, 56 and 64 heights exist before children are
    /// placed in rows 0 to 2.
    /// </summary>
    private void SetupContainer()
    {
        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = 52 },
            new RowDefinition { Height = 56 },
            new RowDefinition { Height = 64 }
    };
    }

    private void SetupHeader()
    {
        var header = new SectionHeaderView
        {
            SubTitle = FeatureResources.GeneralVolume
        };
        this.AddWithSpan(header);
    }

    private void SetupVolumeToggle()
    {
        var cell = new SwitchActionCell(_viewModel.VolumeSwitchViewModel);
        this.AddWithSpan(cell, row: 1);
    }

    private void SetupVolumeSlider()
    {
        var slider = new VolumeSlider(_viewModel.SliderViewModel);
        this.AddWithSpan(slider, row: 2);
    }
}
