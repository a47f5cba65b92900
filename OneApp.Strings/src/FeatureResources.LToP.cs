/*
 * Exposes localized interface texts as static, read-only string properties. Each getter passes one
 * literal key to ResourceManager.GetString and returns the result unchanged. No field caches a
 * result, so each read does a fresh lookup and always reflects what that lookup yields at the
 * moment of the call. The properties are independent of one another, need no setup order, and are
 * reached directly as FeatureResources.Name. The keys here run from L to P, mostly in
 * case-insensitive alphabetical order.
 */
namespace OneApp.Strings {
    public static partial class FeatureResources {
        
        /// <summary>
        /// There is no backing field, so two reads of LocalMediaSongs make two GetString calls.
        /// Code that shows the same text for many list rows can read it once into a local and reuse
        /// that.
        /// </summary>
        public static string LocalMediaSongs {
            get {
                return ResourceManager.GetString("LocalMediaSongs");
            }
        }

        /// <summary>
        /// The key is a plain string literal, not nameof(LocalMusicDisplayName). Renaming the
        /// property with a refactoring tool leaves the key as it is, so the lookup still finds the
        /// same entry. Editing the literal instead changes which entry is read.
        /// </summary>
        public static string LocalMusicDisplayName {
            get {
                return ResourceManager.GetString("LocalMusicDisplayName");
            }
        }

        /// <summary>
        /// This property and LocalMusicTurnOffLockScreenWarning below are separate keys. Each one
        /// needs its own entry in the resource data, and neither lookup falls back to the other.
        /// </summary>
        public static string LocalMusicPermissionDisabled {
            get {
                return ResourceManager.GetString("LocalMusicPermissionDisabled");
            }
        }

        public static string LocalMusicTurnOffLockScreenWarning {
            get {
                return ResourceManager.GetString("LocalMusicTurnOffLockScreenWarning");
            }
        }

        /// <summary>
        /// Sixteen properties, down to LocationsUseHomesText, share the Locations prefix. The
        /// prefix is only part of each key string: nothing here groups them or loops over them, so
        /// each one is fetched on its own.
        /// </summary>
        public static string LocationsBluetoothCellText {
            get {
                return ResourceManager.GetString("LocationsBluetoothCellText");
            }
        }

        public static string LocationsCreatingHomesText {
            get {
                return ResourceManager.GetString("LocationsCreatingHomesText");
            }
        }

        public static string LocationsDefaultRoomText {
            get {
                return ResourceManager.GetString("LocationsDefaultRoomText");
            }
        }

        /// <summary>
        /// LocationsDisableHomesText and LocationsEnableHomesText further down are two keys, not
        /// one text with a flag. A caller that toggles between the states has to read the matching
        /// property itself.
        /// </summary>
        public static string LocationsDisableHomesText {
            get {
                return ResourceManager.GetString("LocationsDisableHomesText");
            }
        }

        public static string LocationsEditHomesText {
            get {
                return ResourceManager.GetString("LocationsEditHomesText");
            }
        }

        /// <summary>
        /// LocationsEnableDescription has no Homes in its key, unlike its neighbours. A lookup sees
        /// the exact literal only, so the text must be stored under this shorter name.
        /// </summary>
        public static string LocationsEnableDescription {
            get {
                return ResourceManager.GetString("LocationsEnableDescription");
            }
        }

        public static string LocationsEnableHomesText {
            get {
                return ResourceManager.GetString("LocationsEnableHomesText");
            }
        }

        /// <summary>
        /// The key repeats Locations both at the start and at the end, exactly as the property name
        /// does. Both places must be copied exactly for the lookup to find its entry.
        /// </summary>
        public static string LocationsGoToSettingsToTurnOnLocations {
            get {
                return ResourceManager.GetString("LocationsGoToSettingsToTurnOnLocations");
            }
        }

        public static string LocationsHomesBetaText {
            get {
                return ResourceManager.GetString("LocationsHomesBetaText");
            }
        }

        /// <summary>
        /// Description and Label are two keys that share the LocationsHomesIntroduction stem.
        /// Changing the stored text for one leaves the other as it was.
        /// </summary>
        public static string LocationsHomesIntroductionDescription {
            get {
                return ResourceManager.GetString("LocationsHomesIntroductionDescription");
            }
        }

        public static string LocationsHomesIntroductionLabel {
            get {
                return ResourceManager.GetString("LocationsHomesIntroductionLabel");
            }
        }

        public static string LocationsHomesText {
            get {
                return ResourceManager.GetString("LocationsHomesText");
            }
        }

        public static string LocationsProductsInThisHomeText {
            get {
                return ResourceManager.GetString("LocationsProductsInThisHomeText");
            }
        }

        public static string LocationsRemoveHomesWarningText {
            get {
                return ResourceManager.GetString("LocationsRemoveHomesWarningText");
            }
        }

        /// <summary>
        /// LocationsText is the bare prefix plus Text. It is a key of its own, not a parent that
        /// the longer Locations keys derive their values from.
        /// </summary>
        public static string LocationsText {
            get {
                return ResourceManager.GetString("LocationsText");
            }
        }

        public static string LocationsUseHomesText {
            get {
                return ResourceManager.GetString("LocationsUseHomesText");
            }
        }

        /// <summary>
        /// The key holds the mixed-case form Itunes. Keep that casing when you add the entry to
        /// another language's resource data, so the same literal is looked up in every language.
        /// </summary>
        public static string LockScreenItunesLibraryInformation {
            get {
                return ResourceManager.GetString("LockScreenItunesLibraryInformation");
            }
        }

        /// <summary>
        /// The getter returns whatever text is stored under LogoLight, as a string. It does no
        /// parsing, loading or conversion of that value.
        /// </summary>
        public static string LogoLight {
            get {
                return ResourceManager.GetString("LogoLight");
            }
        }

        /// <summary>
        /// The key opens with three capitals, MACLabel. Copy it exactly as written when you add or
        /// rename the stored entry.
        /// </summary>
        public static string MACLabel {
            get {
                return ResourceManager.GetString("MACLabel");
            }
        }

        /// <summary>
        /// Message and Title for the same case are two keys, read independently. A dialog that
        /// shows both makes two lookups.
        /// </summary>
        public static string MailComposerNoClientInstalledMessage {
            get {
                return ResourceManager.GetString("MailComposerNoClientInstalledMessage");
            }
        }

        public static string MailComposerNoClientInstalledTitle {
            get {
                return ResourceManager.GetString("MailComposerNoClientInstalledTitle");
            }
        }

        /// <summary>
        /// MakeDefaultPosition is a single key with no arguments. Any value that the shown text
        /// should include is not supplied by this getter.
        /// </summary>
        public static string MakeDefaultPosition {
            get {
                return ResourceManager.GetString("MakeDefaultPosition");
            }
        }

        public static string MarqueeShowAllButtonTitle {
            get {
                return ResourceManager.GetString("MarqueeShowAllButtonTitle");
            }
        }

        /// <summary>
        /// The key is a full phrase rather than a short code. Its length has no effect here,
        /// because the getter only forwards it.
        /// </summary>
        public static string MaximumNumberOfConnectedDevicesReached {
            get {
                return ResourceManager.GetString("MaximumNumberOfConnectedDevicesReached");
            }
        }

        /// <summary>
        /// Four keys start with MeasureSpeakerDistances. The longer ones extend the shortest, but
        /// each is looked up separately. For example, reading MeasureSpeakerDistancesAndInputMeta
        /// never returns the text of MeasureSpeakerDistancesAndInput, even when the two entries
        /// hold the same text.
        /// </summary>
        public static string MeasureSpeakerDistances {
            get {
                return ResourceManager.GetString("MeasureSpeakerDistances");
            }
        }

        public static string MeasureSpeakerDistancesAndInput {
            get {
                return ResourceManager.GetString("MeasureSpeakerDistancesAndInput");
            }
        }

        public static string MeasureSpeakerDistancesAndInputMeta {
            get {
                return ResourceManager.GetString("MeasureSpeakerDistancesAndInputMeta");
            }
        }

        public static string MeasureSpeakerDistancesDescription {
            get {
                return ResourceManager.GetString("MeasureSpeakerDistancesDescription");
            }
        }

        /// <summary>
        /// MediaActionAddedToCollection and MediaActionAddToCollection differ only in the letters
        /// "ed". They are distinct entries, so a call site that picks the wrong one compiles and
        /// runs but shows the other text.
        /// </summary>
        public static string MediaActionAddedToCollection {
            get {
                return ResourceManager.GetString("MediaActionAddedToCollection");
            }
        }

        public static string MediaActionAddToCollection {
            get {
                return ResourceManager.GetString("MediaActionAddToCollection");
            }
        }

        /// <summary>
        /// The remove action has only this one key, with no past-tense twin like the add action's
        /// "Added" key. A caller wanting a confirmation text after removal must take it from
        /// another property.
        /// </summary>
        public static string MediaActionRemoveFromCollection {
            get {
                return ResourceManager.GetString("MediaActionRemoveFromCollection");
            }
        }

        public static string MediaAndCallsTitle {
            get {
                return ResourceManager.GetString("MediaAndCallsTitle");
            }
        }

        /// <summary>
        /// The key names a search-bar placeholder. The getter returns only the stored text and does
        /// not attach it to any control.
        /// </summary>
        public static string MediaListSeeMoreSearchBarPlaceholderFilter {
            get {
                return ResourceManager.GetString("MediaListSeeMoreSearchBarPlaceholderFilter");
            }
        }

        /// <summary>
        /// Four media-player notification keys follow, for Next, Pause, Play and Previous. Each
        /// control label is its own lookup.
        /// </summary>
        public static string MediaPlayerNotificationNext {
            get {
                return ResourceManager.GetString("MediaPlayerNotificationNext");
            }
        }

        public static string MediaPlayerNotificationPause {
            get {
                return ResourceManager.GetString("MediaPlayerNotificationPause");
            }
        }

        public static string MediaPlayerNotificationPlay {
            get {
                return ResourceManager.GetString("MediaPlayerNotificationPlay");
            }
        }

        public static string MediaPlayerNotificationPrevious {
            get {
                return ResourceManager.GetString("MediaPlayerNotificationPrevious");
            }
        }

        /// <summary>
        /// The key belongs to the MediaSeeMore family that also holds
        /// MediaListSeeMoreSearchBarPlaceholderFilter above. Their prefixes differ (MediaSeeMore
        /// against MediaListSeeMore), so both literals must be copied exactly.
        /// </summary>
        public static string MediaSeeMorePageSortingTitle {
            get {
                return ResourceManager.GetString("MediaSeeMorePageSortingTitle");
            }
        }

        /// <summary>
        /// Menu is a one-word key in the same flat key space as every longer name. It must not be
        /// confused with the Menu-prefixed keys that follow, which are separate entries.
        /// </summary>
        public static string Menu {
            get {
                return ResourceManager.GetString("Menu");
            }
        }

        /// <summary>
        /// MenuDeletePlayQueue is the whole of the next key's name minus the word Item. They read
        /// different entries, one for the queue and one for a single item.
        /// </summary>
        public static string MenuDeletePlayQueue {
            get {
                return ResourceManager.GetString("MenuDeletePlayQueue");
            }
        }

        public static string MenuDeletePlayQueueItem {
            get {
                return ResourceManager.GetString("MenuDeletePlayQueueItem");
            }
        }

        /// <summary>
        /// MenuDeveloperTitle and MenuJukeboxTitle further down both end in Title. That suffix is
        /// part of the key, so lookups without it would miss.
        /// </summary>
        public static string MenuDeveloperTitle {
            get {
                return ResourceManager.GetString("MenuDeveloperTitle");
            }
        }

        public static string MenuGoToArtist {
            get {
                return ResourceManager.GetString("MenuGoToArtist");
            }
        }

        public static string MenuIconTextFavorite {
            get {
                return ResourceManager.GetString("MenuIconTextFavorite");
            }
        }

        /// <summary>
        /// Add and remove favourites are paired keys, and the caller chooses which one to read.
        /// Neither getter checks any favourite state.
        /// </summary>
        public static string MenuItemAddToFavorites {
            get {
                return ResourceManager.GetString("MenuItemAddToFavorites");
            }
        }

        public static string MenuItemRemoveFromFavorites {
            get {
                return ResourceManager.GetString("MenuItemRemoveFromFavorites");
            }
        }

        public static string MenuJukeboxTitle {
            get {
                return ResourceManager.GetString("MenuJukeboxTitle");
            }
        }

        /// <summary>
        /// Four MenuSortBy keys follow, one per sort order. No getter takes the order as a
        /// parameter, so adding a fifth order means adding both a property and an entry.
        /// </summary>
        public static string MenuSortByAlbum {
            get {
                return ResourceManager.GetString("MenuSortByAlbum");
            }
        }

        public static string MenuSortByArtist {
            get {
                return ResourceManager.GetString("MenuSortByArtist");
            }
        }

        public static string MenuSortByTimeAdded {
            get {
                return ResourceManager.GetString("MenuSortByTimeAdded");
            }
        }

        public static string MenuSortByTitle {
            get {
                return ResourceManager.GetString("MenuSortByTitle");
            }
        }

        /// <summary>
        /// MenuSupportGeneral is a standalone key with no siblings in this range.
        /// </summary>
        public static string MenuSupportGeneral {
            get {
                return ResourceManager.GetString("MenuSupportGeneral");
            }
        }

        /// <summary>
        /// The property name and the key have the same spelling, letter for letter. A change to
        /// either must be made together with the resource entry, or the lookup reads a different
        /// key than the data holds.
        /// </summary>
        public static string MigrationStatusMutipleMatchesTitle {
            get {
                return ResourceManager.GetString("MigrationStatusMutipleMatchesTitle");
            }
        }

        /// <summary>
        /// This pairs with the key above as a status title. The two are fetched separately, and
        /// each has to exist in the resource data.
        /// </summary>
        public static string MigrationStatusNoMatchTitle {
            get {
                return ResourceManager.GetString("MigrationStatusNoMatchTitle");
            }
        }

        /// <summary>
        /// Minute, Minutes, MinutesMinimal and MinutesShort are four separate entries. The getters
        /// take no count and do no pluralising or abbreviating, so picking the form that suits a
        /// number happens wherever the value is used.
        /// </summary>
        public static string Minute {
            get {
                return ResourceManager.GetString("Minute");
            }
        }

        public static string Minutes {
            get {
                return ResourceManager.GetString("Minutes");
            }
        }

        public static string MinutesMinimal {
            get {
                return ResourceManager.GetString("MinutesMinimal");
            }
        }

        public static string MinutesShort {
            get {
                return ResourceManager.GetString("MinutesShort");
            }
        }

        /// <summary>
        /// ModeLabel is a single generic label key, returned as stored.
        /// </summary>
        public static string ModeLabel {
            get {
                return ResourceManager.GetString("ModeLabel");
            }
        }

        /// <summary>
        /// The Additional key extends ModularSetupDescription but is its own entry. Reading one
        /// never concatenates the other.
        /// </summary>
        public static string ModularSetupDescription {
            get {
                return ResourceManager.GetString("ModularSetupDescription");
            }
        }

        public static string ModularSetupDescriptionAdditional {
            get {
                return ResourceManager.GetString("ModularSetupDescriptionAdditional");
            }
        }

        /// <summary>
        /// The getter has no pairing logic. It only supplies the stored description.
        /// </summary>
        public static string MoreDevicesPairingDescription {
            get {
                return ResourceManager.GetString("MoreDevicesPairingDescription");
            }
        }

        /// <summary>
        /// The key uses the spelling Motorised. Keep it exactly, both here and in the wall-mount
        /// key below, since lookups compare the literal as written.
        /// </summary>
        public static string MotorisedFloorStand {
            get {
                return ResourceManager.GetString("MotorisedFloorStand");
            }
        }

        public static string MotorisedWallMount {
            get {
                return ResourceManager.GetString("MotorisedWallMount");
            }
        }

        /// <summary>
        /// The getter forwards the key MozartJoinTutorialBody exactly as written. Nothing here
        /// relates it to any other key.
        /// </summary>
        public static string MozartJoinTutorialBody {
            get {
                return ResourceManager.GetString("MozartJoinTutorialBody");
            }
        }

        /// <summary>
        /// The key names a latency description but carries no value. Any latency figure shown to
        /// the user is not provided by this getter.
        /// </summary>
        public static string MultiroomLatencyDescription {
            get {
                return ResourceManager.GetString("MultiroomLatencyDescription");
            }
        }

        /// <summary>
        /// MusicConfigurationHeader ends with Header, while the ten keys that follow begin with
        /// MusicHeader. Word order differs, so the two literals are not interchangeable.
        /// </summary>
        public static string MusicConfigurationHeader {
            get {
                return ResourceManager.GetString("MusicConfigurationHeader");
            }
        }

        /// <summary>
        /// Ten MusicHeader keys follow, each for one list section. They are independent entries
        /// with no shared base text.
        /// </summary>
        public static string MusicHeaderChartPlaylists {
            get {
                return ResourceManager.GetString("MusicHeaderChartPlaylists");
            }
        }

        public static string MusicHeaderChartTracks {
            get {
                return ResourceManager.GetString("MusicHeaderChartTracks");
            }
        }

        public static string MusicHeaderEditorialPicks {
            get {
                return ResourceManager.GetString("MusicHeaderEditorialPicks");
            }
        }

        public static string MusicHeaderFavoriteAlbums {
            get {
                return ResourceManager.GetString("MusicHeaderFavoriteAlbums");
            }
        }

        public static string MusicHeaderFavoriteArtists {
            get {
                return ResourceManager.GetString("MusicHeaderFavoriteArtists");
            }
        }

        /// <summary>
        /// This key embeds a service name among the otherwise generic MusicHeaderFavorite keys. It
        /// is still just a literal passed through unchanged.
        /// </summary>
        public static string MusicHeaderFavoriteDeezerRadioStations {
            get {
                return ResourceManager.GetString("MusicHeaderFavoriteDeezerRadioStations");
            }
        }

        public static string MusicHeaderFavoritePlaylists {
            get {
                return ResourceManager.GetString("MusicHeaderFavoritePlaylists");
            }
        }

        public static string MusicHeaderFavoriteTracks {
            get {
                return ResourceManager.GetString("MusicHeaderFavoriteTracks");
            }
        }

        public static string MusicHeaderRecommendedArtists {
            get {
                return ResourceManager.GetString("MusicHeaderRecommendedArtists");
            }
        }

        public static string MusicHeaderRecommendedPlaylists {
            get {
                return ResourceManager.GetString("MusicHeaderRecommendedPlaylists");
            }
        }

        /// <summary>
        /// Body and Title for the in-setup music prompt are two lookups. A screen showing both must
        /// read both properties.
        /// </summary>
        public static string MusicInSetupBodyText {
            get {
                return ResourceManager.GetString("MusicInSetupBodyText");
            }
        }

        public static string MusicInSetupTitle {
            get {
                return ResourceManager.GetString("MusicInSetupTitle");
            }
        }

        /// <summary>
        /// The key includes Dlna in mixed case. Copy it exactly, as the lookup uses the literal as
        /// written.
        /// </summary>
        public static string MusicOnlyDlnaSearchLabel {
            get {
                return ResourceManager.GetString("MusicOnlyDlnaSearchLabel");
            }
        }

        /// <summary>
        /// MusicSettingsPageStreamingService and MusicSettingsTitle share a stem but not a value.
        /// Each is fetched on its own.
        /// </summary>
        public static string MusicSettingsPageStreamingService {
            get {
                return ResourceManager.GetString("MusicSettingsPageStreamingService");
            }
        }

        public static string MusicSettingsTitle {
            get {
                return ResourceManager.GetString("MusicSettingsTitle");
            }
        }

        /// <summary>
        /// Four MusicViewNotification keys cover a description, a header and two button texts. The
        /// getter does not decide which button appears.
        /// </summary>
        public static string MusicViewNotificationDesc {
            get {
                return ResourceManager.GetString("MusicViewNotificationDesc");
            }
        }

        public static string MusicViewNotificationHeader {
            get {
                return ResourceManager.GetString("MusicViewNotificationHeader");
            }
        }

        public static string MusicViewNotificationReactivateDeezerButton {
            get {
                return ResourceManager.GetString("MusicViewNotificationReactivateDeezerButton");
            }
        }

        public static string MusicViewNotificationTryForFreeButton {
            get {
                return ResourceManager.GetString("MusicViewNotificationTryForFreeButton");
            }
        }

        /// <summary>
        /// MyCollectionTitle, MyJukeboxesTitle and MyStationsNoneSaved are unrelated entries that
        /// sort together only by their My prefix.
        /// </summary>
        public static string MyCollectionTitle {
            get {
                return ResourceManager.GetString("MyCollectionTitle");
            }
        }

        public static string MyJukeboxesTitle {
            get {
                return ResourceManager.GetString("MyJukeboxesTitle");
            }
        }

        public static string MyStationsNoneSaved {
            get {
                return ResourceManager.GetString("MyStationsNoneSaved");
            }
        }

        /// <summary>
        /// The key is a full sentence-like name. The getter simply forwards it, as it does for
        /// every other key.
        /// </summary>
        public static string NavigateBackToThirdPartyLoginCodes {
            get {
                return ResourceManager.GetString("NavigateBackToThirdPartyLoginCodes");
            }
        }

        /// <summary>
        /// The Increase key is declared before Decrease, so the listing is not strictly
        /// alphabetical here. Declaration order has no effect, because each getter looks up its own
        /// key.
        /// </summary>
        public static string NearTapANCIncreaseDescription {
            get {
                return ResourceManager.GetString("NearTapANCIncreaseDescription");
            }
        }

        public static string NearTapANCDecreaseDescription {
            get {
                return ResourceManager.GetString("NearTapANCDecreaseDescription");
            }
        }

        /// <summary>
        /// Nine NearTap keys follow, including separate Left and Right labels. Direction is a
        /// different key, not a parameter.
        /// </summary>
        public static string NearTapAreaTitle {
            get {
                return ResourceManager.GetString("NearTapAreaTitle");
            }
        }

        public static string NearTapLeft {
            get {
                return ResourceManager.GetString("NearTapLeft");
            }
        }

        public static string NearTapRight {
            get {
                return ResourceManager.GetString("NearTapRight");
            }
        }

        public static string NearTapTitle {
            get {
                return ResourceManager.GetString("NearTapTitle");
            }
        }

        /// <summary>
        /// Description, Note and PopupDescription for NearTap volume control are three entries. A
        /// view that shows a popup plus an inline note reads two of them separately.
        /// </summary>
        public static string NearTapVolumeControlDescription {
            get {
                return ResourceManager.GetString("NearTapVolumeControlDescription");
            }
        }

        public static string NearTapVolumeControlNote {
            get {
                return ResourceManager.GetString("NearTapVolumeControlNote");
            }
        }

        public static string NearTapVolumeControlPopupDescription {
            get {
                return ResourceManager.GetString("NearTapVolumeControlPopupDescription");
            }
        }

        /// <summary>
        /// NetRadioBrowse and NetRadioBrowseTitle differ only by the suffix Title. Each must exist
        /// on its own in the resource data.
        /// </summary>
        public static string NetRadioBrowse {
            get {
                return ResourceManager.GetString("NetRadioBrowse");
            }
        }

        public static string NetRadioBrowseTitle {
            get {
                return ResourceManager.GetString("NetRadioBrowseTitle");
            }
        }

        /// <summary>
        /// Favourite here uses that spelling, while the MusicHeader keys above use Favorite. Each
        /// key must be typed with the spelling it already has, or the lookup misses.
        /// </summary>
        public static string NetRadioEditFavourite {
            get {
                return ResourceManager.GetString("NetRadioEditFavourite");
            }
        }

        public static string NetRadioExplore {
            get {
                return ResourceManager.GetString("NetRadioExplore");
            }
        }

        /// <summary>
        /// The three NetRadioExplore keys that follow split by genre, language and location. There
        /// is no generic explore-by text taking a category.
        /// </summary>
        public static string NetRadioExploreGenre {
            get {
                return ResourceManager.GetString("NetRadioExploreGenre");
            }
        }

        public static string NetRadioExploreLanguage {
            get {
                return ResourceManager.GetString("NetRadioExploreLanguage");
            }
        }

        public static string NetRadioExploreLocation {
            get {
                return ResourceManager.GetString("NetRadioExploreLocation");
            }
        }

        public static string NetRadioFavourites {
            get {
                return ResourceManager.GetString("NetRadioFavourites");
            }
        }

        /// <summary>
        /// NetRadioGoogleNote and NetRadioSpotifyNote further down are separate notes. Neither
        /// getter checks which service is in use.
        /// </summary>
        public static string NetRadioGoogleNote {
            get {
                return ResourceManager.GetString("NetRadioGoogleNote");
            }
        }

        public static string NetRadioItemAddToMyStations {
            get {
                return ResourceManager.GetString("NetRadioItemAddToMyStations");
            }
        }

        /// <summary>
        /// The key names an action on a preset. The getter does not read or write any preset.
        /// </summary>
        public static string NetRadioItemAssignToPreset {
            get {
                return ResourceManager.GetString("NetRadioItemAssignToPreset");
            }
        }

        public static string NetRadioItemPlayNow {
            get {
                return ResourceManager.GetString("NetRadioItemPlayNow");
            }
        }

        /// <summary>
        /// Netradio is written with a lowercase r in both the property name and the key, unlike the
        /// NetRadio keys around it. Changing the casing on only one side would change which entry
        /// is read.
        /// </summary>
        public static string NetradioItemPresetOverrideFailed {
            get {
                return ResourceManager.GetString("NetradioItemPresetOverrideFailed");
            }
        }

        public static string NetradioItemPresetOverwritten {
            get {
                return ResourceManager.GetString("NetradioItemPresetOverwritten");
            }
        }

        public static string NetRadioItemRemoveFromMyStations {
            get {
                return ResourceManager.GetString("NetRadioItemRemoveFromMyStations");
            }
        }

        /// <summary>
        /// Add and remove notifications for My Stations sit apart in this listing, but they are
        /// paired keys. Each is read on its own.
        /// </summary>
        public static string NetRadioNotificationAddMyStations {
            get {
                return ResourceManager.GetString("NetRadioNotificationAddMyStations");
            }
        }

        /// <summary>
        /// Three failure notifications follow for add, play and remove. The CountryUnavailable key
        /// is a separate, more specific play failure, not a formatted variant of the general one.
        /// </summary>
        public static string NetRadioNotificationFailedToAddToFavourites {
            get {
                return ResourceManager.GetString("NetRadioNotificationFailedToAddToFavourites");
            }
        }

        public static string NetRadioNotificationFailedToPlay {
            get {
                return ResourceManager.GetString("NetRadioNotificationFailedToPlay");
            }
        }

        public static string NetRadioNotificationFailedToPlayCountryUnavailable {
            get {
                return ResourceManager.GetString("NetRadioNotificationFailedToPlayCountryUnavailable");
            }
        }

        public static string NetRadioNotificationFailedToRemoveFromFavourites {
            get {
                return ResourceManager.GetString("NetRadioNotificationFailedToRemoveFromFavourites");
            }
        }

        public static string NetRadioNotificationRemoveMyStations {
            get {
                return ResourceManager.GetString("NetRadioNotificationRemoveMyStations");
            }
        }

        public static string NetRadioNotificationStartPlay {
            get {
                return ResourceManager.GetString("NetRadioNotificationStartPlay");
            }
        }

        public static string NetRadioSpotifyNote {
            get {
                return ResourceManager.GetString("NetRadioSpotifyNote");
            }
        }

        /// <summary>
        /// NetRadioTabTitle closes the NetRadio group. Like every getter here, it returns the
        /// stored text as is.
        /// </summary>
        public static string NetRadioTabTitle {
            get {
                return ResourceManager.GetString("NetRadioTabTitle");
            }
        }

        /// <summary>
        /// NetworkInfoLabel and NetworkLabel are distinct keys despite the shared start.
        /// </summary>
        public static string NetworkInfoLabel {
            get {
                return ResourceManager.GetString("NetworkInfoLabel");
            }
        }

        public static string NetworkLabel {
            get {
                return ResourceManager.GetString("NetworkLabel");
            }
        }

        /// <summary>
        /// The getter supplies a fixed text and does not detect any language installation.
        /// </summary>
        public static string NewLanguageInstalled {
            get {
                return ResourceManager.GetString("NewLanguageInstalled");
            }
        }

        public static string NewUserValidityLabel {
            get {
                return ResourceManager.GetString("NewUserValidityLabel");
            }
        }

        /// <summary>
        /// The key embeds a service name. It is still only a literal passed through unchanged.
        /// </summary>
        public static string NoActiveTidalSubscriptionTitle {
            get {
                return ResourceManager.GetString("NoActiveTidalSubscriptionTitle");
            }
        }

        public static string NoJukeboxesBody {
            get {
                return ResourceManager.GetString("NoJukeboxesBody");
            }
        }

        /// <summary>
        /// NoPanicLogsAvailable is an empty-state text. The getter does no check for logs itself.
        /// </summary>
        public static string NoPanicLogsAvailable {
            get {
                return ResourceManager.GetString("NoPanicLogsAvailable");
            }
        }

        /// <summary>
        /// NoProductSelectedText and NoProductsSelected further down differ in plural and suffix.
        /// They are separate entries, so each call site must name the one it needs.
        /// </summary>
        public static string NoProductSelectedText {
            get {
                return ResourceManager.GetString("NoProductSelectedText");
            }
        }

        /// <summary>
        /// Four NoProductsHomeView keys follow. BodyTextWelcome and TextViewWelcome both end in
        /// Welcome but are different entries and can hold different text.
        /// </summary>
        public static string NoProductsHomeViewBodyTextWelcome {
            get {
                return ResourceManager.GetString("NoProductsHomeViewBodyTextWelcome");
            }
        }

        public static string NoProductsHomeViewButtonAddProduct {
            get {
                return ResourceManager.GetString("NoProductsHomeViewButtonAddProduct");
            }
        }

        public static string NoProductsHomeViewLabelBody {
            get {
                return ResourceManager.GetString("NoProductsHomeViewLabelBody");
            }
        }

        public static string NoProductsHomeViewTextViewWelcome {
            get {
                return ResourceManager.GetString("NoProductsHomeViewTextViewWelcome");
            }
        }

        public static string NoProductsSelected {
            get {
                return ResourceManager.GetString("NoProductsSelected");
            }
        }

        public static string NoSupportContent {
            get {
                return ResourceManager.GetString("NoSupportContent");
            }
        }

        /// <summary>
        /// NotAvailable and NotAvailableTrack are a general and a specific text. Reading the
        /// specific one never falls back to the general one.
        /// </summary>
        public static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable");
            }
        }

        public static string NotAvailableTrack {
            get {
                return ResourceManager.GetString("NotAvailableTrack");
            }
        }

        /// <summary>
        /// The Deezer notification has a separate ActionText key. A notification with a button
        /// needs two lookups.
        /// </summary>
        public static string NotificationAccountManagerNoDeezer {
            get {
                return ResourceManager.GetString("NotificationAccountManagerNoDeezer");
            }
        }

        public static string NotificationAccountManagerNoDeezerActionText {
            get {
                return ResourceManager.GetString("NotificationAccountManagerNoDeezerActionText");
            }
        }

        public static string NotificationAccountManagerNoTuneIn {
            get {
                return ResourceManager.GetString("NotificationAccountManagerNoTuneIn");
            }
        }

        public static string NotificationCannotPlayOnSelectedProduct {
            get {
                return ResourceManager.GetString("NotificationCannotPlayOnSelectedProduct");
            }
        }

        /// <summary>
        /// Empty-view Subtitle and Title are paired keys read separately.
        /// </summary>
        public static string NotificationEmptyViewSubtitle {
            get {
                return ResourceManager.GetString("NotificationEmptyViewSubtitle");
            }
        }

        public static string NotificationEmptyViewTitle {
            get {
                return ResourceManager.GetString("NotificationEmptyViewTitle");
            }
        }

        public static string NotificationFavoriteAdded {
            get {
                return ResourceManager.GetString("NotificationFavoriteAdded");
            }
        }

        public static string NotificationFavoriteRemoved {
            get {
                return ResourceManager.GetString("NotificationFavoriteRemoved");
            }
        }

        /// <summary>
        /// Three network-service keys cover no internet, no network and no Wi-Fi. The getters do
        /// not test connectivity.
        /// </summary>
        public static string NotificationNetworkServiceNoInternet {
            get {
                return ResourceManager.GetString("NotificationNetworkServiceNoInternet");
            }
        }

        public static string NotificationNetworkServiceNoNetwork {
            get {
                return ResourceManager.GetString("NotificationNetworkServiceNoNetwork");
            }
        }

        public static string NotificationNetworkServiceNoWifi {
            get {
                return ResourceManager.GetString("NotificationNetworkServiceNoWifi");
            }
        }

        /// <summary>
        /// Five PlayQueue notification keys follow. The Limit text takes no number from this
        /// getter, so any limit value is not supplied here.
        /// </summary>
        public static string NotificationPlayQueueAdded {
            get {
                return ResourceManager.GetString("NotificationPlayQueueAdded");
            }
        }

        public static string NotificationPlayQueueCannotDelete {
            get {
                return ResourceManager.GetString("NotificationPlayQueueCannotDelete");
            }
        }

        public static string NotificationPlayQueueItemRemoved {
            get {
                return ResourceManager.GetString("NotificationPlayQueueItemRemoved");
            }
        }

        public static string NotificationPlayQueueLimit {
            get {
                return ResourceManager.GetString("NotificationPlayQueueLimit");
            }
        }

        public static string NotificationPlayQueueNotSupported {
            get {
                return ResourceManager.GetString("NotificationPlayQueueNotSupported");
            }
        }

        public static string NotificationStartRadio {
            get {
                return ResourceManager.GetString("NotificationStartRadio");
            }
        }

        public static string NotificationTitle {
            get {
                return ResourceManager.GetString("NotificationTitle");
            }
        }

        /// <summary>
        /// NotSupportedAction follows the Notification keys, which matches case-insensitive
        /// ordering (i before s). Position still has no effect on the lookup.
        /// </summary>
        public static string NotSupportedAction {
            get {
                return ResourceManager.GetString("NotSupportedAction");
            }
        }

        public static string OfflineLabelCurrentlyOffline {
            get {
                return ResourceManager.GetString("OfflineLabelCurrentlyOffline");
            }
        }

        /// <summary>
        /// The OneTouch group mostly forms a grid of five choices (Alarm, LastPlayedSong,
        /// RemoteControl, ToneTouch, Voice), each with a base key, an Information key and an
        /// InformationShakeAndTap key. OneTouchChoiceNone is the exception, with only its base key.
        /// </summary>
        public static string OneTouchAcceptAlarmWarning {
            get {
                return ResourceManager.GetString("OneTouchAcceptAlarmWarning");
            }
        }

        /// <summary>
        /// For the Voice choice, the shake-and-tap detail is read from
        /// OneTouchChoiceVoiceInformationShakeAndTap, and the plain detail from
        /// OneTouchChoiceVoiceInformation. Alarm follows the same three-key pattern starting here.
        /// </summary>
        public static string OneTouchChoiceAlarm {
            get {
                return ResourceManager.GetString("OneTouchChoiceAlarm");
            }
        }

        public static string OneTouchChoiceAlarmInformation {
            get {
                return ResourceManager.GetString("OneTouchChoiceAlarmInformation");
            }
        }

        public static string OneTouchChoiceAlarmInformationShakeAndTap {
            get {
                return ResourceManager.GetString("OneTouchChoiceAlarmInformationShakeAndTap");
            }
        }

        public static string OneTouchChoiceLastPlayedSong {
            get {
                return ResourceManager.GetString("OneTouchChoiceLastPlayedSong");
            }
        }

        public static string OneTouchChoiceLastPlayedSongInformation {
            get {
                return ResourceManager.GetString("OneTouchChoiceLastPlayedSongInformation");
            }
        }

        public static string OneTouchChoiceLastPlayedSongInformationShakeAndTap {
            get {
                return ResourceManager.GetString("OneTouchChoiceLastPlayedSongInformationShakeAndTap");
            }
        }

        /// <summary>
        /// OneTouchChoiceNone has no Information keys. Code that pairs each choice with its detail
        /// text must treat None separately.
        /// </summary>
        public static string OneTouchChoiceNone {
            get {
                return ResourceManager.GetString("OneTouchChoiceNone");
            }
        }

        public static string OneTouchChoiceRemoteControl {
            get {
                return ResourceManager.GetString("OneTouchChoiceRemoteControl");
            }
        }

        public static string OneTouchChoiceRemoteControlInformation {
            get {
                return ResourceManager.GetString("OneTouchChoiceRemoteControlInformation");
            }
        }

        public static string OneTouchChoiceRemoteControlInformationShakeAndTap {
            get {
                return ResourceManager.GetString("OneTouchChoiceRemoteControlInformationShakeAndTap");
            }
        }

        /// <summary>
        /// ToneTouch repeats the Touch part of the OneTouch prefix. Copy the whole literal exactly
        /// to find the entry.
        /// </summary>
        public static string OneTouchChoiceToneTouch {
            get {
                return ResourceManager.GetString("OneTouchChoiceToneTouch");
            }
        }

        public static string OneTouchChoiceToneTouchInformation {
            get {
                return ResourceManager.GetString("OneTouchChoiceToneTouchInformation");
            }
        }

        public static string OneTouchChoiceToneTouchInformationShakeAndTap {
            get {
                return ResourceManager.GetString("OneTouchChoiceToneTouchInformationShakeAndTap");
            }
        }

        public static string OneTouchChoiceVoice {
            get {
                return ResourceManager.GetString("OneTouchChoiceVoice");
            }
        }

        public static string OneTouchChoiceVoiceInformation {
            get {
                return ResourceManager.GetString("OneTouchChoiceVoiceInformation");
            }
        }

        public static string OneTouchChoiceVoiceInformationShakeAndTap {
            get {
                return ResourceManager.GetString("OneTouchChoiceVoiceInformationShakeAndTap");
            }
        }

        /// <summary>
        /// OneTouchControl keys for button title, informational content and title are three
        /// lookups. They are distinct from OneTouchInformationalContent further down, which has no
        /// Control in its key.
        /// </summary>
        public static string OneTouchControlButtonTitle {
            get {
                return ResourceManager.GetString("OneTouchControlButtonTitle");
            }
        }

        public static string OneTouchControlInformationalContent {
            get {
                return ResourceManager.GetString("OneTouchControlInformationalContent");
            }
        }

        public static string OneTouchControlTitle {
            get {
                return ResourceManager.GetString("OneTouchControlTitle");
            }
        }

        public static string OneTouchInformationalContent {
            get {
                return ResourceManager.GetString("OneTouchInformationalContent");
            }
        }

        /// <summary>
        /// OneTouchSelectionAlarmWarning and OneTouchAcceptAlarmWarning above are two warnings
        /// under different keys. Neither getter checks any alarm.
        /// </summary>
        public static string OneTouchSelectionAlarmWarning {
            get {
                return ResourceManager.GetString("OneTouchSelectionAlarmWarning");
            }
        }

        public static string OneTouchTitle {
            get {
                return ResourceManager.GetString("OneTouchTitle");
            }
        }

        /// <summary>
        /// OtherLabel and OtherRoles share only a prefix. Each maps to its own entry.
        /// </summary>
        public static string OtherLabel {
            get {
                return ResourceManager.GetString("OtherLabel");
            }
        }

        public static string OtherRoles {
            get {
                return ResourceManager.GetString("OtherRoles");
            }
        }

        /// <summary>
        /// The key holds Wisa in mixed case and is copied here as written.
        /// </summary>
        public static string OutputRemoveWisa {
            get {
                return ResourceManager.GetString("OutputRemoveWisa");
            }
        }

        /// <summary>
        /// Forty-two PageTitle keys follow to the end of the listing. Each page reads its own
        /// title, so adding a page means adding a property and an entry.
        /// </summary>
        public static string PageTitleAbout {
            get {
                return ResourceManager.GetString("PageTitleAbout");
            }
        }

        public static string PageTitleAcceptTerms {
            get {
                return ResourceManager.GetString("PageTitleAcceptTerms");
            }
        }

        /// <summary>
        /// The RemoteDiagnostics variant extends PageTitleAcceptTerms but is a separate entry, with
        /// no fallback between them.
        /// </summary>
        public static string PageTitleAcceptTermsRemoteDiagnostics {
            get {
                return ResourceManager.GetString("PageTitleAcceptTermsRemoteDiagnostics");
            }
        }

        public static string PageTitleAcceptUpdatedTerms {
            get {
                return ResourceManager.GetString("PageTitleAcceptUpdatedTerms");
            }
        }

        /// <summary>
        /// Three AccountControl titles cover access code, give control and take control, one key
        /// each.
        /// </summary>
        public static string PageTitleAccountControlAccessCode {
            get {
                return ResourceManager.GetString("PageTitleAccountControlAccessCode");
            }
        }

        public static string PageTitleAccountControlGiveControl {
            get {
                return ResourceManager.GetString("PageTitleAccountControlGiveControl");
            }
        }

        public static string PageTitleAccountControlTakeControl {
            get {
                return ResourceManager.GetString("PageTitleAccountControlTakeControl");
            }
        }

        public static string PageTitleAddRemote {
            get {
                return ResourceManager.GetString("PageTitleAddRemote");
            }
        }

        /// <summary>
        /// Proactive, remote and revoked-remote diagnostics titles are three keys. The revoked
        /// state is chosen by whoever reads the property.
        /// </summary>
        public static string PageTitleAllowProactiveDiagnostics {
            get {
                return ResourceManager.GetString("PageTitleAllowProactiveDiagnostics");
            }
        }

        public static string PageTitleAllowRemoteDiagnostics {
            get {
                return ResourceManager.GetString("PageTitleAllowRemoteDiagnostics");
            }
        }

        public static string PageTitleAllowRemoteDiagnosticsRevoked {
            get {
                return ResourceManager.GetString("PageTitleAllowRemoteDiagnosticsRevoked");
            }
        }

        /// <summary>
        /// The battery life and standby modes titles are independent entries.
        /// </summary>
        public static string PageTitleBatteryLife {
            get {
                return ResourceManager.GetString("PageTitleBatteryLife");
            }
        }

        public static string PageTitleBatteryStandbyModes {
            get {
                return ResourceManager.GetString("PageTitleBatteryStandbyModes");
            }
        }

        public static string PageTitleBeaconSettings {
            get {
                return ResourceManager.GetString("PageTitleBeaconSettings");
            }
        }

        public static string PageTitleBeamControl {
            get {
                return ResourceManager.GetString("PageTitleBeamControl");
            }
        }

        public static string PageTitleZaldeLioInput {
            get {
                return ResourceManager.GetString("PageTitleZaldeLioInput");
            }
        }

        public static string PageTitleDranoLor {
            get {
                return ResourceManager.GetString("PageTitleDranoLor");
            }
        }

        public static string PageTitleBluetoothPairing {
            get {
                return ResourceManager.GetString("PageTitleBluetoothPairing");
            }
        }

        public static string PageTitleCaseUpdate {
            get {
                return ResourceManager.GetString("PageTitleCaseUpdate");
            }
        }

        public static string PageTitleCastEnabledApps {
            get {
                return ResourceManager.GetString("PageTitleCastEnabledApps");
            }
        }

        /// <summary>
        /// PageTitleColor and its Aluminium, Fabric and Panels variants are four keys. Aluminium is
        /// spelled that way in both name and key.
        /// </summary>
        public static string PageTitleColor {
            get {
                return ResourceManager.GetString("PageTitleColor");
            }
        }

        public static string PageTitleColorAluminium {
            get {
                return ResourceManager.GetString("PageTitleColorAluminium");
            }
        }

        public static string PageTitleColorFabric {
            get {
                return ResourceManager.GetString("PageTitleColorFabric");
            }
        }

        public static string PageTitleColorPanels {
            get {
                return ResourceManager.GetString("PageTitleColorPanels");
            }
        }

        public static string PageTitleConnectHotspot {
            get {
                return ResourceManager.GetString("PageTitleConnectHotspot");
            }
        }

        public static string PageTitleCreateAccount {
            get {
                return ResourceManager.GetString("PageTitleCreateAccount");
            }
        }

        public static string PageTitleDeezerAuthenticate {
            get {
                return ResourceManager.GetString("PageTitleDeezerAuthenticate");
            }
        }

        public static string PageTitleEdgeDirectionalSound {
            get {
                return ResourceManager.GetString("PageTitleEdgeDirectionalSound");
            }
        }

        /// <summary>
        /// EditAlarm and EditAlarmRecurring are separate titles. The getter does not inspect
        /// whether an alarm repeats.
        /// </summary>
        public static string PageTitleEditAlarm {
            get {
                return ResourceManager.GetString("PageTitleEditAlarm");
            }
        }

        public static string PageTitleEditAlarmRecurring {
            get {
                return ResourceManager.GetString("PageTitleEditAlarmRecurring");
            }
        }

        public static string PageTitleEnableInAppRemote {
            get {
                return ResourceManager.GetString("PageTitleEnableInAppRemote");
            }
        }

        /// <summary>
        /// Four Google-prefixed page titles follow, each a plain lookup.
        /// </summary>
        public static string PageTitleGoogleCast {
            get {
                return ResourceManager.GetString("PageTitleGoogleCast");
            }
        }

        public static string PageTitleGoogleHomeCompleted {
            get {
                return ResourceManager.GetString("PageTitleGoogleHomeCompleted");
            }
        }

        public static string PageTitleGoogleLearnToCast {
            get {
                return ResourceManager.GetString("PageTitleGoogleLearnToCast");
            }
        }

        public static string PageTitleGoogleVoiceAssistant {
            get {
                return ResourceManager.GetString("PageTitleGoogleVoiceAssistant");
            }
        }

        /// <summary>
        /// PageTitleInputSignal is a single title key, read on its own with no relation to the
        /// other input-related keys.
        /// </summary>
        public static string PageTitleInputSignal {
            get {
                return ResourceManager.GetString("PageTitleInputSignal");
            }
        }

        public static string PageTitleLight {
            get {
                return ResourceManager.GetString("PageTitleLight");
            }
        }

        public static string PageTitleMultiroom {
            get {
                return ResourceManager.GetString("PageTitleMultiroom");
            }
        }

        public static string PageTitleName {
            get {
                return ResourceManager.GetString("PageTitleName");
            }
        }

        /// <summary>
        /// The three PermissionRequest titles cover local music, location and proximity awareness.
        /// The getters only return text and request no permission.
        /// </summary>
        public static string PageTitlePermissionRequestLocalMusic {
            get {
                return ResourceManager.GetString("PageTitlePermissionRequestLocalMusic");
            }
        }

        public static string PageTitlePermissionRequestLocationNeeded {
            get {
                return ResourceManager.GetString("PageTitlePermissionRequestLocationNeeded");
            }
        }

        public static string PageTitlePermissionRequestProximityAwareness {
            get {
                return ResourceManager.GetString("PageTitlePermissionRequestProximityAwareness");
            }
        }
    }
}
