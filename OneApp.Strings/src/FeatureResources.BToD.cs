/*
 * Exposes named text values as read-only static properties. Each getter passes its own identifier,
 * taken with nameof, as the key to ResourceManager.GetString and returns the result unchanged. The
 * getters are expression-bodied, so nothing is cached here and every read performs a new lookup.
 * No getter depends on another, and none shares state beyond ResourceManager itself, so the
 * properties can be read in any order. The entries are kept in case-insensitive alphabetical order
 * by name, from BnrPauseFailed through DiagnosticsBluetooth.
 */
namespace OneApp.Strings;

public static partial class FeatureResources
{
    /// <summary>
    /// This is the pattern for every entry below. nameof(BnrPauseFailed) becomes the literal
    /// "BnrPauseFailed" at compile time, so the resource key always equals the property name
    /// exactly. Renaming the property with a refactoring tool also changes the key. The matching
    /// resource entry must be renamed at the same time, or the lookup will ask for a key that the
    /// resource data does not hold.
    /// </summary>
    public static string BnrPauseFailed => ResourceManager.GetString(nameof(BnrPauseFailed));
    /// <summary>
    /// No null check or fallback text is applied. Whatever GetString yields for the key reaches the
    /// caller as is, null included, so code that formats or displays the value sees exactly what
    /// the resource lookup produced.
    /// </summary>
    public static string BnrPlayFailed => ResourceManager.GetString(nameof(BnrPlayFailed));
    public static string BnrSourceSelectionFailed => ResourceManager.GetString(nameof(BnrSourceSelectionFailed));
    /// <summary>
    /// TrackInsertionFailed comes before TrackSkipFailed because, after the shared BnrTrack prefix,
    /// 'I' sorts before 'S'. Keeping this order lets a new Bnr entry be placed by its name alone.
    /// </summary>
    public static string BnrTrackInsertionFailed => ResourceManager.GetString(nameof(BnrTrackInsertionFailed));
    public static string BnrTrackSkipFailed => ResourceManager.GetString(nameof(BnrTrackSkipFailed));
    public static string BnrUpdateGenericMessage => ResourceManager.GetString(nameof(BnrUpdateGenericMessage));
    /// <summary>
    /// The bullets are fetched under separate keys, BulletOne and BulletTwo, so each can be read,
    /// and edited in the resource data, on its own. Nothing here joins them into one block of text.
    /// </summary>
    public static string BothSidesMustBeTurnedOnBulletOne => ResourceManager.GetString(nameof(BothSidesMustBeTurnedOnBulletOne));
    public static string BothSidesMustBeTurnedOnBulletTwo => ResourceManager.GetString(nameof(BothSidesMustBeTurnedOnBulletTwo));
    public static string BothSidesMustBeTurnedOnButtonTitle => ResourceManager.GetString(nameof(BothSidesMustBeTurnedOnButtonTitle));
    public static string BothSidesMustBeTurnedOnLabelHeader => ResourceManager.GetString(nameof(BothSidesMustBeTurnedOnLabelHeader));
    /// <summary>
    /// BracketType3rdLabel sorts before BracketTypeBOLabel and BracketTypeLabel because the digit
    /// '3' precedes letters in character order. The suffix after BracketType is the only part that
    /// differs among these three keys.
    /// </summary>
    public static string BracketType3rdLabel => ResourceManager.GetString(nameof(BracketType3rdLabel));
    public static string BracketTypeBOLabel => ResourceManager.GetString(nameof(BracketTypeBOLabel));
    public static string BracketTypeLabel => ResourceManager.GetString(nameof(BracketTypeLabel));
    public static string BrandedPlaylistsLabel => ResourceManager.GetString(nameof(BrandedPlaylistsLabel));
    /// <summary>
    /// The BS2Gen3 group sorts after BrandedPlaylistsLabel only when case is ignored: in lowercase,
    /// 'bs' follows 'br'. Under a strictly ordinal comparison, the capital 'S' (83) would come
    /// before 'r' (114) and even 'n' (110), which would put this group ahead of the Bnr keys. The
    /// order shown is therefore case-insensitive.
    /// </summary>
    public static string BS2Gen3TutorialStep_AllStandby_HelpText => ResourceManager.GetString(nameof(BS2Gen3TutorialStep_AllStandby_HelpText));
    public static string BS2Gen3TutorialStep_Bluetooth_HelpText => ResourceManager.GetString(nameof(BS2Gen3TutorialStep_Bluetooth_HelpText));
    public static string BS2Gen3TutorialStep_Join_HelpText => ResourceManager.GetString(nameof(BS2Gen3TutorialStep_Join_HelpText));
    public static string BS2Gen3TutorialStep_NextPrevious_HelpText => ResourceManager.GetString(nameof(BS2Gen3TutorialStep_NextPrevious_HelpText));
    public static string BS2Gen3TutorialStep_PlayPause_HelpText => ResourceManager.GetString(nameof(BS2Gen3TutorialStep_PlayPause_HelpText));
    public static string BS2Gen3TutorialStep_Volume_HelpText => ResourceManager.GetString(nameof(BS2Gen3TutorialStep_Volume_HelpText));
    /// <summary>
    /// ButtonComponentText precedes ButtonsWhenNearby because, after the common prefix Button, 'C'
    /// (compared as 'c') comes before 's'.
    /// </summary>
    public static string ButtonComponentText => ResourceManager.GetString(nameof(ButtonComponentText));
    public static string ButtonsWhenNearby => ResourceManager.GetString(nameof(ButtonsWhenNearby));
    /// <summary>
    /// The key comes from the identifier exactly as spelled, CalculatingProgres, so the resource
    /// entry must carry that same spelling. Changing the identifier's spelling alone would change
    /// the key the lookup asks for.
    /// </summary>
    public static string CalculatingProgres => ResourceManager.GetString(nameof(CalculatingProgres));
    public static string CardStereoPairingConnect => ResourceManager.GetString(nameof(CardStereoPairingConnect));
    public static string CardStereoPairingConnectedToProductName => ResourceManager.GetString(nameof(CardStereoPairingConnectedToProductName));
    public static string CartCreatedText => ResourceManager.GetString(nameof(CartCreatedText));
    public static string CartOperationPageTitle => ResourceManager.GetString(nameof(CartOperationPageTitle));
    public static string CartOrderedText => ResourceManager.GetString(nameof(CartOrderedText));
    public static string CartPreConditionFailedForNavigationToSite => ResourceManager.GetString(nameof(CartPreConditionFailedForNavigationToSite));
    public static string CaseButtonDescription => ResourceManager.GetString(nameof(CaseButtonDescription));
    /// <summary>
    /// These bullets appear as One, Three, Two because the list is sorted by name, not by display
    /// order. The position of a getter here has no bearing on where its text is shown, so new
    /// bullets should still be placed by name.
    /// </summary>
    public static string CasePreUpdateWarningBulletOne => ResourceManager.GetString(nameof(CasePreUpdateWarningBulletOne));
    public static string CasePreUpdateWarningBulletThree => ResourceManager.GetString(nameof(CasePreUpdateWarningBulletThree));
    public static string CasePreUpdateWarningBulletTwo => ResourceManager.GetString(nameof(CasePreUpdateWarningBulletTwo));
    public static string CasePreUpdateWarningSingleEarbudOperation => ResourceManager.GetString(nameof(CasePreUpdateWarningSingleEarbudOperation));
    /// <summary>
    /// CaseStreamningDescription and CaseStreamningTitle share the spelling Streamning. Each key
    /// must match its own identifier character for character.
    /// </summary>
    public static string CaseStreamningDescription => ResourceManager.GetString(nameof(CaseStreamningDescription));
    public static string CaseStreamningTitle => ResourceManager.GetString(nameof(CaseStreamningTitle));
    public static string ChangeFirstNamePlaceHolder => ResourceManager.GetString(nameof(ChangeFirstNamePlaceHolder));
    public static string ChangeLastNamePlaceHolder => ResourceManager.GetString(nameof(ChangeLastNamePlaceHolder));
    /// <summary>
    /// ChangeNamePlaceholder sorts after ChangeLastNamePlaceHolder because 'N' follows 'L'. It
    /// sorts before ChangesSavedText because, at the seventh character, 'N' precedes 's', and 's'
    /// in turn precedes the 'T' of ChangeTheLanguageOfVoiceNotifications when case is ignored.
    /// Placeholder and PlaceHolder differ in case, and each key must match its own identifier.
    /// </summary>
    public static string ChangeNamePlaceholder => ResourceManager.GetString(nameof(ChangeNamePlaceholder));
    public static string ChangesSavedText => ResourceManager.GetString(nameof(ChangesSavedText));
    public static string ChangeTheLanguageOfVoiceNotifications => ResourceManager.GetString(nameof(ChangeTheLanguageOfVoiceNotifications));
    public static string ChangeVoiceLanguage => ResourceManager.GetString(nameof(ChangeVoiceLanguage));
    public static string CheckMobileDeviceIsOnNetwork => ResourceManager.GetString(nameof(CheckMobileDeviceIsOnNetwork));
    public static string ChooseMediaNoFavouritesText => ResourceManager.GetString(nameof(ChooseMediaNoFavouritesText));
    public static string ChooseMediaNoOtherContentText => ResourceManager.GetString(nameof(ChooseMediaNoOtherContentText));
    public static string ChooseMediaNoPlaylistsText => ResourceManager.GetString(nameof(ChooseMediaNoPlaylistsText));
    public static string ChooseMediaNoTones => ResourceManager.GetString(nameof(ChooseMediaNoTones));
    public static string ChooseSecondarySpeakerText => ResourceManager.GetString(nameof(ChooseSecondarySpeakerText));
    public static string ClassicInterfaceBody => ResourceManager.GetString(nameof(ClassicInterfaceBody));
    public static string ClassicInterfaceHeader => ResourceManager.GetString(nameof(ClassicInterfaceHeader));
    public static string ClearQueueText => ResourceManager.GetString(nameof(ClearQueueText));
    /// <summary>
    /// ConnectBothEarbudsToCustomizeTheGesture precedes the Connected and Connecting keys because,
    /// once case is ignored, 'b' sorts before 'e' and 'i'. Connecting then precedes ConnectTo
    /// because 'i' comes before 't'.
    /// </summary>
    public static string ConnectBothEarbudsToCustomizeTheGesture => ResourceManager.GetString(nameof(ConnectBothEarbudsToCustomizeTheGesture));
    public static string ConnectedDeviceSelectDeviceForBelsabex => ResourceManager.GetString(nameof(ConnectedDeviceSelectDeviceForBelsabex));
    public static string ConnectedInput => ResourceManager.GetString(nameof(ConnectedInput));
    public static string ConnectingToXbox => ResourceManager.GetString(nameof(ConnectingToXbox));
    public static string ConnectToHotspotLabelBody => ResourceManager.GetString(nameof(ConnectToHotspotLabelBody));
    public static string ConnectToHotspotLabelHeader => ResourceManager.GetString(nameof(ConnectToHotspotLabelHeader));
    /// <summary>
    /// ConnectToWifi is a prefix of the entries that follow, so it sorts first among them. The
    /// Dialog, Label, Network, Please and Status groups then follow in the order of the word after
    /// ConnectToWifi.
    /// </summary>
    public static string ConnectToWifi => ResourceManager.GetString(nameof(ConnectToWifi));
    /// <summary>
    /// The empty-password message is split into separate Body and Title keys, while PasswordTooLong
    /// is a single key. None of these getters checks a password or holds a length limit; they only
    /// return text.
    /// </summary>
    public static string ConnectToWifiDialogPasswordEmptyBody => ResourceManager.GetString(nameof(ConnectToWifiDialogPasswordEmptyBody));
    public static string ConnectToWifiDialogPasswordEmptyTitle => ResourceManager.GetString(nameof(ConnectToWifiDialogPasswordEmptyTitle));
    public static string ConnectToWifiDialogPasswordTooLong => ResourceManager.GetString(nameof(ConnectToWifiDialogPasswordTooLong));
    public static string ConnectToWifiLabelPassword => ResourceManager.GetString(nameof(ConnectToWifiLabelPassword));
    public static string ConnectToWifiNetworkChanged => ResourceManager.GetString(nameof(ConnectToWifiNetworkChanged));
    public static string ConnectToWifiPleaseSelectWifiText => ResourceManager.GetString(nameof(ConnectToWifiPleaseSelectWifiText));
    /// <summary>
    /// The Status keys sort by the word after ConnectToWifiStatus, so AddProductToAccount comes
    /// first and Searching last. Their sequence here says nothing about the order in which any
    /// steps run.
    /// </summary>
    public static string ConnectToWifiStatusAddProductToAccount => ResourceManager.GetString(nameof(ConnectToWifiStatusAddProductToAccount));
    public static string ConnectToWifiStatusConnectToHotspot => ResourceManager.GetString(nameof(ConnectToWifiStatusConnectToHotspot));
    public static string ConnectToWifiStatusConnectToOriginalWifi => ResourceManager.GetString(nameof(ConnectToWifiStatusConnectToOriginalWifi));
    public static string ConnectToWifiStatusConnectToProduct => ResourceManager.GetString(nameof(ConnectToWifiStatusConnectToProduct));
    public static string ConnectToWifiStatusLoadingWifiList => ResourceManager.GetString(nameof(ConnectToWifiStatusLoadingWifiList));
    public static string ConnectToWifiStatusSaveCredentials => ResourceManager.GetString(nameof(ConnectToWifiStatusSaveCredentials));
    public static string ConnectToWifiStatusSearching => ResourceManager.GetString(nameof(ConnectToWifiStatusSearching));
    public static string ContentSearchError => ResourceManager.GetString(nameof(ContentSearchError));
    public static string ContentSourceSheetChangeSource => ResourceManager.GetString(nameof(ContentSourceSheetChangeSource));
    public static string ContentTriggerSpeakerInputTheatre => ResourceManager.GetString(nameof(ContentTriggerSpeakerInputTheatre));
    /// <summary>
    /// These two keys differ only in the case of the L in Textlayout and TextLayout. Each getter
    /// passes its own identifier, so each resource entry has to match its own casing. Whether a
    /// lookup would match regardless of case depends on how ResourceManager is set up, not on these
    /// getters.
    /// </summary>
    public static string ControlEditTextlayoutHidePassword => ResourceManager.GetString(nameof(ControlEditTextlayoutHidePassword));
    public static string ControlEditTextLayoutShowPassword => ResourceManager.GetString(nameof(ControlEditTextLayoutShowPassword));
    public static string ControlledProductsEditLabel => ResourceManager.GetString(nameof(ControlledProductsEditLabel));
    public static string ControlledProductsLabel => ResourceManager.GetString(nameof(ControlledProductsLabel));
    /// <summary>
    /// ControlsLabelLockscreenEnabled sits between the ControlledProducts keys and the
    /// ControlThirdParty keys. After Control, the 'l' of Controlled precedes the 's' of Controls,
    /// which precedes 'T' when case is ignored.
    /// </summary>
    public static string ControlsLabelLockscreenEnabled => ResourceManager.GetString(nameof(ControlsLabelLockscreenEnabled));
    public static string ControlThirdPartyDevicesDescription => ResourceManager.GetString(nameof(ControlThirdPartyDevicesDescription));
    public static string ControlThirdPartyDevicesProjectorMode => ResourceManager.GetString(nameof(ControlThirdPartyDevicesProjectorMode));
    public static string ControlThirdPartyDevicesProjectorModel => ResourceManager.GetString(nameof(ControlThirdPartyDevicesProjectorModel));
    public static string ControlThirdPartyDevicesTitle => ResourceManager.GetString(nameof(ControlThirdPartyDevicesTitle));
    /// <summary>
    /// These bullets use a digit suffix, Bullet1 to Bullet3, where earlier bullets use the words
    /// One, Two and Three. A new bullet added here needs a resource entry named exactly like its
    /// property, whichever style it follows.
    /// </summary>
    public static string CreateAccountBodyBullet1 => ResourceManager.GetString(nameof(CreateAccountBodyBullet1));
    public static string CreateAccountBodyBullet2 => ResourceManager.GetString(nameof(CreateAccountBodyBullet2));
    public static string CreateAccountBodyBullet3 => ResourceManager.GetString(nameof(CreateAccountBodyBullet3));
    public static string CreateAccountBodyMain => ResourceManager.GetString(nameof(CreateAccountBodyMain));
    public static string CreateAccountLabelHeader => ResourceManager.GetString(nameof(CreateAccountLabelHeader));
    public static string CreateAccountReceiveNewsText => ResourceManager.GetString(nameof(CreateAccountReceiveNewsText));
    public static string CreateDuplicate => ResourceManager.GetString(nameof(CreateDuplicate));
    public static string CreateJukeboxTitle => ResourceManager.GetString(nameof(CreateJukeboxTitle));
    public static string CreateListeningModesLoadingScopeText => ResourceManager.GetString(nameof(CreateListeningModesLoadingScopeText));
    /// <summary>
    /// CreateNew precedes CreateNewHome because it is a prefix of that name, as ConnectToWifi
    /// precedes its longer variants above.
    /// </summary>
    public static string CreateNew => ResourceManager.GetString(nameof(CreateNew));
    public static string CreateNewHome => ResourceManager.GetString(nameof(CreateNewHome));
    public static string CreateRoomCompensationFilter => ResourceManager.GetString(nameof(CreateRoomCompensationFilter));
    public static string CreateUserPlaylistPageAddedToPlaylist => ResourceManager.GetString(nameof(CreateUserPlaylistPageAddedToPlaylist));
    public static string CreateUserPlaylistTitle => ResourceManager.GetString(nameof(CreateUserPlaylistTitle));
    /// <summary>
    /// CreatingPanicLogFile follows every Create key because the sixth character is 'i' in Creating
    /// and 'e' in Create.
    /// </summary>
    public static string CreatingPanicLogFile => ResourceManager.GetString(nameof(CreatingPanicLogFile));
    public static string CurtainControlNarrowBody => ResourceManager.GetString(nameof(CurtainControlNarrowBody));
    public static string CurtainControlNarrowHeader => ResourceManager.GetString(nameof(CurtainControlNarrowHeader));
    public static string CurtainControlPageDescription => ResourceManager.GetString(nameof(CurtainControlPageDescription));
    public static string CurtainControlTitle => ResourceManager.GetString(nameof(CurtainControlTitle));
    public static string CurtainControlWideBody => ResourceManager.GetString(nameof(CurtainControlWideBody));
    public static string CurtainControlWideHeader => ResourceManager.GetString(nameof(CurtainControlWideHeader));
    public static string CustomiseControlHeadsetHeader => ResourceManager.GetString(nameof(CustomiseControlHeadsetHeader));
    public static string CustomiseControlsLabel => ResourceManager.GetString(nameof(CustomiseControlsLabel));
    /// <summary>
    /// DateAndTimeLabel precedes the DateTime keys because of the 'A' after Date, and Today and
    /// Yesterday then sort by their first letters. These getters return text only and do no date
    /// calculation.
    /// </summary>
    public static string DateAndTimeLabel => ResourceManager.GetString(nameof(DateAndTimeLabel));
    public static string DateTimeTodayLabel => ResourceManager.GetString(nameof(DateTimeTodayLabel));
    public static string DateTimeYesterdayLabel => ResourceManager.GetString(nameof(DateTimeYesterdayLabel));
    /// <summary>
    /// The DE10 group comes before DE16 and DE9 because names are compared character by character,
    /// not as numbers. '1' before '9' puts DE10 and DE16 ahead of DE9, even though 10 and 16 are
    /// larger than 9.
    /// </summary>
    public static string DE10CalranexTutorialStepAcceptCallHelpText => ResourceManager.GetString(nameof(DE10CalranexTutorialStepAcceptCallHelpText));
    public static string DE10CalranexTutorialStepEndCallHelpText => ResourceManager.GetString(nameof(DE10CalranexTutorialStepEndCallHelpText));
    /// <summary>
    /// The plain DE10 tutorial keys follow the Calranex ones because 'C' precedes 'T'. Both sets
    /// name AcceptCall and EndCall steps, so each step has its own key and its own resource entry.
    /// </summary>
    public static string DE10TutorialStepAcceptCallHelpText => ResourceManager.GetString(nameof(DE10TutorialStepAcceptCallHelpText));
    public static string DE10TutorialStepEndCallHelpText => ResourceManager.GetString(nameof(DE10TutorialStepEndCallHelpText));
    public static string DE10TutorialStepPlayPauseHelpText => ResourceManager.GetString(nameof(DE10TutorialStepPlayPauseHelpText));
    public static string DE10TutorialStepSurroundingsHelpText => ResourceManager.GetString(nameof(DE10TutorialStepSurroundingsHelpText));
    public static string DE10TutorialStepSurroundingsInACallHelpText => ResourceManager.GetString(nameof(DE10TutorialStepSurroundingsInACallHelpText));
    public static string DE10TutorialStepVolumeHelpText => ResourceManager.GetString(nameof(DE10TutorialStepVolumeHelpText));
    public static string DE16GesturesGroupControlOptionMediaExplanationText => ResourceManager.GetString(nameof(DE16GesturesGroupControlOptionMediaExplanationText));
    public static string DE9TutorialStepAcceptCallHelpText => ResourceManager.GetString(nameof(DE9TutorialStepAcceptCallHelpText));
    public static string DE9TutorialStepEndCallHelpText => ResourceManager.GetString(nameof(DE9TutorialStepEndCallHelpText));
    public static string DE9TutorialStepPlayPauseHelpText => ResourceManager.GetString(nameof(DE9TutorialStepPlayPauseHelpText));
    public static string DE9TutorialStepSurroundingsHelpText => ResourceManager.GetString(nameof(DE9TutorialStepSurroundingsHelpText));
    public static string DE9TutorialStepSurroundingsInACallHelpText => ResourceManager.GetString(nameof(DE9TutorialStepSurroundingsInACallHelpText));
    public static string DE9TutorialStepVolumeHelpText => ResourceManager.GetString(nameof(DE9TutorialStepVolumeHelpText));
    /// <summary>
    /// The keys from here to DeezerWelcomeTitle follow the DE9 group because, ignoring case, the
    /// second characters match, and the third compares '9' with 'e'. Digits sort before letters.
    /// </summary>
    public static string DeezerAuthenticateDialogNoThanks => ResourceManager.GetString(nameof(DeezerAuthenticateDialogNoThanks));
    public static string DeezerAuthenticateDialogSeeOffer => ResourceManager.GetString(nameof(DeezerAuthenticateDialogSeeOffer));
    public static string DeezerAuthenticateDialogSubscriptionRequired => ResourceManager.GetString(nameof(DeezerAuthenticateDialogSubscriptionRequired));
    public static string DeezerAuthenticateLabelHeader => ResourceManager.GetString(nameof(DeezerAuthenticateLabelHeader));
    public static string DeezerBusyError => ResourceManager.GetString(nameof(DeezerBusyError));
    public static string DeezerLoginWrongEmailOrPassword => ResourceManager.GetString(nameof(DeezerLoginWrongEmailOrPassword));
    public static string DeezerMyPlaylists => ResourceManager.GetString(nameof(DeezerMyPlaylists));
    public static string DeezerSpecificSearchError => ResourceManager.GetString(nameof(DeezerSpecificSearchError));
    public static string DeezerStatusLabel => ResourceManager.GetString(nameof(DeezerStatusLabel));
    public static string DeezerWelcomeTitle => ResourceManager.GetString(nameof(DeezerWelcomeTitle));
    public static string DefaultGatewayLabel => ResourceManager.GetString(nameof(DefaultGatewayLabel));
    public static string DeleteListeningPositionPrompt => ResourceManager.GetString(nameof(DeleteListeningPositionPrompt));
    public static string DeleteSoundModePrompt => ResourceManager.GetString(nameof(DeleteSoundModePrompt));
    public static string DeleteThirdPartyLoginCode => ResourceManager.GetString(nameof(DeleteThirdPartyLoginCode));
    public static string DemoStereoSoundButtonText => ResourceManager.GetString(nameof(DemoStereoSoundButtonText));
    public static string DemoStereoSoundDescription => ResourceManager.GetString(nameof(DemoStereoSoundDescription));
    public static string DemoStereoSoundSettingsText => ResourceManager.GetString(nameof(DemoStereoSoundSettingsText));
    public static string DemoStereoSoundTitle => ResourceManager.GetString(nameof(DemoStereoSoundTitle));
    public static string DeviceDetailsNewVersionAvailable => ResourceManager.GetString(nameof(DeviceDetailsNewVersionAvailable));
    public static string DeviceHistoryTitle => ResourceManager.GetString(nameof(DeviceHistoryTitle));
    /// <summary>
    /// The DH14 steps carry different sets of suffixes. AutomaticOnOff and BluetoothPairing have
    /// HelpText and AdditionalHelpText but no Title. ManualOnOff, PauseResume and QuickListen have
    /// HelpText and Title. GesturesControl, MediaVolumeAdjustment and WorldVolume have HelpText
    /// only. A step without a Title property here has no Title key to read from this class.
    /// </summary>
    public static string DH14TutorialStep_AutomaticOnOff_AdditionalHelpText => ResourceManager.GetString(nameof(DH14TutorialStep_AutomaticOnOff_AdditionalHelpText));
    public static string DH14TutorialStep_AutomaticOnOff_HelpText => ResourceManager.GetString(nameof(DH14TutorialStep_AutomaticOnOff_HelpText));
    public static string DH14TutorialStep_BluetoothPairing_AdditionalHelpText => ResourceManager.GetString(nameof(DH14TutorialStep_BluetoothPairing_AdditionalHelpText));
    public static string DH14TutorialStep_BluetoothPairing_HelpText => ResourceManager.GetString(nameof(DH14TutorialStep_BluetoothPairing_HelpText));
    public static string DH14TutorialStep_GesturesControl_HelpText => ResourceManager.GetString(nameof(DH14TutorialStep_GesturesControl_HelpText));
    public static string DH14TutorialStep_ManualOnOff_HelpText => ResourceManager.GetString(nameof(DH14TutorialStep_ManualOnOff_HelpText));
    public static string DH14TutorialStep_ManualOnOff_Title => ResourceManager.GetString(nameof(DH14TutorialStep_ManualOnOff_Title));
    public static string DH14TutorialStep_MediaVolumeAdjustment_HelpText => ResourceManager.GetString(nameof(DH14TutorialStep_MediaVolumeAdjustment_HelpText));
    public static string DH14TutorialStep_PauseResume_HelpText => ResourceManager.GetString(nameof(DH14TutorialStep_PauseResume_HelpText));
    public static string DH14TutorialStep_PauseResume_Title => ResourceManager.GetString(nameof(DH14TutorialStep_PauseResume_Title));
    public static string DH14TutorialStep_QuickListen_HelpText => ResourceManager.GetString(nameof(DH14TutorialStep_QuickListen_HelpText));
    public static string DH14TutorialStep_QuickListen_Title => ResourceManager.GetString(nameof(DH14TutorialStep_QuickListen_Title));
    public static string DH14TutorialStep_WorldVolume_HelpText => ResourceManager.GetString(nameof(DH14TutorialStep_WorldVolume_HelpText));
    /// <summary>
    /// DH17 sorts after DH14 because '7' follows '4'. Every DH17 step has exactly a HelpText and a
    /// Title key, with no AdditionalHelpText.
    /// </summary>
    public static string DH17TutorialStep_Assistant_HelpText => ResourceManager.GetString(nameof(DH17TutorialStep_Assistant_HelpText));
    public static string DH17TutorialStep_Assistant_Title => ResourceManager.GetString(nameof(DH17TutorialStep_Assistant_Title));
    public static string DH17TutorialStep_HoldResume_HelpText => ResourceManager.GetString(nameof(DH17TutorialStep_HoldResume_HelpText));
    public static string DH17TutorialStep_HoldResume_Title => ResourceManager.GetString(nameof(DH17TutorialStep_HoldResume_Title));
    public static string DH17TutorialStep_MuteMicUC_HelpText => ResourceManager.GetString(nameof(DH17TutorialStep_MuteMicUC_HelpText));
    public static string DH17TutorialStep_MuteMicUC_Title => ResourceManager.GetString(nameof(DH17TutorialStep_MuteMicUC_Title));
    public static string DH17TutorialStep_OwnVoice_HelpText => ResourceManager.GetString(nameof(DH17TutorialStep_OwnVoice_HelpText));
    public static string DH17TutorialStep_OwnVoice_Title => ResourceManager.GetString(nameof(DH17TutorialStep_OwnVoice_Title));
    public static string DH17TutorialStep_RaiseHand_HelpText => ResourceManager.GetString(nameof(DH17TutorialStep_RaiseHand_HelpText));
    public static string DH17TutorialStep_RaiseHand_Title => ResourceManager.GetString(nameof(DH17TutorialStep_RaiseHand_Title));
    public static string DH17TutorialStep_RejectCall_HelpText => ResourceManager.GetString(nameof(DH17TutorialStep_RejectCall_HelpText));
    public static string DH17TutorialStep_RejectCall_Title => ResourceManager.GetString(nameof(DH17TutorialStep_RejectCall_Title));
    public static string DH17TutorialStep_TeamsControl_HelpText => ResourceManager.GetString(nameof(DH17TutorialStep_TeamsControl_HelpText));
    public static string DH17TutorialStep_TeamsControl_Title => ResourceManager.GetString(nameof(DH17TutorialStep_TeamsControl_Title));
    public static string DH17TutorialStep_TerminateCall_HelpText => ResourceManager.GetString(nameof(DH17TutorialStep_TerminateCall_HelpText));
    public static string DH17TutorialStep_TerminateCall_Title => ResourceManager.GetString(nameof(DH17TutorialStep_TerminateCall_Title));
    /// <summary>
    /// DH2 follows DH17 because '2' sorts after '1'. Within each step the suffixes sort as
    /// AdditionalHelpText, HelpText, Title. AcceptCall, ChatBalance, OwnVoice, PlayPause,
    /// SwitchingModes, Transparency and the Connect step have all three. MuteMic, RejectCall,
    /// TurnOnOff, Volume and the Pairing step have only HelpText and Title.
    /// </summary>
    public static string DH2TutorialStep_AcceptCall_AdditionalHelpText => ResourceManager.GetString(nameof(DH2TutorialStep_AcceptCall_AdditionalHelpText));
    public static string DH2TutorialStep_AcceptCall_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_AcceptCall_HelpText));
    public static string DH2TutorialStep_AcceptCall_Title => ResourceManager.GetString(nameof(DH2TutorialStep_AcceptCall_Title));
    public static string DH2TutorialStep_ChatBalance_AdditionalHelpText => ResourceManager.GetString(nameof(DH2TutorialStep_ChatBalance_AdditionalHelpText));
    public static string DH2TutorialStep_ChatBalance_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_ChatBalance_HelpText));
    public static string DH2TutorialStep_ChatBalance_Title => ResourceManager.GetString(nameof(DH2TutorialStep_ChatBalance_Title));
    public static string DH2TutorialStep_MuteMic_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_MuteMic_HelpText));
    public static string DH2TutorialStep_MuteMic_Title => ResourceManager.GetString(nameof(DH2TutorialStep_MuteMic_Title));
    public static string DH2TutorialStep_OwnVoice_AdditionalHelpText => ResourceManager.GetString(nameof(DH2TutorialStep_OwnVoice_AdditionalHelpText));
    public static string DH2TutorialStep_OwnVoice_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_OwnVoice_HelpText));
    public static string DH2TutorialStep_OwnVoice_Title => ResourceManager.GetString(nameof(DH2TutorialStep_OwnVoice_Title));
    public static string DH2TutorialStep_PlayPause_AdditionalHelpText => ResourceManager.GetString(nameof(DH2TutorialStep_PlayPause_AdditionalHelpText));
    public static string DH2TutorialStep_PlayPause_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_PlayPause_HelpText));
    public static string DH2TutorialStep_PlayPause_Title => ResourceManager.GetString(nameof(DH2TutorialStep_PlayPause_Title));
    public static string DH2TutorialStep_RejectCall_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_RejectCall_HelpText));
    public static string DH2TutorialStep_RejectCall_Title => ResourceManager.GetString(nameof(DH2TutorialStep_RejectCall_Title));
    public static string DH2TutorialStep_SwitchingModes_AdditionalHelpText => ResourceManager.GetString(nameof(DH2TutorialStep_SwitchingModes_AdditionalHelpText));
    public static string DH2TutorialStep_SwitchingModes_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_SwitchingModes_HelpText));
    public static string DH2TutorialStep_SwitchingModes_Title => ResourceManager.GetString(nameof(DH2TutorialStep_SwitchingModes_Title));
    public static string DH2TutorialStep_Transparency_AdditionalHelpText => ResourceManager.GetString(nameof(DH2TutorialStep_Transparency_AdditionalHelpText));
    public static string DH2TutorialStep_Transparency_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_Transparency_HelpText));
    public static string DH2TutorialStep_Transparency_Title => ResourceManager.GetString(nameof(DH2TutorialStep_Transparency_Title));
    public static string DH2TutorialStep_TurnOnOff_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_TurnOnOff_HelpText));
    public static string DH2TutorialStep_TurnOnOff_Title => ResourceManager.GetString(nameof(DH2TutorialStep_TurnOnOff_Title));
    public static string DH2TutorialStep_Volume_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_Volume_HelpText));
    public static string DH2TutorialStep_Volume_Title => ResourceManager.GetString(nameof(DH2TutorialStep_Volume_Title));
    public static string DH2TutorialStep_XboxConnect_AdditionalHelpText => ResourceManager.GetString(nameof(DH2TutorialStep_XboxConnect_AdditionalHelpText));
    public static string DH2TutorialStep_XboxConnect_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_XboxConnect_HelpText));
    public static string DH2TutorialStep_XboxConnect_Title => ResourceManager.GetString(nameof(DH2TutorialStep_XboxConnect_Title));
    public static string DH2TutorialStep_XboxPairing_HelpText => ResourceManager.GetString(nameof(DH2TutorialStep_XboxPairing_HelpText));
    public static string DH2TutorialStep_XboxPairing_Title => ResourceManager.GetString(nameof(DH2TutorialStep_XboxPairing_Title));
    /// <summary>
    /// DHCPLabel follows every DH14, DH17 and DH2 key because its third character, 'C', sorts after
    /// the digits '1' and '2'.
    /// </summary>
    public static string DHCPLabel => ResourceManager.GetString(nameof(DHCPLabel));
    /// <summary>
    /// The Diagnostics keys follow DHCPLabel because 'i' comes after 'H' once case is ignored.
    /// Available then precedes Bluetooth by first letter.
    /// </summary>
    public static string DiagnosticsAvailable => ResourceManager.GetString(nameof(DiagnosticsAvailable));
    /// <summary>
    /// DiagnosticsBluetooth is the last entry. A new key goes at its alphabetical place among the
    /// entries above and needs a resource entry with exactly its name, since the getter passes only
    /// that name to GetString.
    /// </summary>
    public static string DiagnosticsBluetooth => ResourceManager.GetString(nameof(DiagnosticsBluetooth));
}
