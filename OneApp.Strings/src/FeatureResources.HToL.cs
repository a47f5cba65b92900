/*
 * Exposes a set of localized UI strings, from headers and labels through pairing, impersonation,
 * listening-position and local-media texts, as static read-only properties on the partial class
 * FeatureResources. Each property is expression-bodied, so every read makes a fresh call to
 * ResourceManager.GetString with a fixed key literal. No value is cached and nothing is shared
 * between properties except that ResourceManager. There is no order of calls to keep: any property
 * can be read at any time, and two reads of the same property make two lookups. The trailing
 * null-forgiving operator only silences nullable warnings; it does not turn a missing entry into
 * an exception.
 */
namespace OneApp.Strings;

public static partial class FeatureResources
{
    /// <summary>
    /// In this property, as in the others here, the key literal is the same text as the property
    /// name. Only the literal is looked up, so renaming the property leaves the lookup unchanged,
    /// while editing the literal changes which resource entry is read. If GetString returns null,
    /// as ResourceManager does when no entry has the key, the property returns null despite its
    /// non-nullable string type, and a caller that dereferences it fails at that point.
    /// </summary>
    public static string HeaderLabelMix => FeatureResources.ResourceManager.GetString("HeaderLabelMix")!;

    /// <summary>
    /// Singular and plural forms such as Mix and Mixes are separate entries with separate lookups.
    /// Nothing here looks at a count, so a caller showing 1 mix versus 3 mixes must choose the
    /// property itself.
    /// </summary>
    public static string HeaderLabelMixes => FeatureResources.ResourceManager.GetString("HeaderLabelMixes")!;

    /// <summary>
    /// The key must match the resource entry exactly. ResourceManager matches names
    /// case-sensitively unless its IgnoreCase flag is set, so a literal of "headerLabelPlaylists"
    /// would not find an entry named "HeaderLabelPlaylists".
    /// </summary>
    public static string HeaderLabelPlaylists => FeatureResources.ResourceManager.GetString("HeaderLabelPlaylists")!;

    public static string HeaderLabelPlus => FeatureResources.ResourceManager.GetString("HeaderLabelPlus")!;

    public static string HeaderLabelPrograms => FeatureResources.ResourceManager.GetString("HeaderLabelPrograms")!;

    /// <summary>
    /// HeaderLabelRadio and the HeaderLabelRadio... properties after it share a prefix only by
    /// name. Each key is one flat string, and nothing in the lookup groups or nests them.
    /// </summary>
    public static string HeaderLabelRadio => FeatureResources.ResourceManager.GetString("HeaderLabelRadio")!;

    public static string HeaderLabelRadioBest => FeatureResources.ResourceManager.GetString("HeaderLabelRadioBest")!;

    public static string HeaderLabelRadioFavorites => FeatureResources.ResourceManager.GetString("HeaderLabelRadioFavorites")!;

    /// <summary>
    /// Because no culture argument is passed, each lookup uses the culture ResourceManager defaults
    /// to at the moment of the read. Re-reading this property after that default changes can give
    /// different text, while a value a caller has stored keeps what it got.
    /// </summary>
    public static string HeaderLabelRadioNearbyStations => FeatureResources.ResourceManager.GetString("HeaderLabelRadioNearbyStations")!;

    public static string HeaderLabelRadioPodcasts => FeatureResources.ResourceManager.GetString("HeaderLabelRadioPodcasts")!;

    public static string HeaderLabelRadioPopular => FeatureResources.ResourceManager.GetString("HeaderLabelRadioPopular")!;

    public static string HeaderLabelRadioPopularNearby => FeatureResources.ResourceManager.GetString("HeaderLabelRadioPopularNearby")!;

    public static string HeaderLabelRadioRecentlyPlayed => FeatureResources.ResourceManager.GetString("HeaderLabelRadioRecentlyPlayed")!;

    /// <summary>
    /// RelatedAlbums and RelatedArtists are independent keys. Having one entry does not ensure the
    /// other exists, and a missing entry yields null only for the property whose key is absent.
    /// </summary>
    public static string HeaderLabelRelatedAlbums => FeatureResources.ResourceManager.GetString("HeaderLabelRelatedAlbums")!;

    public static string HeaderLabelRelatedArtists => FeatureResources.ResourceManager.GetString("HeaderLabelRelatedArtists")!;

    public static string HeaderLabelReleases => FeatureResources.ResourceManager.GetString("HeaderLabelReleases")!;

    public static string HeaderLabelRising => FeatureResources.ResourceManager.GetString("HeaderLabelRising")!;

    public static string HeaderLabelSelections => FeatureResources.ResourceManager.GetString("HeaderLabelSelections")!;

    public static string HeaderLabelSingles => FeatureResources.ResourceManager.GetString("HeaderLabelSingles")!;

    public static string HeaderLabelTracks => FeatureResources.ResourceManager.GetString("HeaderLabelTracks")!;

    /// <summary>
    /// Like every property here, this one takes no arguments and formats nothing. Any placeholders
    /// the stored text may contain are returned as written, and filling them in is up to the code
    /// that reads it.
    /// </summary>
    public static string HeadTrackingDescription => FeatureResources.ResourceManager.GetString("HeadTrackingDescription")!;

    public static string HeightFront => FeatureResources.ResourceManager.GetString("HeightFront")!;

    public static string HeightSurround => FeatureResources.ResourceManager.GetString("HeightSurround")!;

    /// <summary>
    /// Reading this property has no side effects beyond the lookup itself, so it can be read
    /// repeatedly or not at all without changing other properties.
    /// </summary>
    public static string HiddenProductsDescription => FeatureResources.ResourceManager.GetString("HiddenProductsDescription")!;

    public static string HideOptions => FeatureResources.ResourceManager.GetString("HideOptions")!;

    /// <summary>
    /// HidsolleDex and its variants are used here exactly as spelled. Each key literal matches its
    /// property name, so a search for either string finds both the accessor and the resource entry.
    /// </summary>
    public static string HidsolleDexFromLists => FeatureResources.ResourceManager.GetString("HidsolleDexFromLists")!;

    public static string HidsolleDexs => FeatureResources.ResourceManager.GetString("HidsolleDexs")!;

    /// <summary>
    /// HiResAudioDescription and HiResAudioValue are two lookups made at different times if read
    /// one after the other. The class does not combine them into one string.
    /// </summary>
    public static string HiResAudioDescription => FeatureResources.ResourceManager.GetString("HiResAudioDescription")!;

    public static string HiResAudioValue => FeatureResources.ResourceManager.GetString("HiResAudioValue")!;

    public static string HomeLabelHeader => FeatureResources.ResourceManager.GetString("HomeLabelHeader")!;

    public static string HomeMediaServersViewSubtitle => FeatureResources.ResourceManager.GetString("HomeMediaServersViewSubtitle")!;

    /// <summary>
    /// The NotConnected, WakingUp and WakingUpFailed properties are three separate entries. This
    /// class does not map a device state to one of them; the reader picks which property to read.
    /// </summary>
    public static string HomsolleDexNotConnected => FeatureResources.ResourceManager.GetString("HomsolleDexNotConnected")!;

    public static string HomsolleDexWakingUp => FeatureResources.ResourceManager.GetString("HomsolleDexWakingUp")!;

    public static string HomsolleDexWakingUpFailed => FeatureResources.ResourceManager.GetString("HomsolleDexWakingUpFailed")!;

    /// <summary>
    /// Homes and the HomeStandby... properties after it are distinct keys. A key that is a prefix
    /// of another, such as "Homes" and "HomeStandbyMessage", is never matched partially, because
    /// lookup compares whole names.
    /// </summary>
    public static string Homes => FeatureResources.ResourceManager.GetString("Homes")!;

    /// <summary>
    /// HomeStandbyIpadMessage, HomeStandbyIpadOptionAll, HomeStandbyIpadOptionCurrent and
    /// HomeStandbyIpadTitle are four separate entries. Reading all four makes four GetString calls,
    /// and the class does not group them.
    /// </summary>
    public static string HomeStandbyIpadMessage => FeatureResources.ResourceManager.GetString("HomeStandbyIpadMessage")!;

    public static string HomeStandbyIpadOptionAll => FeatureResources.ResourceManager.GetString("HomeStandbyIpadOptionAll")!;

    public static string HomeStandbyIpadOptionCurrent => FeatureResources.ResourceManager.GetString("HomeStandbyIpadOptionCurrent")!;

    public static string HomeStandbyIpadTitle => FeatureResources.ResourceManager.GetString("HomeStandbyIpadTitle")!;

    public static string HomeStandbyMessage => FeatureResources.ResourceManager.GetString("HomeStandbyMessage")!;

    /// <summary>
    /// The three HomeTab properties are read one at a time. A tab bar that reads all three on each
    /// redraw makes three lookups each time, because nothing is cached here.
    /// </summary>
    public static string HomeTabMultiroom => FeatureResources.ResourceManager.GetString("HomeTabMultiroom")!;

    public static string HomeTabMusic => FeatureResources.ResourceManager.GetString("HomeTabMusic")!;

    public static string HomeTabRadio => FeatureResources.ResourceManager.GetString("HomeTabRadio")!;

    /// <summary>
    /// Hour and Hours work like Mix and Mixes: the class applies no plural rule. For a duration of
    /// 1 the caller reads Hour, and for 2 or more it reads Hours.
    /// </summary>
    public static string Hour => FeatureResources.ResourceManager.GetString("Hour")!;

    public static string Hours => FeatureResources.ResourceManager.GetString("Hours")!;

    public static string HowToUseYourProductLabelHeader => FeatureResources.ResourceManager.GetString("HowToUseYourProductLabelHeader")!;

    public static string IdentificationLabel => FeatureResources.ResourceManager.GetString("IdentificationLabel")!;

    public static string IdentifySpeakersConnected => FeatureResources.ResourceManager.GetString("IdentifySpeakersConnected")!;

    /// <summary>
    /// ImpersonationCountDownMinutesOnlyText and ImpersonationCountDownText are alternative
    /// entries. Which one is shown, for example when the remaining time is under an hour, is
    /// decided outside this class.
    /// </summary>
    public static string ImpersonationCountDownMinutesOnlyText => FeatureResources.ResourceManager.GetString("ImpersonationCountDownMinutesOnlyText")!;

    public static string ImpersonationCountDownText => FeatureResources.ResourceManager.GetString("ImpersonationCountDownText")!;

    /// <summary>
    /// The ImpersonationOverlayButton... properties each return one label and trigger nothing. The
    /// actions the buttons perform are not tied to these strings.
    /// </summary>
    public static string ImpersonationOverlayButtonEndAccess => FeatureResources.ResourceManager.GetString("ImpersonationOverlayButtonEndAccess")!;

    public static string ImpersonationOverlayButtonHideCountdown => FeatureResources.ResourceManager.GetString("ImpersonationOverlayButtonHideCountdown")!;

    public static string ImpersonationOverlayButtonRequestExtend => FeatureResources.ResourceManager.GetString("ImpersonationOverlayButtonRequestExtend")!;

    public static string ImpersonationOverlayButtonSendReport => FeatureResources.ResourceManager.GetString("ImpersonationOverlayButtonSendReport")!;

    public static string ImpersonationOverlayButtonSkip => FeatureResources.ResourceManager.GetString("ImpersonationOverlayButtonSkip")!;

    public static string ImpersonationOverlayCustomerLabel => FeatureResources.ResourceManager.GetString("ImpersonationOverlayCustomerLabel")!;

    public static string ImpersonationOverlayTimeLeft => FeatureResources.ResourceManager.GetString("ImpersonationOverlayTimeLeft")!;

    public static string ImpersonationOverlayTitle => FeatureResources.ResourceManager.GetString("ImpersonationOverlayTitle")!;

    public static string ImpersonationSessionEnded => FeatureResources.ResourceManager.GetString("ImpersonationSessionEnded")!;

    /// <summary>
    /// ImpersonationTimeDisplayLong starts a run of eleven ImpersonationTimeDisplay... properties,
    /// through ImpersonationTimeDisplayShortHourPlural. Each one is a single independent lookup.
    /// Choosing among the Long, Short, Minimal, Minute and plural variants by amount or space is
    /// left to the reader.
    /// </summary>
    public static string ImpersonationTimeDisplayLong => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayLong")!;

    /// <summary>
    /// The BothPlural, HourPlural and MinutePlural suffixes are only part of the key text. The
    /// class does not compute whether hours or minutes exceed one.
    /// </summary>
    public static string ImpersonationTimeDisplayLongBothPlural => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayLongBothPlural")!;

    public static string ImpersonationTimeDisplayLongHourPlural => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayLongHourPlural")!;

    public static string ImpersonationTimeDisplayLongMinutePlural => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayLongMinutePlural")!;

    public static string ImpersonationTimeDisplayMinimal => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayMinimal")!;

    /// <summary>
    /// MinuteLong and MinutesLong differ by one letter and are two distinct entries. Mixing them up
    /// returns the other entry's text, not an error.
    /// </summary>
    public static string ImpersonationTimeDisplayMinuteLong => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayMinuteLong")!;

    public static string ImpersonationTimeDisplayMinuteMinimal => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayMinuteMinimal")!;

    public static string ImpersonationTimeDisplayMinuteShort => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayMinuteShort")!;

    public static string ImpersonationTimeDisplayMinutesLong => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayMinutesLong")!;

    public static string ImpersonationTimeDisplayShort => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayShort")!;

    public static string ImpersonationTimeDisplayShortHourPlural => FeatureResources.ResourceManager.GetString("ImpersonationTimeDisplayShortHourPlural")!;

    /// <summary>
    /// The InAppNotificationProductAutoUpdated... properties are four separate entries. Title and
    /// ViewModelTitle are different keys, so changing one resource text does not affect the other.
    /// </summary>
    public static string InAppNotificationProductAutoUpdatedDescription => FeatureResources.ResourceManager.GetString("InAppNotificationProductAutoUpdatedDescription")!;

    public static string InAppNotificationProductAutoUpdatedTitle => FeatureResources.ResourceManager.GetString("InAppNotificationProductAutoUpdatedTitle")!;

    public static string InAppNotificationProductAutoUpdatedViewModelTitle => FeatureResources.ResourceManager.GetString("InAppNotificationProductAutoUpdatedViewModelTitle")!;

    public static string InAppNotificationProductAutoUpdatedViewReleaseNotes => FeatureResources.ResourceManager.GetString("InAppNotificationProductAutoUpdatedViewReleaseNotes")!;

    /// <summary>
    /// The key "InAppNotificationProductStereoPairdDescription" is looked up exactly as spelled
    /// here. The resource entry must carry that same spelling, or the property returns null.
    /// </summary>
    public static string InAppNotificationProductStereoPairdDescription => FeatureResources.ResourceManager.GetString("InAppNotificationProductStereoPairdDescription")!;

    public static string InAppNotificationProductStereoPairTitle => FeatureResources.ResourceManager.GetString("InAppNotificationProductStereoPairTitle")!;

    public static string InAppNotificationReSetupText => FeatureResources.ResourceManager.GetString("InAppNotificationReSetupText")!;

    public static string InAppNotificationSoftwareUpdateDescription => FeatureResources.ResourceManager.GetString("InAppNotificationSoftwareUpdateDescription")!;

    /// <summary>
    /// PrimaryButton and SecondaryButton are separate labels. Which action either button triggers
    /// is not defined by this class.
    /// </summary>
    public static string InAppNotificationSoftwareUpdatePrimaryButton => FeatureResources.ResourceManager.GetString("InAppNotificationSoftwareUpdatePrimaryButton")!;

    public static string InAppNotificationSoftwareUpdateSecondaryButton => FeatureResources.ResourceManager.GetString("InAppNotificationSoftwareUpdateSecondaryButton")!;

    public static string InAppNotificationSoftwareUpdateTitle => FeatureResources.ResourceManager.GetString("InAppNotificationSoftwareUpdateTitle")!;

    /// <summary>
    /// The three InAppPairingExitDialog... properties supply one message and two choices for a
    /// dialog. Each is read on its own, so each can come from a different culture if the default
    /// culture changes between reads.
    /// </summary>
    public static string InAppPairingExitDialogMessage => FeatureResources.ResourceManager.GetString("InAppPairingExitDialogMessage")!;

    public static string InAppPairingExitDialogSkipPairing => FeatureResources.ResourceManager.GetString("InAppPairingExitDialogSkipPairing")!;

    public static string InAppPairingExitDialogStartPairing => FeatureResources.ResourceManager.GetString("InAppPairingExitDialogStartPairing")!;

    public static string InAppPairingNotFoundErrorBody => FeatureResources.ResourceManager.GetString("InAppPairingNotFoundErrorBody")!;

    public static string InAppPairingNotFoundErrorTitle => FeatureResources.ResourceManager.GetString("InAppPairingNotFoundErrorTitle")!;

    public static string InAppPairingPair => FeatureResources.ResourceManager.GetString("InAppPairingPair")!;

    /// <summary>
    /// The InAppPairingPatience... properties give one text per device kind, plus
    /// InAppPairingPatienceEarphonesCalranex950 as it stands. Selecting by device kind happens
    /// outside this class.
    /// </summary>
    public static string InAppPairingPatienceEarphones => FeatureResources.ResourceManager.GetString("InAppPairingPatienceEarphones")!;

    public static string InAppPairingPatienceEarphonesCalranex950 => FeatureResources.ResourceManager.GetString("InAppPairingPatienceEarphonesCalranex950")!;

    public static string InAppPairingPatienceHeadphones => FeatureResources.ResourceManager.GetString("InAppPairingPatienceHeadphones")!;

    public static string InAppPairingPatienceSpeaker => FeatureResources.ResourceManager.GetString("InAppPairingPatienceSpeaker")!;

    public static string InAppPairingPrePairingBody => FeatureResources.ResourceManager.GetString("InAppPairingPrePairingBody")!;

    /// <summary>
    /// The InAppPairingTitle... properties follow the same one-key-per-variant rule. Adding a new
    /// device kind means adding both a property and a matching resource entry.
    /// </summary>
    public static string InAppPairingTitleBluetooth => FeatureResources.ResourceManager.GetString("InAppPairingTitleBluetooth")!;

    public static string InAppPairingTitleEarphones => FeatureResources.ResourceManager.GetString("InAppPairingTitleEarphones")!;

    public static string InAppPairingTitleHeadphones => FeatureResources.ResourceManager.GetString("InAppPairingTitleHeadphones")!;

    public static string InAppPairingTitleSpeakers => FeatureResources.ResourceManager.GetString("InAppPairingTitleSpeakers")!;

    /// <summary>
    /// The InputTextField... properties only supply message text and perform no validation. For
    /// example, InputTextFieldPasswordTooShort does not check any length; code elsewhere decides
    /// when to show it. The key "InputTextFieldBirtdayNotValid" is looked up exactly as spelled.
    /// </summary>
    public static string InputTextFieldBirtdayNotValid => FeatureResources.ResourceManager.GetString("InputTextFieldBirtdayNotValid")!;

    public static string InputTextFieldMaxCharactersReached => FeatureResources.ResourceManager.GetString("InputTextFieldMaxCharactersReached")!;

    /// <summary>
    /// InputTextFieldNotFilledPostFix returns its text unchanged. If another string is combined
    /// with it, that joining happens in the reading code.
    /// </summary>
    public static string InputTextFieldNotFilledPostFix => FeatureResources.ResourceManager.GetString("InputTextFieldNotFilledPostFix")!;

    public static string InputTextFieldPassword => FeatureResources.ResourceManager.GetString("InputTextFieldPassword")!;

    public static string InputTextFieldPasswordTooShort => FeatureResources.ResourceManager.GetString("InputTextFieldPasswordTooShort")!;

    public static string InputTextFieldTypeEmail => FeatureResources.ResourceManager.GetString("InputTextFieldTypeEmail")!;

    public static string InputTextFieldTypeEmailOrUsername => FeatureResources.ResourceManager.GetString("InputTextFieldTypeEmailOrUsername")!;

    public static string InputTextFieldTypeJukebox => FeatureResources.ResourceManager.GetString("InputTextFieldTypeJukebox")!;

    public static string InputTextFieldTypeName => FeatureResources.ResourceManager.GetString("InputTextFieldTypeName")!;

    /// <summary>
    /// The InstallMelteFen... names are used as they stand. Each of the three properties reads one
    /// entry whose key is the full literal, including the letter casing in the middle.
    /// </summary>
    public static string InstallMelteFenLGAppsCheckRalvinexMode => FeatureResources.ResourceManager.GetString("InstallMelteFenLGAppsCheckRalvinexMode")!;

    public static string InstallMelteFenLGTVBody => FeatureResources.ResourceManager.GetString("InstallMelteFenLGTVBody")!;

    public static string InstallMelteFenLGTVHeader => FeatureResources.ResourceManager.GetString("InstallMelteFenLGTVHeader")!;

    /// <summary>
    /// This label has no version number in it; the installed version value, if it is shown next to
    /// the label, is supplied by other code.
    /// </summary>
    public static string InstalledVersionLabel => FeatureResources.ResourceManager.GetString("InstalledVersionLabel")!;

    /// <summary>
    /// InstallingLanguage, InstallingLanguageEarbudsDescription and
    /// InstallingNewLanguageMightTakeACoupleOfMinutesText are separate keys. The long key name
    /// changes nothing at runtime beyond being the string passed to GetString.
    /// </summary>
    public static string InstallingLanguage => FeatureResources.ResourceManager.GetString("InstallingLanguage")!;

    public static string InstallingLanguageEarbudsDescription => FeatureResources.ResourceManager.GetString("InstallingLanguageEarbudsDescription")!;

    public static string InstallingNewLanguageMightTakeACoupleOfMinutesText => FeatureResources.ResourceManager.GetString("InstallingNewLanguageMightTakeACoupleOfMinutesText")!;

    public static string IntegratedSetupMonitorSwitchBody => FeatureResources.ResourceManager.GetString("IntegratedSetupMonitorSwitchBody")!;

    public static string IntegratedSetupMonitorSwitchHeader => FeatureResources.ResourceManager.GetString("IntegratedSetupMonitorSwitchHeader")!;

    /// <summary>
    /// IntegrationRoleLabel and the Integrations... properties after it use different prefixes,
    /// singular and plural, so a search for "Integrations" alone does not find
    /// IntegrationRoleLabel.
    /// </summary>
    public static string IntegrationRoleLabel => FeatureResources.ResourceManager.GetString("IntegrationRoleLabel")!;

    public static string IntegrationsCopySuccess => FeatureResources.ResourceManager.GetString("IntegrationsCopySuccess")!;

    public static string IntegrationsCreateNew => FeatureResources.ResourceManager.GetString("IntegrationsCreateNew")!;

    /// <summary>
    /// IntegrationsDeleteBody and IntegrationsDeleteTitle only supply dialog text. Confirming or
    /// performing a delete is not done here.
    /// </summary>
    public static string IntegrationsDeleteBody => FeatureResources.ResourceManager.GetString("IntegrationsDeleteBody")!;

    public static string IntegrationsDeleteTitle => FeatureResources.ResourceManager.GetString("IntegrationsDeleteTitle")!;

    public static string IntegrationsEmptyText => FeatureResources.ResourceManager.GetString("IntegrationsEmptyText")!;

    public static string IntegrationsFailedDelete => FeatureResources.ResourceManager.GetString("IntegrationsFailedDelete")!;

    public static string IntegrationsNewBody => FeatureResources.ResourceManager.GetString("IntegrationsNewBody")!;

    public static string IntegrationsNewTitle => FeatureResources.ResourceManager.GetString("IntegrationsNewTitle")!;

    public static string IntegrationsTitle => FeatureResources.ResourceManager.GetString("IntegrationsTitle")!;

    public static string InteractiveSurfaceBodyText => FeatureResources.ResourceManager.GetString("InteractiveSurfaceBodyText")!;

    public static string InteractiveSurfaceTitle => FeatureResources.ResourceManager.GetString("InteractiveSurfaceTitle")!;

    /// <summary>
    /// InternetConnectedLabel and InternetNotConnectedLabel are two entries. Which one is shown for
    /// the current connection state is decided by code that reads them, and
    /// InternetConnectivityLabel is a third, independent key.
    /// </summary>
    public static string InternetConnectedLabel => FeatureResources.ResourceManager.GetString("InternetConnectedLabel")!;

    public static string InternetConnectivityLabel => FeatureResources.ResourceManager.GetString("InternetConnectivityLabel")!;

    public static string InternetNotConnectedLabel => FeatureResources.ResourceManager.GetString("InternetNotConnectedLabel")!;

    /// <summary>
    /// The IntroductionSheet... properties come in pairs of a title key and a key ending in
    /// Summary. Each of the six is a separate lookup, so a pair can be incomplete if one entry is
    /// absent.
    /// </summary>
    public static string IntroductionSheetDPL => FeatureResources.ResourceManager.GetString("IntroductionSheetDPL")!;

    public static string IntroductionSheetDPLSummary => FeatureResources.ResourceManager.GetString("IntroductionSheetDPLSummary")!;

    public static string IntroductionSheetLongPress => FeatureResources.ResourceManager.GetString("IntroductionSheetLongPress")!;

    public static string IntroductionSheetLongPressSummary => FeatureResources.ResourceManager.GetString("IntroductionSheetLongPressSummary")!;

    public static string IntroductionSheetNewHomeScreenExperience => FeatureResources.ResourceManager.GetString("IntroductionSheetNewHomeScreenExperience")!;

    public static string IntroductionSheetNewHomeScreenExperienceSummary => FeatureResources.ResourceManager.GetString("IntroductionSheetNewHomeScreenExperienceSummary")!;

    /// <summary>
    /// IPLabel and JIDLabel are label texts only. They hold no address or identifier value
    /// themselves.
    /// </summary>
    public static string IPLabel => FeatureResources.ResourceManager.GetString("IPLabel")!;

    /// <summary>
    /// The Item... properties name actions such as delete, duplicate and reset. Reading them
    /// performs no action, and ItemDuplicate and ItemDuplicated are separate keys.
    /// </summary>
    public static string ItemDelete => FeatureResources.ResourceManager.GetString("ItemDelete")!;

    public static string ItemDuplicate => FeatureResources.ResourceManager.GetString("ItemDuplicate")!;

    public static string ItemDuplicated => FeatureResources.ResourceManager.GetString("ItemDuplicated")!;

    public static string ItemNumberLabel => FeatureResources.ResourceManager.GetString("ItemNumberLabel")!;

    public static string ItemReset => FeatureResources.ResourceManager.GetString("ItemReset")!;

    public static string ItemStartFromScratch => FeatureResources.ResourceManager.GetString("ItemStartFromScratch")!;

    /// <summary>
    /// This is one fixed-key lookup like the rest; no argument or state changes which entry it
    /// reads.
    /// </summary>
    public static string ItunesLibraryLockScreenInformation => FeatureResources.ResourceManager.GetString("ItunesLibraryLockScreenInformation")!;

    public static string JIDLabel => FeatureResources.ResourceManager.GetString("JIDLabel")!;

    public static string JukeboxNameTitle => FeatureResources.ResourceManager.GetString("JukeboxNameTitle")!;

    public static string LanguageInstalled => FeatureResources.ResourceManager.GetString("LanguageInstalled")!;

    public static string LargeNearTapDescription => FeatureResources.ResourceManager.GetString("LargeNearTapDescription")!;

    /// <summary>
    /// LEDLightStrip is looked up with its capitals exactly as written, so the entry name must use
    /// the same casing unless IgnoreCase is on.
    /// </summary>
    public static string LEDLightStrip => FeatureResources.ResourceManager.GetString("LEDLightStrip")!;

    /// <summary>
    /// The LegacyProductAdded... and LegacySetupSheet... properties each pair a header or title
    /// with a body or description. Each member of a pair is read independently.
    /// </summary>
    public static string LegacyProductAddedLabelBody => FeatureResources.ResourceManager.GetString("LegacyProductAddedLabelBody")!;

    public static string LegacyProductAddedLabelHeader => FeatureResources.ResourceManager.GetString("LegacyProductAddedLabelHeader")!;

    public static string LegacySetupSheetDescription => FeatureResources.ResourceManager.GetString("LegacySetupSheetDescription")!;

    public static string LegacySetupSheetTitle => FeatureResources.ResourceManager.GetString("LegacySetupSheetTitle")!;

    /// <summary>
    /// The LightsSetup... properties number eight, from LightsSetupLabelBody to
    /// LightsSetupMomentLabelHeader. Picking the header variant, such as NotRounded or
    /// WaitForPlayButton, for a given step is left to the reading code.
    /// </summary>
    public static string LightsSetupLabelBody => FeatureResources.ResourceManager.GetString("LightsSetupLabelBody")!;

    public static string LightsSetupLabelBodyLevel => FeatureResources.ResourceManager.GetString("LightsSetupLabelBodyLevel")!;

    public static string LightsSetupLabelCheckLights => FeatureResources.ResourceManager.GetString("LightsSetupLabelCheckLights")!;

    public static string LightsSetupLabelHeader => FeatureResources.ResourceManager.GetString("LightsSetupLabelHeader")!;

    public static string LightsSetupLabelHeaderNotRounded => FeatureResources.ResourceManager.GetString("LightsSetupLabelHeaderNotRounded")!;

    public static string LightsSetupLabelHeaderWaitForPlayButton => FeatureResources.ResourceManager.GetString("LightsSetupLabelHeaderWaitForPlayButton")!;

    public static string LightsSetupMomentLabelBody => FeatureResources.ResourceManager.GetString("LightsSetupMomentLabelBody")!;

    public static string LightsSetupMomentLabelHeader => FeatureResources.ResourceManager.GetString("LightsSetupMomentLabelHeader")!;

    /// <summary>
    /// LineInLowLatency and LineInLowLatencyDescription provide a title and its explanation. No
    /// latency setting is read or changed here.
    /// </summary>
    public static string LineInLowLatency => FeatureResources.ResourceManager.GetString("LineInLowLatency")!;

    public static string LineInLowLatencyDescription => FeatureResources.ResourceManager.GetString("LineInLowLatencyDescription")!;

    public static string Listening => FeatureResources.ResourceManager.GetString("Listening")!;

    /// <summary>
    /// ListeningPositionAddAnother begins a run of fifty-seven ListeningPosition... properties,
    /// through ListeningPositionUseAsDefault. It is the largest shared prefix in the class, but
    /// each property is still one independent lookup with no shared state.
    /// </summary>
    public static string ListeningPositionAddAnother => FeatureResources.ResourceManager.GetString("ListeningPositionAddAnother")!;

    public static string ListeningPositionAdvanced => FeatureResources.ResourceManager.GetString("ListeningPositionAdvanced")!;

    /// <summary>
    /// The Warning Header and Body keys are separate entries. A dialog that shows both makes two
    /// lookups.
    /// </summary>
    public static string ListeningPositionAdvancedSettingsWarningBody => FeatureResources.ResourceManager.GetString("ListeningPositionAdvancedSettingsWarningBody")!;

    public static string ListeningPositionAdvancedSettingsWarningHeader => FeatureResources.ResourceManager.GetString("ListeningPositionAdvancedSettingsWarningHeader")!;

    public static string ListeningPositionCardText => FeatureResources.ResourceManager.GetString("ListeningPositionCardText")!;

    public static string ListeningPositionCeilingMounted => FeatureResources.ResourceManager.GetString("ListeningPositionCeilingMounted")!;

    public static string ListeningPositionCreateManually => FeatureResources.ResourceManager.GetString("ListeningPositionCreateManually")!;

    public static string ListeningPositionCreateNew => FeatureResources.ResourceManager.GetString("ListeningPositionCreateNew")!;

    public static string ListeningPositionCreateYourListeningPosition => FeatureResources.ResourceManager.GetString("ListeningPositionCreateYourListeningPosition")!;

    public static string ListeningPositionCreateYourListeningPositionDescription => FeatureResources.ResourceManager.GetString("ListeningPositionCreateYourListeningPositionDescription")!;

    /// <summary>
    /// The ...DescriptionMeta key is distinct from ...Description. Reading one never returns the
    /// other's text.
    /// </summary>
    public static string ListeningPositionCreateYourListeningPositionDescriptionMeta => FeatureResources.ResourceManager.GetString("ListeningPositionCreateYourListeningPositionDescriptionMeta")!;

    public static string ListeningPositionDisableSpeaker => FeatureResources.ResourceManager.GetString("ListeningPositionDisableSpeaker")!;

    public static string ListeningPositionDistanceToPosition => FeatureResources.ResourceManager.GetString("ListeningPositionDistanceToPosition")!;

    public static string ListeningPositionDuplicated => FeatureResources.ResourceManager.GetString("ListeningPositionDuplicated")!;

    /// <summary>
    /// The DuplicateFailed... and EditUpdateFail... properties supply failure text only. They do
    /// not report or carry the failure itself; code that detects the failure chooses to read them.
    /// </summary>
    public static string ListeningPositionDuplicateFailedDescription => FeatureResources.ResourceManager.GetString("ListeningPositionDuplicateFailedDescription")!;

    public static string ListeningPositionDuplicateFailedTitle => FeatureResources.ResourceManager.GetString("ListeningPositionDuplicateFailedTitle")!;

    public static string ListeningPositionEditConnectedSpeakers => FeatureResources.ResourceManager.GetString("ListeningPositionEditConnectedSpeakers")!;

    public static string ListeningPositionEditPosition => FeatureResources.ResourceManager.GetString("ListeningPositionEditPosition")!;

    /// <summary>
    /// ListeningPositionEditUpdateFailDesc, ListeningPositionEditUpdateFailHeader and
    /// ListeningPositionEditUpdateFailMeta are three entries that use abbreviated suffixes, and the
    /// literal abbreviations are exactly what GetString receives.
    /// </summary>
    public static string ListeningPositionEditUpdateFailDesc => FeatureResources.ResourceManager.GetString("ListeningPositionEditUpdateFailDesc")!;

    public static string ListeningPositionEditUpdateFailHeader => FeatureResources.ResourceManager.GetString("ListeningPositionEditUpdateFailHeader")!;

    public static string ListeningPositionEditUpdateFailMeta => FeatureResources.ResourceManager.GetString("ListeningPositionEditUpdateFailMeta")!;

    public static string ListeningPositionExperienceTheTheatre => FeatureResources.ResourceManager.GetString("ListeningPositionExperienceTheTheatre")!;

    public static string ListeningPositionExperienceTheTheatreDescription => FeatureResources.ResourceManager.GetString("ListeningPositionExperienceTheTheatreDescription")!;

    public static string ListeningPositionHowItWorksDescription => FeatureResources.ResourceManager.GetString("ListeningPositionHowItWorksDescription")!;

    public static string ListeningPositionIncludedSpeakers => FeatureResources.ResourceManager.GetString("ListeningPositionIncludedSpeakers")!;

    public static string ListeningPositionIncludedSpeakersDescription => FeatureResources.ResourceManager.GetString("ListeningPositionIncludedSpeakersDescription")!;

    public static string ListeningPositionManualSettingsListDescription => FeatureResources.ResourceManager.GetString("ListeningPositionManualSettingsListDescription")!;

    /// <summary>
    /// The Microphone... and PlaceMicrophone... properties are six separate keys that share words
    /// but are not linked. Changing one resource text leaves the other five unchanged.
    /// </summary>
    public static string ListeningPositionMicrophoneAdditionalDescription => FeatureResources.ResourceManager.GetString("ListeningPositionMicrophoneAdditionalDescription")!;

    public static string ListeningPositionMicrophoneDescription => FeatureResources.ResourceManager.GetString("ListeningPositionMicrophoneDescription")!;

    public static string ListeningPositionMicrophoneTitle => FeatureResources.ResourceManager.GetString("ListeningPositionMicrophoneTitle")!;

    public static string ListeningPositionMixChannelOutput => FeatureResources.ResourceManager.GetString("ListeningPositionMixChannelOutput")!;

    public static string ListeningPositionName => FeatureResources.ResourceManager.GetString("ListeningPositionName")!;

    public static string ListeningPositionPlaceMicrophoneAdditionalDescription => FeatureResources.ResourceManager.GetString("ListeningPositionPlaceMicrophoneAdditionalDescription")!;

    public static string ListeningPositionPlaceMicrophoneDescription => FeatureResources.ResourceManager.GetString("ListeningPositionPlaceMicrophoneDescription")!;

    public static string ListeningPositionPlaceMicrophoneTitle => FeatureResources.ResourceManager.GetString("ListeningPositionPlaceMicrophoneTitle")!;

    public static string ListeningPositionPresetBodyText => FeatureResources.ResourceManager.GetString("ListeningPositionPresetBodyText")!;

    public static string ListeningPositionPresetDescriptionText => FeatureResources.ResourceManager.GetString("ListeningPositionPresetDescriptionText")!;

    public static string ListeningPositionPresetSpeakerPresetText => FeatureResources.ResourceManager.GetString("ListeningPositionPresetSpeakerPresetText")!;

    public static string ListeningPositionRedirectionLevel => FeatureResources.ResourceManager.GetString("ListeningPositionRedirectionLevel")!;

    /// <summary>
    /// A placeholder string is returned like any other text. Whether it is shown as a hint or used
    /// as a default name depends on the control that reads it.
    /// </summary>
    public static string ListeningPositionRenamePlaceholder => FeatureResources.ResourceManager.GetString("ListeningPositionRenamePlaceholder")!;

    public static string ListeningPositionRoomCompensationComplete => FeatureResources.ResourceManager.GetString("ListeningPositionRoomCompensationComplete")!;

    public static string ListeningPositionSelectSpeakers => FeatureResources.ResourceManager.GetString("ListeningPositionSelectSpeakers")!;

    public static string ListeningPositionSetupDescription => FeatureResources.ResourceManager.GetString("ListeningPositionSetupDescription")!;

    public static string ListeningPositionSetupExisting => FeatureResources.ResourceManager.GetString("ListeningPositionSetupExisting")!;

    public static string ListeningPositionSetupNew => FeatureResources.ResourceManager.GetString("ListeningPositionSetupNew")!;

    public static string ListeningPositionSpeakerGroupEditDescription => FeatureResources.ResourceManager.GetString("ListeningPositionSpeakerGroupEditDescription")!;

    /// <summary>
    /// The latency and level title and description keys are independent. Reading them does not
    /// query any speaker.
    /// </summary>
    public static string ListeningPositionSpeakerLatencyDescription => FeatureResources.ResourceManager.GetString("ListeningPositionSpeakerLatencyDescription")!;

    public static string ListeningPositionSpeakerLatencyTitle => FeatureResources.ResourceManager.GetString("ListeningPositionSpeakerLatencyTitle")!;

    public static string ListeningPositionSpeakerLevel => FeatureResources.ResourceManager.GetString("ListeningPositionSpeakerLevel")!;

    public static string ListeningPositionSpeakerLevelDescription => FeatureResources.ResourceManager.GetString("ListeningPositionSpeakerLevelDescription")!;

    public static string ListeningPositionSpeakersIncluded => FeatureResources.ResourceManager.GetString("ListeningPositionSpeakersIncluded")!;

    public static string ListeningPositionStandAngleDescription => FeatureResources.ResourceManager.GetString("ListeningPositionStandAngleDescription")!;

    /// <summary>
    /// ListeningPositionSuccessfullyCreated and ListeningPositionSuccessfullyCreatedBody form a
    /// title and body pair, while ListeningPositionUnsuccessful is a separate single key with no
    /// body counterpart here.
    /// </summary>
    public static string ListeningPositionSuccessfullyCreated => FeatureResources.ResourceManager.GetString("ListeningPositionSuccessfullyCreated")!;

    public static string ListeningPositionSuccessfullyCreatedBody => FeatureResources.ResourceManager.GetString("ListeningPositionSuccessfullyCreatedBody")!;

    public static string ListeningPositionUnsuccessful => FeatureResources.ResourceManager.GetString("ListeningPositionUnsuccessful")!;

    public static string ListeningPositionUpdatePosition => FeatureResources.ResourceManager.GetString("ListeningPositionUpdatePosition")!;

    /// <summary>
    /// ListeningPositionUseAsDefault is the last property with the ListeningPosition prefix.
    /// Reading it sets no default; it only returns the label text.
    /// </summary>
    public static string ListeningPositionUseAsDefault => FeatureResources.ResourceManager.GetString("ListeningPositionUseAsDefault")!;

    /// <summary>
    /// Live follows the same rule as Hour and the other one-word keys: the whole word is the key,
    /// and a missing entry yields null.
    /// </summary>
    public static string Live => FeatureResources.ResourceManager.GetString("Live")!;

    /// <summary>
    /// LocalMediaAlbums, LocalMediaArtists and LocalMediaPlaylists close the class. They are
    /// separate from HeaderLabelPlaylists, so the two playlist texts can differ.
    /// </summary>
    public static string LocalMediaAlbums => FeatureResources.ResourceManager.GetString("LocalMediaAlbums")!;

    public static string LocalMediaArtists => FeatureResources.ResourceManager.GetString("LocalMediaArtists")!;

    /// <summary>
    /// As with every property here, a new accessor in this form needs a matching resource entry
    /// under the same key, or reading it returns null.
    /// </summary>
    public static string LocalMediaPlaylists => FeatureResources.ResourceManager.GetString("LocalMediaPlaylists")!;
}
