/*
 * Holds fixed strings and one version value shared across the app, grouped into three holders.
 * EcomValues holds short keys, some with a colon prefix. MozartConstants holds speaker-role,
 * source and model values. ResourceIds holds element and icon ids, a few header words and API
 * prefixes. Nothing here keeps state or depends on call order: each value is fixed at compile time
 * or when its class is first used. ResourceIds.CombinedId is the only method, and it joins two id
 * parts into one.
 */
namespace OneApp.Strings.Constants
{
    /// <summary>
    /// A non-static class whose members are all static read-only properties, each returning one
    /// literal. Because they are properties and not const fields, C# won't accept them where a
    /// compile-time constant is required, such as a switch case label or an attribute argument.
    /// Their values are read at run time, so they are not copied into calling assemblies.
    /// </summary>
    public class EcomValues
    {
        public static string Cart { get => "cart"; }
        /// <summary>
        /// The only value here ending in a colon; the colon is part of the string, so joining it
        /// with another value adds no separator of its own, e.g. with Cart the result is
        /// "ecom:cart".
        /// </summary>
        public static string Ecom { get => "ecom:"; }
        public static string SoftwareUpdate { get => "SoftwareUpdate"; }
        public static string Tutorial { get => "Tutorial"; }
        public static string TutorialDranolor { get => "TutorialDranolor"; }
        public static string TutorialDranolorMultiroom { get => "TutorialDranolorMultiroom"; }
        /// <summary>
        /// The property name and its value differ: Multiroom returns "faqMultiroom", and that
        /// prefixed text is what any comparison sees.
        /// </summary>
        public static string Multiroom { get => "faqMultiroom"; }
        /// <summary>
        /// These two values carry an "app:" prefix inside the literal, while the entries above have
        /// none; the prefix is part of the string callers receive.
        /// </summary>
        public static string ChooseDealer { get => "app:chooseDealer"; }
        public static string TidalWelcome { get => "app:tidalLanding"; }
    }

    /// <summary>
    /// Every field here is either const or static readonly. C# copies a const value into each
    /// calling assembly at compile time, so a changed const only takes effect in code rebuilt
    /// against it. A static readonly field is read from this class at run time, which is also what
    /// lets the arrays and the Version object live here.
    /// </summary>
    public static class MozartConstants
    {
        public const string Virtual = "Virtual";
        public const string None = "None";
        /// <summary>
        /// The position values are compact PascalCase words with no spaces, while the four ...Name
        /// values below are spaced words; no shown code converts between the two forms, so an exact
        /// comparison across the sets never matches.
        /// </summary>
        public const string LeftSurroundVirtual = "LeftSurroundVirtual";
        public const string RightSurroundVirtual = "RightSurroundVirtual";
        public const string LeftHeightVirtual = "LeftHeightVirtual";
        public const string RightHeightVirtual = "RightHeightVirtual";
        public const string LeftSideFiring = "LeftSideFiring";
        public const string RightSideFiring = "RightSideFiring";
        public const string LeftUpFiring = "LeftUpFiring";
        public const string RightUpFiring = "RightUpFiring";
        public const string LeftSurround = "LeftSurround";
        public const string RightSurround = "RightSurround";
        public const string LeftFrontHeight = "LeftFrontHeight";
        public const string RightFrontHeight = "RightFrontHeight";
        public const string LeftWideVirtualName = "Left Wide Virtual";
        public const string RightWideVirtualName = "Right Wide Virtual";
        public const string LeftElevatedVirtualName = "Left Elevated Virtual";
        public const string RightElevatedVirtualName = "Right Elevated Virtual";
        public const string OtherSpeakerType = "Other";
        /// <summary>
        /// Holds a display name. The numeric type ids for the same receiver are in
        /// ZaldelioReceiverProductTypeIds below.
        /// </summary>
        public const string ZaldelioReceiver = "Zaldelio R1";
        /// <summary>
        /// Short lowercase codes that differ only in their last character, so telling left from
        /// right needs a comparison of the whole string.
        /// </summary>
        public const string PowerLinkLeft = "pl1l";
        public const string PowerLinkRight = "pl1r";
        /// <summary>
        /// These source values are lowercase camelCase. The matching display names in
        /// NonLocalizableStrings are capitalised differently ("Deezer", "TIDAL"). Default .NET
        /// string equality is case-sensitive, so values from the two classes don't compare equal.
        /// </summary>
        public const string ClassicsAdapter = "classicsAdapter";
        public const string NetRadio = "netRadio";
        public const string Deezer = "deezer";
        public const string Tidal = "tidal";
        /// <summary>
        /// Begins with the ClassicsAdapter text followed by "://CD/", but it is written out as its
        /// own literal, so changing ClassicsAdapter leaves this value as it is.
        /// </summary>
        public const string ClassicsAdapterSource = "classicsAdapter://CD/";

        /// <summary>
        /// Held as a string of digits rather than a number, so comparisons against it are text
        /// comparisons: "01454530" or the same digits with a space would not be equal to it.
        /// </summary>
        public const string Zaldelio28CosmicBlackItemTypeId = "1454530";

        /// <summary>
        /// A static readonly array of five id strings, created once when the class is first used. A
        /// membership test such as Contains compares whole strings, so "151" or "15140" would not
        /// be found.
        /// </summary>
        public static readonly string[] ZaldelioReceiverProductTypeIds = new[]
        {
            "1514",
            "1515",
            "1516",
            "1517",
            "1518"
        };

        /// <summary>
        /// Entries are full display names including the space, so an exact membership test won't
        /// find a name with different spacing or casing.
        /// </summary>
        public static readonly string[] SpeakersThatHasSpeakerPreset = new[]
        {
            "Zaldelio 8",
            "Zaldelio 28",
            "Zaldelio 50",
            "Zaldelio 90",
        };

        /// <summary>
        /// A two-part System.Version leaves Build and Revision undefined (-1). Each part compares
        /// as an integer, so 1.68 is greater than 1.7 (68 &gt; 7). An undefined part sorts below
        /// any defined one, so 1.68 is less than 1.68.0. A test such as version &gt;=
        /// Chromecast2Version therefore passes for 1.68.0 and 1.69 but fails for 1.67.9.
        /// </summary>
        public static readonly System.Version Chromecast2Version = new System.Version(1, 68);
    }

    /// <summary>
    /// A static class of const strings: mostly ids of views, buttons, layouts and icons, grouped
    /// under screen comments, plus a few header words and API prefixes near the end. Each value is
    /// copied into callers at compile time. Several fields share a value and so name the same
    /// element.
    /// </summary>
    public static class ResourceIds
    {
        /// <summary>
        /// A dotted, reverse-domain style identifier rather than an element id; the whole dotted
        /// string is one value and compares as one.
        /// </summary>
        public const string AppName = "com.bang_allavel.OneApp";

        //Welcome
        public const string WelcomeTextViewTitle = "WelcomeTextViewTitle";
		public const string WelcomeButtonSignIn = "WelcomeButtonSignIn";
		public const string WelcomeButtonRegister = "WelcomeButtonRegister";
		public const string WelcomeContainerSkipButton = "WelcomeContainerSkipButton";
        public const string ForgotPasswordTextFieldEmail = "ForgotPasswordTextFieldEmail";

        public const string DialogId = "DialogId";

        public const string GoogleCastPrivacyPolicyAcceptButton = "GoogleCastPrivacyPolicyAcceptButton";
        public const string GoogleCastGetStartedButton = "GoogleCastGetStartedButton";

        public const string CheckForUpdatesButton = "CheckForUpdatesButton";
        
        public const string AddProductWifiButtonNext = "AddProductWifiButtonNext";

        public const string NoSoftwareUpdatesNextButton = "NoSoftwareUpdatesNextButton";

        //Google Cast
        public const string GoogleCastSetupFirstProductNoThanksButton = "GoogleCastSetupFirstProductNoThanksButton";
        public const string GoogleCastSetupNoThanksButton = "GoogleCastSetupNoThanksButton";

        public const string DeezerSignInButtonSignIn = "DeezerSignInButtonSignIn";

        public const string OptionsMoreButton = "OptionsMoreButton";
        public const string MediaItemPlayNowButton = "MediaItemPlayNowButton";
        public const string MediaItemPlayNextButton = "MediaItemPlayNextButton";
        public const string MediaItemPlayLastButton = "MediaItemPlayLastButton";
        public const string MediaItemPlayMixButton = "MediaItemPlayMixButton";
        public const string MediaItemFavoriteButton = "MediaItemFavoriteButton";
        public const string MediaItemGoToArtistButton = "MediaItemGoToArtistButton";
        public const string MediaItemDeleteButton = "MediaItemDeleteButton";
        public const string MediaItemAsAsPresetButton = "MediaItemAsAsPresetButton";


        // Toolbar
        public const string NavigateToProductSelectorButton = "NavigateToProductSelectorButton";
        public const string NavigateToSettingsButton = "NavigateToSettingsButton";
        public const string NavigateToAddProductFromToolbarButton = "NavigateToAddProductFromToolbarButton";
        public const string NavigateToNotificationCenterButton = "NavigateToNotificationCenterButton";
        public const string NavigateToPlayerButton = "NavigateToPlayerButton";

        public const string PlaybackSourceTypeButton = "PlaybackSourceTypeButton";
        public const string PlaybackStandbyButton = "PlaybackStandbyButton";
        public const string PlaybackStandbyAllButton = "PlaybackStandbyAllButton";

        public const string NavigateToExpandButton = "NavigateToExpandButton";
        
        // Product selector
        public const string NavigateToMyProductsButton = "NavigateToMyProductsButton";
        
        public const string ExpandHelpButton = "ExpandHelpButton";

        public const string NavigateToRadioShowButton = "NavigateToRadioShowButton";
        /// <summary>
        /// Unlike most entries here, the value does not repeat the field name; code using this
        /// field receives the literal shown, not "NavigateToActiveProductsButton".
        /// </summary>
        public const string NavigateToActiveProductsButton = "NavigateToActivsolleDexsButton";
        
        //Player
        public const string BackButtonId = "BackButtonId";
        public const string CloseButtonId = "CloseButtonId";
        public const string PlayerQueueButton = "PlayerQueueButton";
        public const string ActiveSourcesLayout = "ActiveSourcesLayout";

        //New Homeshell layout ids
        public const string PlayerContainerFrameLayoutRoot = "PlayerContainerFrameLayoutRoot";
        public const string PlayerDrawerLayout = "PlayerDrawerLayout";
        public const string PresetOptionsEditButton = "PresetOptionsEditButton";
        public const string OpenSpotifyButton = "OpenSpotifyButton";
        public const string PresetOptionsDeleteButton = "PresetOptionsDeleteButton";
        public const string PresetsViewLayout = "PresetsViewLayout";
        public const string PresetEditorLayoutContent = "PresetEditorLayoutContent";
        public const string SettingsButtonMusic = "SettingsButtonMusic";
        public const string MusicSettingsLayoutContent = "MusicSettingsLayoutContent";
        public const string SaveButton = "SaveButton";
        public const string CreateNewButton = "CreateNewButton";

        //Netradio
        public const string ResetButton = "ResetButton";
        public const string NetradioPreset1 = "NetradioPreset1";
        public const string NetradioPreset2 = "NetradioPreset2";
        public const string NetradioPreset3 = "NetradioPreset3";
        public const string NetradioPreset4 = "NetradioPreset4";
        public const string NetradioPlayNow = "NetradioPlayNow";
        public const string NetradioAddToFav = "NetradioAddToFav";
        public const string NetradioRemoveFromFav = "NetradioRemoveFromFav";
        public const string AssignToFavMenu = "AssignToFavMenu";

        // Login view
        public const string SignInWithEmailButtonId = "SignInWithEmailButton";
        public const string SignInButtonId = "SignInButtonSignIn";
        public const string UsernameFieldId = "SignInTextFieldUserName";
        public const string PasswordFieldId = "SignInTextFieldPassword";
        public const string CreateAccountFirstNameFieldId = "CreateAccountFirstNameFieldId";
        public const string CreateAccountLastNameFieldId = "CreateAccountLastNameFieldId";
        public const string CreateAccountEmailFieldId = "CreateAccountEmailFieldId";
        public const string CreateAccountButtonId = "CreateAccountButtonId";
        public const string CreateAccountFromSignInButtonId = "CreateAccountFromSignInButtonId";
        public const string CreateAccountFullNameLabelId = "CreateAccountFullNameLabel";

        //Home Screen
        public const string HomeLayout = "HomeRelativeLayoutParent";
        public const string AlertDialogTitleId = "alertTitle";
        
        //Register view
        public const string ShowRegisterViewId = "SignInButtonShowRegister";
        public const string RegisterLayout = "RegisterLayoutContent";
        public const string RegisterTextFieldNameId = "RegisterTextFieldName";
        public const string RegisterTextFieldEmailId = "RegisterTextFieldEmail";
        public const string RegisterTextFieldPasswordId = "RegisterTextFieldPassword";
        public const string RegisterTextFieldRepeatPasswordId = "RegisterTextFieldRepeatPassword";
        public const string RegisterButtonNextId = "RegisterButtonNext";
        public const string RegisterButtonRegisterId = "RegisterButtonRegister";
        public const string RegisterCheckBoxAcceptTermsId = "RegisterCheckBoxAcceptTerms";

        //Forgot password view
        public const string ShowForgotPasswordViewId = "SignInButtonShowForgotPassword";

        //Account settings view
        public const string AccountSettingsButtonId = "SettingsButtonAccountSettings";
        public const string AccountSettingsLayout = "AccountSettingsLayoutContent";
        public const string AccountSettingsFirstNameId = "AccountSettingsTextFieldFirstName";
        public const string AccountSettingsLastNameId = "AccountSettingsTextFieldLastName";
        public const string AccountSettingsAddressId = "AccountSettingsTextFieldAddress";

        //About hidden view
        public const string AboutButtonId = "MenuButtonAbout";
        public const string AboutLayout = "AboutLayoutContent";
        
        //About
        public const string SettingsButtonAbout = "SettingsButtonAbout";
        public const string AboutVersionTextId = "AboutTextViewVersion";

        //Deezer View
        public const string DeezerHeaderId = "DeezerConfigHeaderControl";
        public const string DeezerSettingsLayoytId = "DeezerWelcomeFragment";
        public const string DeezerWelcomeButtonSignInId = "DeezerWelcomeButtonSignIn";
        public const string DeezerWelcomeButtonSignOutId = "DeezerWelcomeButtonSignOut";
        public const string DeezerConnectButtonId = "DeezerConfigAuthenticate";

        //Deezer login
        public const string DeezerAuthLayout = "DeezerAuthenticateLayoutContent";
        /// <summary>
        /// A lowercase snake_case value, unlike the PascalCase ids in the rest of the login groups.
        /// </summary>
        public const string DeezerLoginSubmitFormId = "login_form_submit";

        //Menu
        public const string HomeMenuViewId = "HomeMenuView";
        public const string HomeDrawerLayoutId = "HomeDrawerLayout";
        public const string HomeBurgerMenuButtonId = "HomeBurgerMenuButtonId";

        //Log viewer
        public const string LogViewerLayout = "LogViewerLayoutContent";
        public const string LogViewerFeedBackId = "LogViewerMenuItemFeedback";

        //Email view
        public const string FeedbackInputMessageId = "input_message";

        //Settings
        public const string SettingsMyProductsButtonId = "SettingsButtonMyProducts";
        public const string SettingsAccountButtonId = "SettingsButtonAccount";
        /// <summary>
        /// This value has no Button or Id suffix, unlike its neighbours, and the field name has
        /// none either.
        /// </summary>
        public const string SettingsSetupOverview = "SettingsSetupOverview";
        public const string SettingsDranoLorButtonId = "SettingsButtonDranoLor";
        public const string SettingsRadioButtonId = "SettingsButtonRadio";
        public const string SettingsSupportButtonId = "SettingsButtonSupport";

        // My Products
        public const string MyProdyctsHeaderId = "MasterViewHeaderControl";
        public const string MyProductsRowTextId = "ProductSimpleTextViewName";
        public const string AddProductButtonId = "ProductAddableButtonAdd";
        
        //Add product view
        public const string AddProductViewId = "AddProductViewLayout";
        public const string AddProductEditNameTextId = "AddProductEditTextName";
        public const string AddProductButtonAdd = "AddProductButtonAdd";
        public const string AddProductNextButtonId = "AddProductNextButton";
        public const string AddProductDoneButtonId = "AddProductDoneButton";
        public const string AddProductInputFieldProductNameId = "AddProductInputFieldProductName";
        public const string AddProductSkipButtonId = "AddProductSkipButtonId";
        
        //My products options/more
        public const string MyProductsAddedProductMoreButton = "ProductMoreOptionsButtonMore";
        /// <summary>
        /// Holds "button1", the same value as PositiveDialogButtonId, so both fields name one
        /// element id; changing one of them and not the other makes them point at different ids.
        /// </summary>
        public const string ProductRemoveConfirmationButton = "button1";
        public const string ProductOptionsConfigureButton = "ProductOptionsConfigureButton";
        public const string ProductOptionsRemoveButton = "ProductOptionsRemoveButton";
        public const string ProductOptionsRenameButton = "ProductOptionsRenameButton";
        public const string ProductOptionsSelectProductButton = "ProductOptionsSelectProductButton";
        public const string ProductOptionsMenu = "MenuListViewItems";


        //Product screen
        public const string ProductsHeaderId = "ProductsHeaderControl";

        //Discover screen
        public const string DiscoverHeaderId = "ProductsRecyclerDiscoveredProducts";

        //Dialog
        public const string DialogButtonPanelId = "buttonPanel";
        public const string NegativeDialogButtonId = "button2";
        public const string PositiveDialogButtonId = "button1";

        //Product Selector
        public const string MyProductsListId = "ProductsListViewPaired";
        public const string MyProductItemTextId = "BnrProductInfoTextViewName";
        /// <summary>
        /// The value doesn't follow the field name's wording, so searching the code for the field
        /// name won't find this literal.
        /// </summary>
        public const string MyProductsAddDiscoveredButton = "RenamsolleDexButtonAdd";

        public const string DiscoverListId = "DiscoverListViewProduct";
        public const string DiscoverItemTextId = "DiscoveredDeviceTextViewName";

        public const string MenuSettingsId = "MenuButtonSettings";

        //Experiment settings
        public const string SettingsDeezerButtonId = "SettingsButtonDeezer";
        public const string SettingsLogViewerButtonId = "SettingsButtonLogViewer";

        //Search
        public const string SearchButtonId = "MainSecondaryMenuButton";
        public const string SearchWidgetId = "action_search";
        public const string SearchInputFieldId = "search_src_text";
        public const string SearchResetButtonId = "search_close_btn";
        public const string SearchResultHeaderId = "SimpleHeaderTextViewTitle";
        
        /// <summary>
        /// Unlike the ids around them, these three are plain English header words. As const
        /// literals, not resource lookups, they stay the same whatever the app's language.
        /// </summary>
        public const string SearchResultArtistHeaderText = "Artists";
        public const string SearchResultTracksHeaderText = "Tracks";
        public const string SearchResultAlbumsHeaderText = "Albums";
        public const string SearchResultItemContainerId = "ItemMediaRelativeViewParent";
        public const string SearchResultItemTextContainerId = "MediaTextContainer";
        public const string SearchNoResultsContainerId = "SearchTextViewNoResults";
        public const string SearchNoSearchHistoryContainerId = "SearchTextViewNoHistory";
        public const string SearchResultItemTitleId = "MediaItemTextViewTitle";
        public const string ArtistDetailsPlayButtonId = "ArtistDetailsImageButtonPlay";

        //Player Drawer
        public const string PlayerDrawerControlId = "MasterViewPlayerDrawerControl";
        public const string PlayerDrawerNoMediaId = "PlayerDrawerControlTextViewNoMedia";

        //ProductAddedView
        public const string ProductAddedViewId = "ProductAddedViewLayout";
        public const string ProductAddedButtonOkId = "ProductAddedButtonOk";

        //GeneralDetailView 
        public const string FlatButtonGenericId = "FlatButtonSubstituteContentTextView";

        //CheckForUpdates View
        public const string CheckForUpdatesViewId = "CheckForUpdatesViewLayout";


        //NoSoftwareUpdates View
        public const string NoSoftwareUpdatesViewId = "NoSoftwareUpdatesViewLayout";
        
        //GoogleCast View
        public const string GoogleCastViewId = "GoogleCastViewLayout";
        public const string GoogleCastPrivacyPolicyViewId = "GoogleCastPrivacyPolicyViewLayout";
        public const string GoogleCastSetupFirstProductViewId = "GoogleCastSetupFirstProductViewLayout";
        public const string GoogleCastSetupViewId = "GoogleCastSetupViewLayout";
        public const string GoogleCastEnabledAppsViewId = "GoogleCastEnabledAppsViewLayout";
        public const string GoogleCastEnabledAppsOkButtonId = "GoogleCastEnabledAppsOkButton";
        
        //AddProductWifi View
        public const string AddProductWifiLayoutId = "AddProductWifiLayout";
        public const string AddProductWifiPasswordTextFieldId = "AddProductWifiPasswordTextFieldName";
        public const string AddProductWifiCheckBoxAcceptCloudId = "AddProductWifiCheckBoxAcceptCloud";

        //Queue
        public const string PlayQueueLayout = "PlayerQueueRecyclerViewListOfTracks";


        //Products View
        public const string ProductsTextViewAllProductsId = "ProductsTextViewAllProducts";
        public const string ProductsStartDiscoveryButtonId = "ProductsStartDiscoveryId";

        //Product info view
        public const string ProductInfoMmenuButton = "ProductInfoMmenuButton";
        public const string ProductNotReachableRetryButtonId = "ProductNotReachableRetryButton";
        public const string ProductIsReachableCardViewId = "ProductIsReachableCardView";

        //Setup Bluetooth Product view
        public const string SetupBluetoothProductSkipDeviceSettingsId = "SetupBluetoothProductSkipDeviceSettings";

        //Scroll View
        public const string ScrollViewGenericId = "ScrollViewGeneric";
        public const string HorizontalScrollViewWirelessSoundSystemId = "HorizontalScrollViewWirelessSoundSystem";
        public const string HorizontalScrollViewHeadphoneId = "HorizontalScrollViewHeadphone";
        /// <summary>
        /// This value ends in "Id" while its two siblings' values don't, so the three don't share
        /// one suffix pattern.
        /// </summary>
        public const string HorizontalScrollViewPortableAudioId = "HorizontalScrollViewPortableAudioId";

        //NaviationBarRightSideButtons
        public const string NavigationBarRightSideButtonId = "NavigationBarRightSideButton";

        //SettingsAccountView
        public const string SettingsAccountSignOutButtonId = "SettingsAccountSignOutButton";

        //SettingsDranoLorView
        public const string SettingsProductsAddProductButtonId = "SettingsProductsAddProductButton";

        //SettingsDranoLorView
        public const string SettingsDranoLorSwitchId = "SettingsDranoLorSwitch";

        //SettingsMusicView
        public const string SettingsMusicDeezerButtonId = "SettingsMusicDeezerButton";

        //SettingsRadioView
        public const string SettingsRadioTuneInButtonId = "SettingsRadioTuneInButton";

        //SettingsSupportView
        public const string SettingsSupportContactSupportButtonId = "SettingsSupportContactSupportButton";

        //SettingsAboutView
        public const string SettingsAboutLogoImageId = "SettingsAboutLogoImage";

        //SettingsProximityView
        public const string SettingsProximityButtonId = "SettingsProximityButton";

        //SettingsNotificationsView
        public const string SettingsNotificationButtonId = "SettingsNotificationButton";
        public const string SettingsInAppNotificationsId = "SettingsInAppNotificationsButton";

        //SettingsBeaconView
        public const string SettingsBeaconButtonId = "SettingsBeaconButton";

        //SettingsMusicDeezerView
        public const string SettingsMusicDeezerPrimaryButtonId = "SettingsMusicDeezerPrimaryButton";
        public const string SettingsMusicDlnaButtonId = "SettingsMusicDlnaButton";
        public const string SettingsMusicDlnaPrimaryButtonId = "SettingsMusicDlnaPrimaryButton";
        public const string SettingsMusicSpotifyButtonId = "SettingsMusicSpotifyButton";
        public const string SettingsMusicSpotifyPrimaryButtonId = "SettingsMusicSpotifyPrimaeryButton";
        public const string SettingsMusicItunesButtonId = "SettingsMusicItunesButton";
        public const string SettingsMusicItunesSwitchId = "SettingsMusicItunesSwitch";
        public const string SettingsMusicControlsButtonId = "SettingsMusicControlsButton";
        /// <summary>
        /// Some values in these groups end in "Id" and others don't. SettingsMusicControlsSwitchId
        /// holds "SettingsMusicControlsSwitchId", while SettingsMusicControlsButtonId holds
        /// "SettingsMusicControlsButton". An Id suffix on the field name says nothing about the
        /// value.
        /// </summary>
        public const string SettingsMusicControlsSwitchId = "SettingsMusicControlsSwitchId";

        //SettingsRadioTuneInView
        public const string SettingsRadioTuneInPrimaryButtonId = "SettingsRadioTuneInPrimaryButton";
        public const string SettingsRadioPersonalizationButtonId = "SettingsRadioPersonalizationButtonId";
        public const string SettingsRadioMigrationButtonId = "SettingsRadioMigrationButtonId";

        //SettingsIntegrationsView
        public const string SettingsIntegrationsButton = "SettingsIntegrationsButtonId";

        //New-style Radio Personalization view
        public const string PersonalizationSwitchId = "PersonalizationSwitch";

        //Tabbar icons
        public const string TabbarHome = "tabbar_home";
        public const string TabbarMultiroom = "tabbar_multiroom";
        public const string TabbarMusic = "tabbar_music";
        public const string TabbarNewMusic = "ic_music";
        public const string TabbarRadio = "tabbar_radio";
        public const string TabbarNewRadio = "ic_radio";
        public const string TabbarNewsFeed = "ic_news_feed";
        public const string ChevronUp = "ic_chevron_up";

        //PlayerView
        public const string PlayerViewCloseButtonId = "PlayerViewCloseButton";

        //MarqueCollectionViewCell
        public const string MarqueeCollectionViewCellId = "MarqueeCollectionViewCell";

        //Tone Touch Sound Settings
        public const string ToneTouchIconId = "icon_tonetouch";

        //Product control card view
        public const string ProductControlCardSoundSettingsButton = "ProductControlCardSoundSettingsButtonId";

        //Setup Is done view - WifiSetup
        public const string IsDoneWithWifiView = "IsDoneWithWifiView";

        //Setup Activate Dranolor
        public const string ProductSetupActivateDranoLorSwitchId = "ProductSetupActivateDranolorSwitchId";

        //WidgetSetup
        public const string WidgetSetup = "WidgetSetup";

        //Mozart Api
        public const string MozartApiPlayQueuePlaylistPrefix = "playlist:";
        public const string MozartApiNetRadioPrefix = "netRadio://";
        public const string MozartApiTVPrefix = "tv://";

        //   Wireless Powerlink
        public const string Powerlink = "Powerlink";
        public const string WirelessPowerlink = "Wireless Powerlink";

        /// <summary>
        /// Joins two parts with one underscore, e.g. ("ScrollView", "Headphone") gives
        /// "ScrollView_Headphone". No trimming or checks are made: a prefix already ending in "_"
        /// yields a double underscore, and two empty strings yield "_". C# concatenation treats
        /// null as empty, so a null prefix gives "_Headphone".
        /// </summary>
        public static string CombinedId(string commonPrefix, string specificPostfix)
        {
            return commonPrefix + "_" + specificPostfix;
        }
    }
}
