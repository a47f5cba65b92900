/*
 * Groups one instance of each media category factory so that callers reach them all through one
 * object built from the same services and managers. Each factory is created once in the
 * constructor and exposed read-only, so everyone using this instance shares the same factories and
 * whatever state they hold.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;

namespace OneApp.Factories.Media;
public class MediaCategoryFactories
{
    public MediaCategoryFactories(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, IMediaActionSheetManager mediaSheetManager)
    {
        // The brand-card, flex and misc factories take only the app services. The others also get
        // the managers and the music manager, and the suggested-tracks factory gets the action
        // sheet manager as well.
        ListFactory = new MediaListCategoryFactory(appServices, appManagers, musicManager);
        SuggestedTracksFactory = new MediaSuggestedTracksCategoryFactory(appServices, appManagers, musicManager, mediaSheetManager);
        FlexFactory = new MediaFlexCategoryFactory(appServices);
        FeaturedFactory = new MediaCategoryFeaturedFactory(appServices, appManagers, musicManager);
        HomeMediaFactory = new MediaCategoryHomeMediaFactory(appServices, appManagers, musicManager);
        BrandCardFactory = new MediaBrandCardCategoryFactory(appServices);
        MiscFactory = new MediaMiscCategoryFactory(appServices);
    }

    public MediaBrandCardCategoryFactory BrandCardFactory { get; }

    public MediaListCategoryFactory ListFactory { get; }

    public MediaSuggestedTracksCategoryFactory SuggestedTracksFactory { get; }

    public MediaFlexCategoryFactory FlexFactory { get; }

    public MediaCategoryFeaturedFactory FeaturedFactory { get; }

    public MediaCategoryHomeMediaFactory HomeMediaFactory { get; }

    public MediaMiscCategoryFactory MiscFactory { get; }
}
