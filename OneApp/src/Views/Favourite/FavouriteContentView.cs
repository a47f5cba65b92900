/*
 * Builds the favourite sheet's content as a vertical stack of titled sections. Each section is a
 * header followed by a list bound to a collection on the sheet view model. The constructor adds an
 * optional section for the selected music provider, then My Stations, TV sources and product
 * items, in that order. The lists use BindableLayout, so their rows follow the bound collections
 * rather than being created once.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Product.Media;
using OneApp.Strings;
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Favourite;

public class FavouriteContentView : VerticalStackLayout
{
    private readonly AtmosphereFavouriteSheetViewModel _viewModel;

    public FavouriteContentView(AtmosphereFavouriteSheetViewModel viewModel)
    {
        _viewModel = viewModel;
        SetupContainer();
        SetupActiveMusicProvider();
        SetupMyStations();
        SetupSources();
        SetupOtherItems();
    }

    private void SetupActiveMusicProvider()
    {
        // Only Tidal and Deezer get a section; any other provider adds nothing here.
        switch (_viewModel.NewMusicManager.SelectedMusicProvider)
        {
            case MusicProviderTypesEnum.Tidal:
                SetupTidalMyCollection();
                break;

            case MusicProviderTypesEnum.Deezer:
                SetupDeezerPlaylists();
                break;
        }
    }

    /// <summary>
    /// The Deezer playlists section is added only when a Deezer account is configured, and that
    /// check runs once, during construction.
    /// </summary>
    private void SetupDeezerPlaylists()
    {
        if (_viewModel.AccountManager.IsDeezerConfigured)
        {
            var header = new SectionHeaderView
            {
                SubTitle = FeatureResources.DeezerMyPlaylists
            };

            var deezerMyCollectionList = new VerticalStackLayout();
            BindableLayout.SetItemTemplate(deezerMyCollectionList, new DataTemplate(typeof(CommandActionCell)));
            BindableLayout.SetItemsSource(deezerMyCollectionList, _viewModel.MyDeezerCollection);

            Children.Add(header);
            Children.Add(deezerMyCollectionList);
        }
    }

    /// <summary>
    /// This awaits the authentication check before adding any children. If the check does not
    /// finish at once, the constructor goes on to add the later sections first, so the Tidal header
    /// and list can end up below them. When the user is not authenticated, nothing is added.
    /// </summary>
    private async void SetupTidalMyCollection()
    {
        if (await _viewModel.TidalIdentity.IsAuthenticatedAsync())
        {
            var header = new SectionHeaderView
            {
                SubTitle = FeatureResources.TidalAtmosphereSectionTitle
            };

            var tidalMyCollectionList = new VerticalStackLayout();
            BindableLayout.SetItemTemplate(tidalMyCollectionList, new DataTemplate(typeof(CommandActionCell)));
            BindableLayout.SetItemsSource(tidalMyCollectionList, _viewModel.MyTidalCollection);

            Children.Add(header);
            Children.Add(tidalMyCollectionList);
        }
    }

    private void SetupContainer()
    {
        Spacing = 0;
    }

    private void SetupMyStations()
    {
        var header = new SectionHeaderView
        {
            SubTitle = FeatureResources.GeneralMyStations
        };

        var myStationList = new VerticalStackLayout();
        // Station and product rows use RadioActionCell, while provider and source rows use
        // CommandActionCell; the template decides how each bound item is drawn.
        BindableLayout.SetItemTemplate(myStationList, new DataTemplate(typeof(RadioActionCell)));
        BindableLayout.SetItemsSource(myStationList, _viewModel.MyStations);

        Children.Add(header);
        Children.Add(myStationList);
    }

    private void SetupSources()
    {
        var header = new SectionHeaderView
        {
            SubTitle = FeatureResources.GeneralTVSources
        };

        var sourceList = new VerticalStackLayout();
        BindableLayout.SetItemTemplate(sourceList, new DataTemplate(typeof(CommandActionCell)));
        BindableLayout.SetItemsSource(sourceList, _viewModel.MySources);

        Children.Add(header);
        Children.Add(sourceList);
    }

    private void SetupOtherItems()
    {
        var header = new SectionHeaderView
        {
            SubTitle = FeatureResources.GeneralProduct
        };

        var otherItemcList = new VerticalStackLayout();
        BindableLayout.SetItemTemplate(otherItemcList, new DataTemplate(typeof(RadioActionCell)));
        BindableLayout.SetItemsSource(otherItemcList, _viewModel.OtherItems);

        Children.Add(header);
        Children.Add(otherItemcList);
    }
}
