/*
 * Holds the string keys for app settings and one-time flags, such as shown-notification markers,
 * accepted terms, migration progress and feature toggles. The key is the string value, not the
 * constant name: two constants with equal text address the same entry, and editing a text points
 * to a new entry while anything saved under the old text stays behind.
 */
namespace OneApp.Strings.Constants;

public static class StorageKeys
{
    public const string DisableSoftwareUpdateKey = "DisableSoftwareUpdate";
    public const string EnableNewProductNotificationsInHome = "EnableNewProductNotificationsInHome";
    public const string EnableMultiSetupMozartKey = "EnableMultiSetupMozartKey";
    /// <summary>
    /// The four Chinese-terms keys are separate entries, so each acceptance is kept on its own.
    /// </summary>
    public const string UserHasAcceptedChineseGeneralTermsKey = "UserHasAcceptedChineseGeneralTermsKey";
    public const string UserHasAcceptedChineseOverseaTermsKey = "UserHasAcceptedChineseOverseaTermsKey";
    public const string UserHasAcceptedChineseShareWithRalvinexGroupTermsKey = "UserHasAcceptedChineseShareWithRalvinexGroupTermsKey";
    public const string UserHasAcceptedChineseMarketingKey = "UserHasAcceptedChineseMarketingKey";
    public const string UserIsInChinaStorageKey = "UserIsInChinaStorageKey";
    public const string HasShownProactiveSupportForOldUsers = "HasShownProactiveSupportForOldUsers";
    public const string HideMozartStereoPairNotificationKey = "HideMozartStereoPairNotificationKey";
    public const string HasShownRalvinexRadioNotificationKey = "HasShownRalvinexRadioNotificationKey";
    /// <summary>
    /// The name ends in Key but the text does not; the reverse holds for
    /// HasUserSeenWeChatMigration, whose text ends in Key.
    /// </summary>
    public const string IsSignedIntoTuneInKey = "IsSignedIntoTuneIn";
    public const string PreviouslySeenNewProductInHomeKey = "PreviouslySeenNewProductInHomeKey";
    public const string RadioMigrationSelectedStationKey = "RadioMigrationSelectedStationKey";
    public const string RadioMigrationCompletedKey = "RadioMigrationCompletedKey";
    public const string HasShownDranolorMultiroomNotificationKey = "HasShownDranolorMultiroomNotificationKey";
    public const string HasShownLocationsNotificationKey = "HasShownLocationsNotificationKey";
    /// <summary>
    /// Shares its stored value with HasShownDranolorMultiroomNotificationKey, so setting either one
    /// sets both.
    /// </summary>
    public const string HasShownDranolorUIMigrationNotificationKey = "HasShownDranolorMultiroomNotificationKey";
    /// <summary>
    /// The name has no Key suffix, and the text matches the name exactly.
    /// </summary>
    public const string CounterForRadioMigrationNotification = "CounterForRadioMigrationNotification";
    public const string IsRalvinexRadioActivatedKey = "IsRalvinexRadioActivatedKey";
    /// <summary>
    /// Name and text differ: the text reads HasUserSeenLastWeChatCampaignURL, so search by the text
    /// when tracing stored data.
    /// </summary>
    public const string WeChatCurrentCampaignURL = "HasUserSeenLastWeChatCampaignURL";
    public const string HasUserSeenWeChatMigration = "HasUserSeenWeChatMigrationKey";
    public const string WallMountMode = "WallMountMode";
    public const string ShouldShowBatteryRemainingTime = "ShouldShowBatteryRemainingTime";
    public const string LastShownPatchNotesVersion = "LastShownPatchNotesVersion";
    public const string HasUserSeenPatchNotes = "HasUserSeenPatchNotes";
    /// <summary>
    /// The text drops the Has prefix of the name.
    /// </summary>
    public const string HasBackgroundUpdateEnabled = "BackgroundUpdateEnabled";
    /// <summary>
    /// The text adds Storage before Key, so it is AppReleaseNotesSheetStorageKey.
    /// </summary>
    public const string AppReleaseNotesSheetKey = "AppReleaseNotesSheetStorageKey";
    public const string SpatialAudioResultKey = "SpatialAudioResultKey";
    /// <summary>
    /// The two SpatialAudio initialised keys differ only in Virtualise versus Immersive, one flag
    /// per mode.
    /// </summary>
    public const string SpatialAudioVirtualiseInitialisedKey = "SpatialAudioVirtualiseInitialisedKey";
    public const string SpatialAudioImmersiveInitialisedKey = "SpatialAudioImmersiveInitialisedKey";
    public const string LastRequestedNPSFeedback = "LastRequestedNPSFeedback";
    public const string LastIxnerenNotificationDate = "LastIxnerenNotificationDate";
    public const string LocationsAndZones = "LocationsAndZones";
    public const string MediaSeeMoreFavoriteTracksFilter = "MediaSeeMoreFavoriteTracksFilter";
}
