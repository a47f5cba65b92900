/*
 * Maps each ImageType kind to the base file name of a bundled PNG icon and can turn that name into
 * a loaded image source. RetrieveImageName is one switch that returns one of the string constants
 * declared above it, or an empty string for any kind it does not list. GetImageSource calls it,
 * adds a .png extension and builds the image source from that file, returning null when the name
 * is empty. The class keeps no mutable state, so the two methods need no call order. Private
 * constants can only be reached through the switch, while the public ones also serve other code as
 * raw names.
 */
using OneApp.Core.Models.Images;
using System.IO;

namespace OneApp.Controls.Helpers
{
	/// <summary>
	/// Static so that GetImageSource can act as an extension method on ImageType. All lookups come
	/// from compile-time constants, so there is nothing to set up before the first call.
	/// </summary>
	public static class ImageTypeExtension
	{
		/// <summary>
		/// Returned for ImageType.Arrow. It is a separate asset from ActionSheetChevronRight and
		/// ChevronRightWhite, so changing this value does not affect those two chevrons.
		/// </summary>
		private const string RightChevron = "chevron_right";
		private const string Padlock = "ic_padlock";
		private const string ControlPlay = "control_player_play";
		private const string Plus = "icon_plus";
		/// <summary>
		/// Returned for ImageType.RalvinexLabs, and the constant below for RalvinexLabs1925. The
		/// enum names and the constant names differ, so search by the case label, not the constant
		/// name, to find which kind uses a file.
		/// </summary>
		private const string BOLogo = "ic_logo";
		private const string BOLogo1925 = "ic_logo_1925";
		/// <summary>
		/// Each sign-in constant down to SignInWithApple backs one ImageType.SignIn kind. The
		/// WeChat value has no ic_signinwith_ prefix, so the asset names do not follow a single
		/// pattern and each must be checked on its own.
		/// </summary>
		private const string SignInWithFaceboook = "ic_signinwith_facebook";
		private const string SignInWithGoogle = "ic_signinwith_google";
		private const string SignInWithMicrosoft = "ic_signinwith_microsoft";
		private const string SignInWithWeChat = "ic_wechat";
		private const string DropDownIcon = "ic_dropdown";
		private const string Spotify = "icon_spotify";
		private const string SignInWithApple = "ic_signinwith_apple";
		/// <summary>
		/// Returned for NotificationList and NotificationList_New. The two are separate files, and
		/// nothing here inspects notification state, so the caller must pick the kind.
		/// </summary>
		private const string Notification = "ic_notification";
		private const string NewNotification = "ic_notification_new";
		/// <summary>
		/// This name differs in case from the others. File lookups on Android can be case
		/// sensitive, so the asset name must match exactly.
		/// </summary>
		private const string Fallback = "Fallback";
		/// <summary>
		/// Returned for DeezerFlowFeedMonoBackground. The stereo kind reads its own constant, so
		/// editing this value alone would give the two kinds different images even though both
		/// values are now equal.
		/// </summary>
		private const string DeezerFlowBackground = "deezerflowbackground";
		/// <summary>
		/// This holds the same file name as DeezerFlowBackground, so the mono and stereo feed
		/// backgrounds resolve to one image.
		/// </summary>
		private const string DeezerFlowBackgroundIpad = "deezerflowbackground";
		/// <summary>
		/// Returned for DeezerFlowFeedTopLogo. It is distinct from DeezerFlowSmallLogo, which
		/// DeezerFlowFeedLogo uses, and from DeezerIconWithText.
		/// </summary>
		private const string DeezerFlowLogo = "deezerflowlogo";
		private const string HomeMedia = "home_media";
		private const string IconMusic = "ic_icon_music";
		private const string IconPlayFilledMedium = "ic_play_medium";
		private const string AddCircle = "ic_add_circle";
		private const string RemoveCircle = "ic_remove_circle";
		private const string NavMoreWhite = "ic_nav_more_white";
		private const string NavMoreBlack = "ic_nav_more_black";
		private const string ExternalLinkGray = "ic_external_link_gray";
		private const string ExternalLink = "ic_external_link";
		private const string StandbyBlack = "ic_standby_black";
		/// <summary>
		/// Returned for the kind spelled GVASmall in the enum. The two names differ, so a search
		/// for one will not find the other.
		/// </summary>
		private const string GoogleVoiceAssistantSmall = "ic_gva";
		private const string SpotifyWithText = "ic_spotify_with_text";
		private const string DolbyAudio = "ic_dolby_audio";
		/// <summary>
		/// Three signal levels map to three files: one bar, two bars and full bars. No zero-bar
		/// image is mapped here; WifiOffline is a separate kind and a separate file.
		/// </summary>
		private const string WifiOneBar = "wifi_1_bar";
		private const string WifiTwoBars = "wifi_2_bars";
		private const string WifiFullBars = "wifi_full_bars";
		private const string RadioButtonSelected = "ic_radio_selected";
		private const string RadioButtonUnselected = "ic_radio_unselected";
		/// <summary>
		/// Returned for StereoSwap. Its value is the short name ic_swap, so a search for the word
		/// stereo in the assets will not find it.
		/// </summary>
		private const string StereoSwap = "ic_swap";
		private const string Warning = "ic_warning";
		private const string WarningRed = "ic_warning_red";
		/// <summary>
		/// The four PHC constants share the _icon_phc suffix and are each returned for the
		/// ImageType kind of the same name.
		/// </summary>
		private const string AirplayPHC = "airplay_icon_phc";
		private const string GoogleCastPHC = "chromecast_icon_phc";
		private const string BluetoothPHC = "bluetooth_icon_phc";
		private const string DranoLorPHC = "dranolor_icon_phc";
		private const string AudioInCall = "in_call";
		private const string WifiOffline = "ic_wifi_offline";
		private const string GestureTouchbar = "ic_gesture_touchbar";
		/// <summary>
		/// The only gesture name kept private; the other gesture constants further down are public.
		/// Its case sits last in the switch, just before default.
		/// </summary>
		private const string GestureDoubleTap = "double_tap";
		private const string NotificationSuccess = "ic_success";
		private const string NotificationAlert = "ic_alert";
		private const string CopyToClipboard = "copy_to_clipboard";
		private const string Trash = "ic_trash";
		private const string AudioSourceUsb = "ic_audiosource_usb";
		private const string ListIcon = "preset_list_icon";
		private const string DeezerFlowSmallLogo = "deezerflowsmalllogo";
		private const string DeezerIconWithText = "icon_player_deezer";
		private const string DownArrowBlack = "arrow_down_black";
		private const string UpArrowBlack = "arrow_up_black";
		/// <summary>
		/// The constant names end in Black, but the values contain no colour word. Keep the values
		/// matching the asset files, not the constant names.
		/// </summary>
		private const string RemoteRightArrowBlack = "ralvinex_remote_arrow_right";
		private const string RemoteLeftArrowBlack = "ralvinex_remote_arrow_left";
		private const string RemoteDownArrowBlack = "ralvinex_remote_arrow_down";
		private const string RemoteSelectDotBlack = "ralvinex_remote_select_dot";
		private const string RemoteUpArrowBlack = "ralvinex_remote_arrow_up";
		/// <summary>
		/// One file per preset count. For example, MozartPresetsThreeDots resolves to
		/// ic_favourites_dots_3 and then to ic_favourites_dots_3.png. No kind for zero or more than
		/// four dots is mapped here.
		/// </summary>
		private const string MozartPresetsOneDot = "ic_favourites_dots_1";
		private const string MozartPresetsTwoDots = "ic_favourites_dots_2";
		private const string MozartPresetsThreeDots = "ic_favourites_dots_3";
		private const string MozartPresetsFourDots = "ic_favourites_dots_4";
		private const string DragHandle = "reorder_disabled";
		/// <summary>
		/// Several menu values differ from their constant names: MenuAccount is menu_profile and
		/// MenuAbout is menu_info. MenuSettingsWhite is its own file, separate from MenuSettings.
		/// </summary>
		private const string MenuAccount = "menu_profile";
		private const string MenuSupport = "menu_support";
		private const string MenuWidget = "menu_widget";
		private const string MenuSettings = "menu_settings";
		private const string MenuSettingsWhite = "menu_settings_white";
		private const string MenuAbout = "menu_info";
		private const string ActionSheetChevronRight = "ic_actionsheet_chevron";
		private const string IconLocationMissing = "ic_location_missing";
		private const string ArrowRightRound = "arrow_right_round";
		private const string ArrowLeftRound = "arrow_left_round";
		private const string CheckMarkGreen = "icon_green_check";
		private const string Hdmi = "ic_source_hdmi";
		/// <summary>
		/// This holds the same value as Checkmark, so ImageType.Ok and ImageType.Checkmark show the
		/// same image.
		/// </summary>
		private const string Ok = "checkmark_large";
		private const string DragDrop = "icon_drag_drop";
		private const string ListeningPositionCenterImage = "listening_position_center";
		/// <summary>
		/// The three roles map to small, medium and big icons, and each selected variant adds the
		/// _selected suffix. A selected look is therefore a separate file, not a tint applied in
		/// code.
		/// </summary>
		private const string HeightSpeakerRole = "role_icon_small";
		private const string SpeakerRole = "role_icon_medium";
		private const string SubwooferRole = "role_icon_big";
		private const string HeightSpeakerRoleSelected = "role_icon_small_selected";
		private const string SpeakerRoleSelected = "role_icon_medium_selected";
		private const string SubwooferRoleSelected = "role_icon_big_selected";
		/// <summary>
		/// Returned for ImageType.LongPress. It is separate from the public GestureLongTap and
		/// GestureTapAndHold values, so the three kinds show different images.
		/// </summary>
		private const string LongPress = "longpress";
		/// <summary>
		/// Returned for ImageType.DolbyAtmos. DolbyAtmosOptimized is a different public constant
		/// with its own file.
		/// </summary>
		private const string DolbyAtmosNew = "ic_dolby_atmos_horz";
		/// <summary>
		/// The public constants below are usable outside this class as raw image names. Renaming
		/// one changes every place that refers to it, not only the switch.
		/// </summary>
		public const string Radio = "tabbar_radio";
		/// <summary>
		/// Public const values are compiled into every assembly that reads them. Changing a value
		/// here requires rebuilding those callers, or they keep the old string.
		/// </summary>
		public const string GoogleCastBuiltIn = "chromecast_built_in";
		public const string SpeakerPositionFree = "free";
        /// <summary>
        /// These values are bare words with no ic_ prefix, so the bundled files must be named
        /// free.png and wall.png exactly.
        /// </summary>
        public const string SpeakerPositionWall = "wall";
        /// <summary>
        /// This name is mixed case, unlike the rest. It must match the bundled asset exactly.
        /// </summary>
        public const string TidalConnectIconBlack = "TidalConnectIconBlack";
        public const string TidalConnectVerticalBlack = "tidal_connect_vertical";
        public const string TidalLogoIconAndTextVerticalBlack = "ic_tidal_logo_welcome";
        /// <summary>
        /// The three edge values are returned for the EdgeLeft, EdgeRight and EdgeOmni kinds, one
        /// file each.
        /// </summary>
        public const string EdgeLeft = "edge_left";
        public const string EdgeRight = "edge_right";
        public const string EdgeOmni = "edge_omni";
        /// <summary>
        /// Refresh and RefreshAlt are separate kinds with separate files. Neither falls back to the
        /// other.
        /// </summary>
        public const string Refresh = "ic_refresh";
		public const string RefreshAlt = "ic_refresh_alt";
        public const string DolbyAtmosOptimized = "ic_dolbyatmos_optimized";
		public const string AlarmStandby = "ic_alarm_standby";
        public const string Upload = "ic_upload";
        /// <summary>
        /// The Google Cast images come in several files: GoogleCastBuiltIn, GoogleCastNoText,
        /// GoogleCastText and the private GoogleCastPHC. Each is returned only for its own kind.
        /// </summary>
        public const string GoogleCastNoText = "cast_2_no_text";
        public const string GoogleCastText = "ic_cast_text";
        public const string WorksWithGoogleHome = "works_with_google_home";
        public const string FavouriteSelected = "ic_favourites_selected";
        public const string AddToList = "ic_add_list";
        public const string AddToQueue = "ic_add_queue";
        public const string AppMusicVariousAlbum = "ic_album";
        public const string TidalOnboardingBackground = "tidal_onboarding_background";
        /// <summary>
        /// CheckMarkWhite and CheckMarkGray are separate from Checkmark and from the private
        /// CheckMarkGreen. The four checkmark kinds resolve to four different names.
        /// </summary>
        public const string CheckMarkWhite = "ic_checkmark_white";
        public const string CheckMarkGray = "ic_checkmark_gray";
        public const string ChevronRightWhite = "ic_chevron_right_white";
        public const string ArrowDownWhite = "arrow_down_white";
        public const string TidalXPrilatorLogo = "tidal_x_prilator_logo";
        public const string AppMusicVariousDeezerLogo = "ic_deezer_logo";
        /// <summary>
        /// This name has a single underscore before "tidal". AppMusicVariousHeartList below uses a
        /// double underscore, and both must match their asset files exactly.
        /// </summary>
        public const string AppMusicVariousFavouriteHeart = "b_o_app_music_various_heart_list_tidal";
        public const string InfoBold = "ic_info_bold";
        public const string AppMusicVariousArtistMicrophone = "ic_microphone";
        public const string AppMusicVariousMusicNote = "ic_note";
        public const string AppMusicVariousSpotifyLogo = "ic_spotify_logo";
        public const string AppMusicVariousTidalLogo = "ic_tidal_logo";
        public const string AppMusicVariousShuffleBlack = "ic_shuffle_black";
        /// <summary>
        /// Like AppMusicVariousHeartList and AppMusicVariousPlaylist further down, this value has a
        /// double underscore before tidal.
        /// </summary>
        public const string AppMusicVariousFilterSortingList = "b_o_app_music_various_sort__tidal";
        public const string AppMusicVariousArtistBioCard = "ic_bio_card";
        /// <summary>
        /// Each of the nine Beamcontrol constants is the lowercased form of its own name and is
        /// returned for the ImageType kind of the same name.
        /// </summary>
        public const string Beamcontrol50Narrow = "beamcontrol_50_narrow";
        public const string Beamcontrol50Wide = "beamcontrol_50_wide";
        public const string Beamcontrol90Narrow = "beamcontrol_90_narrow";
        public const string Beamcontrol90Omni = "beamcontrol_90_omni";
        public const string Beamcontrol90WideBackLeft = "beamcontrol_90_widebackleft";
        public const string Beamcontrol90WideBackRight = "beamcontrol_90_widebackright";
        public const string Beamcontrol90WideFront = "beamcontrol_90_widefront";
        public const string Beamcontrol90WideFrontLeft = "beamcontrol_90_widefrontleft";
        public const string Beamcontrol90WideFrontRight = "beamcontrol_90_widefrontright";
        
        /// <summary>
        /// Returned for ImageType.Multiroom, not for a kind named Speakergroup.
        /// </summary>
        public const string Speakergroup = "ic_speakergroup";
        
        public const string AppMusicVariousHeartList = "b_o_app_music_various_heart_list__tidal";
        public const string AppMusicVariousPlaylist = "b_o_app_music_various_playlist__tidal";
        public const string AppMusicVariousSearchMagnifier = "ic_search_magnifier";

        /// <summary>
        /// The two CD changer constants are separate files for the disc and the clamper, returned
        /// for CDChangerCD and CDChangerClamper.
        /// </summary>
        public const string CDChangerCD = "ic_cd_changer";
        public const string CDChangerClamper = "ic_cd_clamper";

        /// <summary>
        /// Two variants of the same icon, one for list rows and one for the navigation bar. The
        /// caller chooses the variant by kind.
        /// </summary>
        public const string MoreListVersion = "more_list";
        public const string MoreNavigationBarVersion = "more_header";
        /// <summary>
        /// The private Ok constant holds the same value. Changing only one of the two would split
        /// ImageType.Ok from ImageType.Checkmark.
        /// </summary>
        public const string Checkmark = "checkmark_large";
        public const string ProfileBlack = "profile_black";
        public const string CreditCard = "credit_card";
        public const string Devices = "devices";
        public const string PriceTag = "price_tag";
        public const string CircledQuestionmark = "circled_questionmark";
        public const string SignOutBlack = "sign_out_black";
        public const string CdCoverArt = "cd_cover_art";
        public const string Rename = "ic_rename";
        public const string VerifiedBadge = "verified_badge";
        /// <summary>
        /// Each gesture constant here is returned for the ImageType kind of the same name. Only the
        /// tap-and-hold pair uses the gesture_ prefix in its value.
        /// </summary>
        public const string GestureCoverSurface = "cover_surface";
        public const string GestureLongTap = "long_tap";
        public const string GestureRotate = "rotate";
        public const string GestureTap = "single_tap";
        public const string GestureSwipeBack = "swipe_backward";
        public const string GestureSwipeForward = "swipe_forward";
        public const string GestureTripleTap = "triple_tap";
        public const string GestureVeryLongTap = "very_long_tap";
        public const string YellowHeart = "heart_yellow";
        public const string GestureDoubleTapAndHold = "gesture_double_tap_and_hold";
        public const string GestureTapAndHold = "gesture_tap_and_hold";
        public const string DragAndDropIcon = "ic_drag_n_drop";
        /// <summary>
        /// The audio source values use the audio_source_ prefix, while the private AudioSourceUsb
        /// uses ic_audiosource_, so the naming differs inside this group.
        /// </summary>
        public const string AudioSourceDongle = "audio_source_dongle";
        public const string AudioSourceXbox = "audio_source_xbox";
        public const string AudioSourceLineIn = "audio_source_line_in";
        public const string RelovedBadge = "reloved_badge";
        public const string ConnectedSpeakersCard = "connected_speakers_card_image";
        public const string HiRes = "ic_hi_res";
		/// <summary>
		/// Returned for ImageType.CreateIcon, so the enum name and the constant name do not match.
		/// </summary>
		public const string CreateHomes = "create_homes";
		/// <summary>
		/// These two are private even though they sit after the public block, so they can only be
		/// reached through the AudiesseUpmix cases.
		/// </summary>
		private const string FlexibleSweetSpotExperience = "flexible_sweetspot_experience";
		private const string FlexibleSweetSpotExperienceUnlockUwb = "flexible_sweetspot_experience_unlock_uwb";

		/// <summary>
		/// Resolves an icon kind to an image source loaded from a bundled file. The name from
		/// RetrieveImageName is given a ".png" extension, so every name here must match a bundled
		/// PNG by its base name. For example, Padlock yields "ic_padlock.png". A kind with no
		/// mapping returns null rather than an image source, so callers must handle a missing
		/// image.
		/// </summary>
		public static ImageSource GetImageSource(this ImageType type)
		{
			// An empty name is the only signal that a kind has no mapping, because every mapped
			// entry is a non-empty constant.
			var imageName = RetrieveImageName(type);
			// Path.ChangeExtension appends the extension with a dot, or replaces an existing
			// extension. For example, Fallback becomes Fallback.png. None of the constants contain
			// a dot, so nothing is replaced.
			return string.IsNullOrEmpty(imageName)
				? null
				: ImageSource.FromFile(Path.ChangeExtension(imageName, "png"));
		}

		/// <summary>
		/// Maps an icon kind to its bundled image base name, without an extension. Kinds that are
		/// not listed fall through to an empty string instead of throwing, so a newly added enum
		/// value shows no image until it gets a case here. The result is public, so other code may
		/// rely on these exact names as well as on GetImageSource.
		/// </summary>
		public static string RetrieveImageName(ImageType imageType)
		{
			// C# rejects a duplicate case label, so each kind can map to one name only. Kinds
			// share an image by stacked labels or by returning the same value. An integer cast to
			// ImageType that matches no member reaches default.
			switch (imageType)
			{
				case ImageType.Arrow:
					return RightChevron;
				case ImageType.Padlock:
					return Padlock;
				case ImageType.TrackDetailsPlay:
					return ControlPlay;
				case ImageType.Plus:
					return Plus;
				// The RalvinexLabs kinds return the BOLogo constants. The enum name and the
				// constant name differ.
				case ImageType.RalvinexLabs:
					return BOLogo;
				case ImageType.RalvinexLabs1925:
					return BOLogo1925;
				case ImageType.SignInFacebook:
					return SignInWithFaceboook;
				case ImageType.SignInGoogle:
					return SignInWithGoogle;
				case ImageType.SignInMicrosoft:
					return SignInWithMicrosoft;
				case ImageType.SignInWechat:
					return SignInWithWeChat;
				case ImageType.SettingsDropdown:
					return DropDownIcon;
				case ImageType.Spotify:
					return Spotify;
				case ImageType.SignInApple:
					return SignInWithApple;
				case ImageType.NotificationList:
					return Notification;
				case ImageType.NotificationList_New:
					return NewNotification;
				// Fallback is an ordinary mapped kind. Unmapped kinds are not redirected to it;
				// they still get an empty string.
				case ImageType.Fallback:
					return Fallback;
				case ImageType.DeezerFlowFeedMonoBackground:
					return DeezerFlowBackground;
				// The stereo kind returns its own constant, which holds the same value as the mono
				// one.
				case ImageType.DeezerFlowFeedStereoBackground:
					return DeezerFlowBackgroundIpad;
				case ImageType.DeezerFlowFeedTopLogo:
					return DeezerFlowLogo;
				case ImageType.HomeMedia:
					return HomeMedia;
				case ImageType.AudioInCall:
					return AudioInCall;
				case ImageType.AudioSourceXbox:
					return AudioSourceXbox;
				case ImageType.AudioSourceLineIn:
					return AudioSourceLineIn;
				case ImageType.HiRes:
					return HiRes;
				case ImageType.AudioIconMusic:
					return IconMusic;
				case ImageType.AudioIconPlayFilledMedium:
					return IconPlayFilledMedium;
				case ImageType.AddCircle:
					return AddCircle;
				case ImageType.RemoveCircle:
					return RemoveCircle;
				case ImageType.NavMoreWhite:
					return NavMoreWhite;
				case ImageType.NavMoreBlack:
					return NavMoreBlack;
				case ImageType.ExternalLinkGray:
					return ExternalLinkGray;
				case ImageType.ExternalLink:
					return ExternalLink;
				case ImageType.StandbyBlack:
					return StandbyBlack;
				// The enum kind GVASmall maps to the GoogleVoiceAssistantSmall constant.
				case ImageType.GVASmall:
					return GoogleVoiceAssistantSmall;
				case ImageType.SpotifyWithText:
					return SpotifyWithText;
				case ImageType.DolbyAudio:
					return DolbyAudio;
				case ImageType.WifiOneBar:
					return WifiOneBar;
				case ImageType.WifiTwoBars:
					return WifiTwoBars;
				case ImageType.WifiFullBars:
					return WifiFullBars;
				case ImageType.RadioButtonSelected:
					return RadioButtonSelected;
				case ImageType.RadioButtonUnselected:
					return RadioButtonUnselected;
				case ImageType.StereoSwap:
					return StereoSwap;
				case ImageType.Warning:
					return Warning;
				case ImageType.WarningRed:
					return WarningRed;
				case ImageType.AirplayPHC:
					return AirplayPHC;
				case ImageType.GoogleCastPHC:
					return GoogleCastPHC;
				case ImageType.BluetoothPHC:
					return BluetoothPHC;
				case ImageType.DranoLorPHC:
					return DranoLorPHC;
				case ImageType.WifiOffline:
					return WifiOffline;
				case ImageType.GestureTouchbar:
					return GestureTouchbar;
				case ImageType.NotificationSuccess:
					return NotificationSuccess;
				case ImageType.NotificationAlert:
					return NotificationAlert;
				case ImageType.CopyToClipboard:
					return CopyToClipboard;
				case ImageType.Trash:
					return Trash;
				case ImageType.AudioSourceUsb:
					return AudioSourceUsb;
				case ImageType.AudioSourceDongle:
					return AudioSourceDongle;
				case ImageType.ListImage:
					return ListIcon;
				case ImageType.DeezerFlowFeedLogo:
					return DeezerFlowSmallLogo;
				case ImageType.DeezerLogoWithText:
					return DeezerIconWithText;
				case ImageType.DownArrowBlack:
					return DownArrowBlack;
				case ImageType.UpArrowBlack:
					return UpArrowBlack;
				case ImageType.RemoteRightArrowBlack:
					return RemoteRightArrowBlack;
				case ImageType.RemoteLeftArrowBlack:
					return RemoteLeftArrowBlack;
				case ImageType.RemoteDownArrowBlack:
					return RemoteDownArrowBlack;
				case ImageType.RemoteSelectDotBlack:
					return RemoteSelectDotBlack;
				case ImageType.RemoteUpArrowBlack:
					return RemoteUpArrowBlack;
				case ImageType.MozartPresetsOneDot:
					return MozartPresetsOneDot;
				case ImageType.MozartPresetsTwoDots:
					return MozartPresetsTwoDots;
				case ImageType.MozartPresetsThreeDots:
					return MozartPresetsThreeDots;
				case ImageType.MozartPresetsFourDots:
					return MozartPresetsFourDots;
				case ImageType.MenuAccount:
					return MenuAccount;
				case ImageType.MenuSupport:
					return MenuSupport;
				case ImageType.MenuWidget:
					return MenuWidget;
				// MenuSettingsRed has no image of its own. It falls through to the same name as
				// MenuSettings.
				case ImageType.MenuSettingsRed:
				case ImageType.MenuSettings:
					return MenuSettings;
				case ImageType.MenuSettingsWhite:
					return MenuSettingsWhite;
				case ImageType.MenuAbout:
					return MenuAbout;
				case ImageType.ActionSheetChevronRight:
					return ActionSheetChevronRight;
				case ImageType.IconLocationMissing:
					return IconLocationMissing;
				case ImageType.ArrowRightRound:
					return ArrowRightRound;
				case ImageType.ArrowLeftRound:
					return ArrowLeftRound;
				case ImageType.CheckMarkGreen:
					return CheckMarkGreen;
				case ImageType.Hdmi:
					return Hdmi;
				case ImageType.Checkmark:
					return Checkmark;
				case ImageType.DragDrop:
					return DragDrop;
				case ImageType.ListeningPositionCenterImage:
					return ListeningPositionCenterImage;
				case ImageType.HeightSpeakerRole:
					return HeightSpeakerRole;
				case ImageType.SpeakerRole:
					return SpeakerRole;
				// The enum kinds are spelled SupwooferRole and SupwooferRoleSelected, while the
				// constants are SubwooferRole and SubwooferRoleSelected, so a text search for one
				// spelling misses the other.
				case ImageType.SupwooferRole:
					return SubwooferRole;
				case ImageType.SupwooferRoleSelected:
					return SubwooferRoleSelected;
				case ImageType.HeightSpeakerRoleSelected:
					return HeightSpeakerRoleSelected;
				case ImageType.SpeakerRoleSelected:
					return SpeakerRoleSelected;
				case ImageType.LongPress:
					return LongPress;
				// The kind DolbyAtmos returns the DolbyAtmosNew constant, not DolbyAtmosOptimized.
				case ImageType.DolbyAtmos:
					return DolbyAtmosNew;
				case ImageType.Radio:
					return Radio;
				case ImageType.GoogleCastBuiltIn:
					return GoogleCastBuiltIn;
				case ImageType.SpeakerPositionFree:
					return SpeakerPositionFree;
				case ImageType.SpeakerPositionWall:
					return SpeakerPositionWall;
				case ImageType.TidalConnectIconBlack:
					return TidalConnectIconBlack;
				// TidalSpeakerLogo and TidalSpeakerInfo map to the vertical connect icon and to
				// the logo-with-text welcome image. The kind names and the constant names differ.
				case ImageType.TidalSpeakerLogo:
					return TidalConnectVerticalBlack;
				case ImageType.TidalSpeakerInfo:
					return TidalLogoIconAndTextVerticalBlack;
				case ImageType.EdgeLeft:
					return EdgeLeft;
				case ImageType.EdgeRight:
					return EdgeRight;
				case ImageType.EdgeOmni:
					return EdgeOmni;
				case ImageType.Refresh:
					return Refresh;
				case ImageType.RefreshAlt:
					return RefreshAlt;
				case ImageType.DolbyAtmosOptimized:
					return DolbyAtmosOptimized;
				case ImageType.AlarmStandby:
					return AlarmStandby;
				case ImageType.GoogleCastNoText:
					return GoogleCastNoText;
				case ImageType.GoogleCastText:
					return GoogleCastText;
				case ImageType.WorksWithGoogleHome:
					return WorksWithGoogleHome;
				case ImageType.Upload:
					return Upload;
				case ImageType.FavouriteSelected:
					return FavouriteSelected;
				case ImageType.AddToList:
					return AddToList;
				case ImageType.AddToQueue:
					return AddToQueue;
				case ImageType.AppMusicVariousAlbum:
					return AppMusicVariousAlbum;
				case ImageType.TidalOnboardingBackground:
					return TidalOnboardingBackground;
				case ImageType.CheckMarkWhite:
					return CheckMarkWhite;
				case ImageType.CheckMarkGray:
					return CheckMarkGray;
				case ImageType.ChevronRightWhite:
					return ChevronRightWhite;
				case ImageType.ArrowDownWhite:
					return ArrowDownWhite;
				// The enum kind has an underscore that the constant name drops.
				case ImageType.TidalX_Prilator:
					return TidalXPrilatorLogo;
				case ImageType.AppMusicVariousDeezerLogo:
					return AppMusicVariousDeezerLogo;
				case ImageType.AppMusicVariousFavouriteHeart:
					return AppMusicVariousFavouriteHeart;
				case ImageType.InformationBold:
					return InfoBold;
				// Info and InformationBold resolve to the same image.
				case ImageType.Info:
					return InfoBold;
				case ImageType.AppMusicVariousArtistMicrophone:
					return AppMusicVariousArtistMicrophone;
				case ImageType.AppMusicVariousMusicNote:
					return AppMusicVariousMusicNote;
				case ImageType.AppMusicVariousSpotifyLogo:
					return AppMusicVariousSpotifyLogo;
				case ImageType.AppMusicVariousTidalLogo:
					return AppMusicVariousTidalLogo;
				case ImageType.AppMusicVariousShuffleBlack:
					return AppMusicVariousShuffleBlack;
				case ImageType.AppMusicVariousFilterSortingList:
					return AppMusicVariousFilterSortingList;
				case ImageType.AppMusicVariousArtistBioCard:
					return AppMusicVariousArtistBioCard;
				case ImageType.Beamcontrol50Narrow:
					return Beamcontrol50Narrow;
				case ImageType.Beamcontrol50Wide:
					return Beamcontrol50Wide;
				case ImageType.Beamcontrol90Narrow:
					return Beamcontrol90Narrow;
				case ImageType.Beamcontrol90Omni:
					return Beamcontrol90Omni;
				case ImageType.Beamcontrol90WideBackLeft:
					return Beamcontrol90WideBackLeft;
				case ImageType.Beamcontrol90WideBackRight:
					return Beamcontrol90WideBackRight;
				case ImageType.Beamcontrol90WideFront:
					return  Beamcontrol90WideFront;
				case ImageType.Beamcontrol90WideFrontLeft:
					return  Beamcontrol90WideFrontLeft;
				case ImageType.Beamcontrol90WideFrontRight:
					return  Beamcontrol90WideFrontRight;
				// Multiroom is the only kind that returns Speakergroup.
				case ImageType.Multiroom:
					return Speakergroup;
				case ImageType.AppMusicVariousHeartList:
					return AppMusicVariousHeartList;
				case ImageType.AppMusicVariousPlaylist:
					return AppMusicVariousPlaylist;
				case ImageType.AppMusicVariousSearchMagnifier:
					return AppMusicVariousSearchMagnifier;
				case ImageType.CDChangerCD:
					return CDChangerCD;
				case ImageType.CDChangerClamper:
					return CDChangerClamper;
				case ImageType.MoreListVersion:
					return MoreListVersion;
				case ImageType.MoreNavigationBarVersion:
					return MoreNavigationBarVersion;
				// Returns the private Ok constant, which has the same value as the public
				// Checkmark constant.
				case ImageType.Ok:
					return Ok;
				case ImageType.ProfileBlack:
					return ProfileBlack;
				case ImageType.CreditCard:
					return CreditCard;
				case ImageType.Devices:
					return Devices;
				case ImageType.PriceTag:
					return PriceTag;
				case ImageType.CircledQuestionmark:
					return CircledQuestionmark;
				case ImageType.SignOutBlack:
					return SignOutBlack;
				case ImageType.CdCoverArt:
					return CdCoverArt;
				case ImageType.Rename:
					return Rename;
				// This is the only case that returns an inline literal instead of a named
				// constant.
				case ImageType.PrilatorLogoBlackIcon:
					return "prilator_logo_black";
				case ImageType.VerifiedBadge:
					return VerifiedBadge;
				case ImageType.GestureCoverSurface:
					return GestureCoverSurface;
				case ImageType.GestureLongTap:
					return GestureLongTap;
				case ImageType.GestureRotate:
					return GestureRotate;
				case ImageType.GestureTap:
					return GestureTap;
				case ImageType.GestureSwipeBack:
					return GestureSwipeBack;
				case ImageType.GestureSwipeForward:
					return GestureSwipeForward;
				case ImageType.GestureTripleTap:
					return GestureTripleTap;
				case ImageType.GestureVeryLongTap:
					return GestureVeryLongTap;
				case ImageType.YellowHeart:
					return YellowHeart;
				case ImageType.GestureTapAndHold:
					return GestureTapAndHold;
				case ImageType.GestureDoubleTapAndHold:
					return GestureDoubleTapAndHold;
				case ImageType.DragAndDropIcon:
					return DragAndDropIcon;
				case ImageType.RelovedBadge:
					return RelovedBadge;
				case ImageType.ConnectedSpeakersCard:
					return ConnectedSpeakersCard;
                // These three cases map kinds to constants with quite different names: CreateHomes
                // and the two FlexibleSweetSpotExperience constants.
                case ImageType.CreateIcon:
                    return CreateHomes;
                // The plain kind and the UwbUnlockBb15 kind return two different files.
                case ImageType.AudiesseUpmix:
                    return FlexibleSweetSpotExperience;
                case ImageType.AudiesseUpmixUwbUnlockBb15:
                    return FlexibleSweetSpotExperienceUnlockUwb;
				// The last mapped case. New cases can go anywhere above default, because the order
				// of labels does not change the result.
				case ImageType.GestureDoubleTap:
					return GestureDoubleTap;
                // Kinds with no case here return an empty string, which GetImageSource turns into
                // null.
                default:
					// Every constant here is a non-null literal and this branch returns an empty
					// string, so the method never returns null. Callers that use the name directly
					// should test for an empty string, not for null.
					return string.Empty;
			}
		}
	}
}
