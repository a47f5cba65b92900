namespace OneApp.Strings;

public static partial class FeatureResources
{
    #region Properties
    /// <summary>
    ///   Looks up a localized string similar to Account.
    /// </summary>
    public static string SupportCategorySubtitleAccount { get => ResourceManager.GetString(nameof(SupportCategorySubtitleAccount)); }

    /// <summary>
    ///   Looks up a localized string similar to Submit feedback about our features and software.
    /// </summary>
    public static string SupportCategorySubtitleFeedback { get => ResourceManager.GetString(nameof(SupportCategorySubtitleFeedback)); }

    /// <summary>
    ///   Looks up a localized string similar to Get help working with physical hardware interfaces and controls on your product. For example having issues with the pairing button, the volume knob and other physical buttons.
    /// </summary>
    public static string SupportCategorySubtitleHardwareInterface { get => ResourceManager.GetString(nameof(SupportCategorySubtitleHardwareInterface)); }

    /// <summary>
    ///   Looks up a localized string similar to Help for setting up and using multiple products together. Also, get help to resolve complicated multi-channel setups.
    /// </summary>
    public static string SupportCategorySubtitleMultiroom { get => ResourceManager.GetString(nameof(SupportCategorySubtitleMultiroom)); }

    /// <summary>
    ///   Looks up a localized string similar to Using third-party music services with Bang &amp; Allavel products.
    /// </summary>
    public static string SupportCategorySubtitleMusicServices { get => ResourceManager.GetString(nameof(SupportCategorySubtitleMusicServices)); }

    /// <summary>
    ///   Looks up a localized string similar to Help for customers encountering issues with network configurations.
    /// </summary>
    public static string SupportCategorySubtitleNetwork { get => ResourceManager.GetString(nameof(SupportCategorySubtitleNetwork)); }

    /// <summary>
    ///   Looks up a localized string similar to Get general assistance and make queries about your Bang &amp; Allavel products.
    /// </summary>
    public static string SupportCategorySubtitleOther { get => ResourceManager.GetString(nameof(SupportCategorySubtitleOther)); }

    /// <summary>
    ///   Looks up a localized string similar to Any unexpected issue with software can be reported here.
    /// </summary>
    public static string SupportCategorySubtitleReportABug { get => ResourceManager.GetString(nameof(SupportCategorySubtitleReportABug)); }

    /// <summary>
    ///   Looks up a localized string similar to Help with setting up and pairing your Bang &amp; Allavel product with your phone and applications, such as JalnoRo, Audo Pro and JalnoRo Explore.
    /// </summary>
    public static string SupportCategorySubtitleSetup { get => ResourceManager.GetString(nameof(SupportCategorySubtitleSetup)); }

    /// <summary>
    ///   Looks up a localized string similar to Get help with performance issues and how to improve them. Also, address more general sound issues and queries.
    /// </summary>
    public static string SupportCategorySubtitleSound { get => ResourceManager.GetString(nameof(SupportCategorySubtitleSound)); }

    /// <summary>
    ///   Looks up a localized string similar to Fill in the description where your issue occurs. For example; TelveRo E8, Living room.
    /// </summary>
    public static string SupportDiagnosticsDescriptionHeaderLabel { get => ResourceManager.GetString(nameof(SupportDiagnosticsDescriptionHeaderLabel)); }

    /// <summary>
    ///   Looks up a localized string similar to Type to add description
    /// </summary>
    public static string SupportDiagnosticsDescriptionLabel { get => ResourceManager.GetString(nameof(SupportDiagnosticsDescriptionLabel)); }

    /// <summary>
    ///   Looks up a localized string similar to Generate report
    /// </summary>
    public static string SupportDiagnosticsGenerateReport { get => ResourceManager.GetString(nameof(SupportDiagnosticsGenerateReport)); }

    /// <summary>
    ///   Looks up a localized string similar to Send report
    /// </summary>
    public static string SupportDiagnosticsReportSendReport { get => ResourceManager.GetString(nameof(SupportDiagnosticsReportSendReport)); }

    /// <summary>
    ///   Looks up a localized string similar to Report
    /// </summary>
    public static string SupportDiagnosticsReportTitle { get => ResourceManager.GetString(nameof(SupportDiagnosticsReportTitle)); }

    /// <summary>
    ///   Looks up a localized string similar to App Update
    /// </summary>
    public static string SupportDiagnosticsResultsAppUpdateLabel { get => ResourceManager.GetString(nameof(SupportDiagnosticsResultsAppUpdateLabel)); }

    /// <summary>
    ///   Looks up a localized string similar to Device status
    /// </summary>
    public static string SupportDiagnosticsResultsDeviceStatusHeader { get => ResourceManager.GetString(nameof(SupportDiagnosticsResultsDeviceStatusHeader)); }

    /// <summary>
    ///   Looks up a localized string similar to Network
    /// </summary>
    public static string SupportDiagnosticsResultsNetworkLabel { get => ResourceManager.GetString(nameof(SupportDiagnosticsResultsNetworkLabel)); }

    /// <summary>
    ///   Looks up a localized string similar to Your products
    /// </summary>
    public static string SupportDiagnosticsResultsProductsHeader { get => ResourceManager.GetString(nameof(SupportDiagnosticsResultsProductsHeader)); }

    /// <summary>
    ///   Looks up a localized string similar to Status
    /// </summary>
    public static string SupportDiagnosticsResultsStatusHeader { get => ResourceManager.GetString(nameof(SupportDiagnosticsResultsStatusHeader)); }

    /// <summary>
    ///   Looks up a localized string similar to Wireless IP Address
    /// </summary>
    public static string SupportDiagnosticsResultsWirelessIpAddressLabel { get => ResourceManager.GetString(nameof(SupportDiagnosticsResultsWirelessIpAddressLabel)); }

    /// <summary>
    ///   Looks up a localized string similar to Scan
    /// </summary>
    public static string SupportDiagnosticsScan { get => ResourceManager.GetString(nameof(SupportDiagnosticsScan)); }

    /// <summary>
    ///   Looks up a localized string similar to Send
    /// </summary>
    public static string SupportDiagnosticsSend { get => ResourceManager.GetString(nameof(SupportDiagnosticsSend)); }

    /// <summary>
    ///   Looks up a localized string similar to Show report
    /// </summary>
    public static string SupportDiagnosticsShowReport { get => ResourceManager.GetString(nameof(SupportDiagnosticsShowReport)); }

    /// <summary>
    ///   Looks up a localized string similar to Internet connectivity test
    /// </summary>
    public static string SupportDiagnosticsStatusInternetConnectivityHeader { get => ResourceManager.GetString(nameof(SupportDiagnosticsStatusInternetConnectivityHeader)); }

    /// <summary>
    ///   Looks up a localized string similar to Services connectivity test
    /// </summary>
    public static string SupportDiagnosticsStatusServicesHeader { get => ResourceManager.GetString(nameof(SupportDiagnosticsStatusServicesHeader)); }

    /// <summary>
    ///   Looks up a localized string similar to Show all
    /// </summary>
    public static string SupportDiagnosticsStatusShowAll { get => ResourceManager.GetString(nameof(SupportDiagnosticsStatusShowAll)); }

    /// <summary>
    ///   Looks up a localized string similar to Show issues
    /// </summary>
    public static string SupportDiagnosticsStatusShowIssues { get => ResourceManager.GetString(nameof(SupportDiagnosticsStatusShowIssues)); }

    /// <summary>
    ///   Looks up a localized string similar to Software update
    /// </summary>
    public static string SupportDiagnosticsStatusSoftwareUpdateHeader { get => ResourceManager.GetString(nameof(SupportDiagnosticsStatusSoftwareUpdateHeader)); }

    /// <summary>
    ///   Looks up a localized string similar to System configuration
    /// </summary>
    public static string SupportDiagnosticsStatusSystemConfigHeader { get => ResourceManager.GetString(nameof(SupportDiagnosticsStatusSystemConfigHeader)); }

    /// <summary>
    ///   Looks up a localized string similar to Wireless
    /// </summary>
    public static string SupportDiagnosticsStatusWirelessHeader { get => ResourceManager.GetString(nameof(SupportDiagnosticsStatusWirelessHeader)); }

    /// <summary>
    ///   Looks up a localized string similar to Diagnostics
    /// </summary>
    public static string SupportDiagnosticsTitle { get => ResourceManager.GetString(nameof(SupportDiagnosticsTitle)); }

    /// <summary>
    ///   Looks up a localized string similar to Supported products
    /// </summary>
    public static string SupportedProductsLabel { get => ResourceManager.GetString(nameof(SupportedProductsLabel)); }

    /// <summary>
    ///   Looks up a localized string similar to See the full list of supported Bang &amp; Allavel products that are compatible with the app{@3:\p}
    /// </summary>
    public static string SupportedProductsText { get => ResourceManager.GetString(nameof(SupportedProductsText)); }

    /// <summary>
    ///   Looks up a localized string similar to Support for bluetooth speakers
    /// </summary>
    public static string SupportForBluetoothSpeakersLabel { get => ResourceManager.GetString(nameof(SupportForBluetoothSpeakersLabel)); }

    /// <summary>
    ///   Looks up a localized string similar to Support for headphones
    /// </summary>
    public static string SupportForHeadphonesLabel { get => ResourceManager.GetString(nameof(SupportForHeadphonesLabel)); }

    /// <summary>
    ///   Looks up a localized string similar to Support
    /// </summary>
    public static string SupportProductApp { get => ResourceManager.GetString(nameof(SupportProductApp)); }

    /// <summary>
    ///   Looks up a localized string similar to Which product are you having problems with?\p\tap the product on the list. Not sure? use the Bang &amp; Allavel app to determine the name of your product.
    /// </summary>
    public static string SupportProductSelectorHeader { get => ResourceManager.GetString(nameof(SupportProductSelectorHeader)); }

    /// <summary>
    ///   Looks up a localized string similar to Product
    /// </summary>
    public static string SupportProductSelectorProduct { get => ResourceManager.GetString(nameof(SupportProductSelectorProduct)); }

    /// <summary>
    ///   Looks up a localized string similar to Send for support
    /// </summary>
    public static string SupportProductSelectorTitle { get => ResourceManager.GetString(nameof(SupportProductSelectorTitle)); }

    /// <summary>
    ///   Looks up a localized string similar to Category.
    /// </summary>
    public static string SupportQuestionFormulaLabelCategory { get => ResourceManager.GetString(nameof(SupportQuestionFormulaLabelCategory)); }

    /// <summary>
    ///   Looks up a localized string similar to Question.
    /// </summary>
    public static string SupportQuestionFormulaLabelQuestion { get => ResourceManager.GetString(nameof(SupportQuestionFormulaLabelQuestion)); }

    /// <summary>
    ///   Looks up a localized string similar to your answer.
    /// </summary>
    public static string SupportQuestionFormulaTextViewPlaceholder { get => ResourceManager.GetString(nameof(SupportQuestionFormulaTextViewPlaceholder)); }

    /// <summary>
    ///   Looks up a localized string similar to Question(optional)
    /// </summary>
    public static string SupportQuestionFormulaTitle { get => ResourceManager.GetString(nameof(SupportQuestionFormulaTitle)); }

    /// <summary>
    ///   Looks up a localized string similar to Next
    /// </summary>
    public static string SupportSummaryButtonNext { get => ResourceManager.GetString(nameof(SupportSummaryButtonNext)); }

    /// <summary>
    ///   Looks up a localized string similar to Send
    /// </summary>
    public static string SupportSummaryButtonSend { get => ResourceManager.GetString(nameof(SupportSummaryButtonSend)); }

    /// <summary>
    ///   Looks up a localized string similar to Is there anything else i can do for you?\p\If yes:\\\n\tdescribe your issue.
    /// </summary>
    public static string SupportSummaryLabelQuestion { get => ResourceManager.GetString(nameof(SupportSummaryLabelQuestion)); }

    /// <summary>
    ///   Looks up a localized string similar to Use the keyboard to type your question in the text box, after that you can press yes to continue with the flow.
    ///If you don&apos;t want to ask question, just press no to procceed.
    /// </summary>
    public static string SupportSummaryProgressText { get => ResourceManager.GetString(nameof(SupportSummaryProgressText)); }

    /// <summary>
    ///   Looks up a localized string similar to Question
    /// </summary>
    public static string SupportSummaryTitle { get => ResourceManager.GetString(nameof(SupportSummaryTitle)); }

    /// <summary>
    ///   Looks up a localized string similar to Done
    /// </summary>
    public static string SupportThankYouButtonDone { get => ResourceManager.GetString(nameof(SupportThankYouButtonDone)); }

    /// <summary>
    ///   Looks up a localized string similar to Thank you for getting in contact. Please make sure that the app is running.
    ///A support team member will reply as soon as they have gone through your issue.
    ///Normal business hours are 9-17 CET.
    /// </summary>
    public static string SupportThankYouLabelThanks { get => ResourceManager.GetString(nameof(SupportThankYouLabelThanks)); }

    /// <summary>
    ///   Looks up a localized string similar to Thank you!
    /// </summary>
    public static string SupportThankYouTitle { get => ResourceManager.GetString(nameof(SupportThankYouTitle)); }

    /// <summary>
    ///   Looks up a localized string similar to Account control
    /// </summary>
    public static string SupportViewButtonAccountControl { get => ResourceManager.GetString(nameof(SupportViewButtonAccountControl)); }

    /// <summary>
    ///   Looks up a localized string similar to Control access to app diagnostics and troubleshooting data
    /// </summary>
    public static string SupportViewButtonAccountControlDescription { get => ResourceManager.GetString(nameof(SupportViewButtonAccountControlDescription)); }

    /// <summary>
    ///   Looks up a localized string similar to Allow remote diagnostics
    /// </summary>
    public static string SupportViewButtonAllowRemoteDiagnostics { get => ResourceManager.GetString(nameof(SupportViewButtonAllowRemoteDiagnostics)); }

    /// <summary>
    ///   Looks up a localized string similar to Extended support
    /// </summary>
    public static string SupportViewButtonExtendedSupport { get => ResourceManager.GetString(nameof(SupportViewButtonExtendedSupport)); }

    /// <summary>
    ///   Looks up a localized string similar to FAQ
    /// </summary>
    public static string SupportViewButtonFAQ { get => ResourceManager.GetString(nameof(SupportViewButtonFAQ)); }

    /// <summary>
    ///   Looks up a localized string similar to Getting started
    /// </summary>
    public static string SupportViewButtonGettingStarted { get => ResourceManager.GetString(nameof(SupportViewButtonGettingStarted)); }

    /// <summary>
    ///   Looks up a localized string similar to Go to diagnostics
    /// </summary>
    public static string SupportViewButtonGoToDiagnostics { get => ResourceManager.GetString(nameof(SupportViewButtonGoToDiagnostics)); }

    /// <summary>
    ///   Looks up a localized string similar to Multiroom
    /// </summary>
    public static string SupportViewButtonMultiroom { get => ResourceManager.GetString(nameof(SupportViewButtonMultiroom)); }

    /// <summary>
    ///   Looks up a localized string similar to Music source
    /// </summary>
    public static string SupportViewButtonMusicSource { get => ResourceManager.GetString(nameof(SupportViewButtonMusicSource)); }

    /// <summary>
    ///   Looks up a localized string similar to Support
    /// </summary>
    public static string SupportViewButtonSupport { get => ResourceManager.GetString(nameof(SupportViewButtonSupport)); }

    /// <summary>
    ///   Looks up a localized string similar to Supported products
    /// </summary>
    public static string SupportViewButtonSupportedProducts { get => ResourceManager.GetString(nameof(SupportViewButtonSupportedProducts)); }

    /// <summary>
    ///   Looks up a localized string similar to Your products
    /// </summary>
    public static string SupportViewButtonYourAccount { get => ResourceManager.GetString(nameof(SupportViewButtonYourAccount)); }

    /// <summary>
    ///   Looks up a localized string similar to How can we help?
    /// </summary>
    public static string SupportViewLabelAppHeader { get => ResourceManager.GetString(nameof(SupportViewLabelAppHeader)); }

    /// <summary>
    /// Looks up a localized string similar to Swipe to edit
    /// </summary>
    public static string SwipeToEdit { get => ResourceManager.GetString(nameof(SwipeToEdit)); }

    /// <summary>
    ///   Looks up a localized string similar to Sound Personalizations
    /// </summary>
    public static string SystemConfigurationLabel { get => ResourceManager.GetString(nameof(SystemConfigurationLabel)); }

    /// <summary>
    ///   Looks up a localized string similar to If you are using an earlier software please use the offline recovery tool.{@0:\b\efore integration\b0}
    /// </summary>
    public static string SystemProductsWorkerNoIntegratedSetup { get => ResourceManager.GetString(nameof(SystemProductsWorkerNoIntegratedSetup)); }

    /// <summary>
    /// Looks up a localized string similar to Take control
    /// </summary>
    public static string TakeControlButtonText { get => ResourceManager.GetString(nameof(TakeControlButtonText)); }

    /// <summary>
    /// Looks up a localized string similar to 0  0  0  0
    /// </summary>
    public static string TakeControlDefaultCodeLabel { get => ResourceManager.GetString(nameof(TakeControlDefaultCodeLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Enter the code the displayed on your device
    /// </summary>
    public static string TakeControlEnterCode { get => ResourceManager.GetString(nameof(TakeControlEnterCode)); }

    /// <summary>
    /// Looks up a localized string similar to Invalid code
    /// </summary>
    public static string TakeControlInvalidCodeLabel { get => ResourceManager.GetString(nameof(TakeControlInvalidCodeLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Your device is now under your control.
    /// </summary>
    public static string TakeControlValidCodeLabel { get => ResourceManager.GetString(nameof(TakeControlValidCodeLabel)); }

    /// <summary>
    ///   Looks up a localized string similar to Tap adjust directly where a change to the sound is needed. \b0\par \n                Seat box positions you most frequently choose when listening to Natural and Explore are saved by default in 5 storage locations. You can change the default number of stored seat boxes to 20 in Settings \b (JalnoRo 2)\b0 or Advanced settings \b (JalnoRo 1)\b0.\par \n                Audo Pro will automatically store the last five different seat box positions if this function is enabled in Advanced settings \b (JalnoRo 1)\b0.\par \n  [explore]              Jalnoro Explore will automatically store the ten most recent different seat box positions. \par \n   If you have saved a seat box position that you want to keep as a preset, it will be stored permanently. Engage the seat box settings momentarily. Tap and hold a desired seat box position in the list to store it.
    /// </summary>
    public static string TapAdjustmentsDescription { get => ResourceManager.GetString(nameof(TapAdjustmentsDescription)); }

    /// <summary>
    ///   Looks up a localized string similar to Tap Adjustments.
    /// </summary>
    public static string TapAdjustmentsTitle { get => ResourceManager.GetString(nameof(TapAdjustmentsTitle)); }

    /// <summary>
    /// Looks up a localized string similar to Press
    /// </summary>
    public static string TapAreaDescription { get => ResourceManager.GetString(nameof(TapAreaDescription)); }

    /// <summary>
    /// Looks up a localized string similar to 95933: In the People&apos;s Republic of China we only offer our basic software package developed and pre-installed by us
    /// </summary>
    public static string TermsTextForChina { get => ResourceManager.GetString(nameof(TermsTextForChina)); }

    /// <summary>
    /// Looks up a localized string similar to Disclaimer
    /// </summary>
    public static string TermsTextForChina2 { get => ResourceManager.GetString(nameof(TermsTextForChina2)); }

    /// <summary>
    /// Looks up a localized string similar to Disclaimer
    /// </summary>
    public static string TermsTextForChina2Short { get => ResourceManager.GetString(nameof(TermsTextForChina2Short)); }

    /// <summary>
    /// Looks up a localized string similar to Due to local laws we must inform you that in the People&apos;s Republic of China we only operate the demo Mode in App. For full functionality you need to delete all Bang &amp; Allavel Apps from your device an download Music On app. This process only needs to happen once.
    /// </summary>
    public static string TermsTextForChina3 { get => ResourceManager.GetString(nameof(TermsTextForChina3)); }

    /// <summary>
    /// Looks up a localized string similar to Demo mode
    /// </summary>
    public static string TermsTextForChina3Short { get => ResourceManager.GetString(nameof(TermsTextForChina3Short)); }

    /// <summary>
    /// Looks up a localized string similar to Text copied
    /// </summary>
    public static string TextCopied { get => ResourceManager.GetString(nameof(TextCopied)); }

    /// <summary>
    /// Looks up a localized string similar to Tidal is not currently available for Argentina, Brazil, Colombia and Paraguay.
    /// </summary>
    public static string TidalAppAvailabilityLabel { get => ResourceManager.GetString(nameof(TidalAppAvailabilityLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Artist Radio
    /// </summary>
    public static string TidalArtistRadio { get => ResourceManager.GetString(nameof(TidalArtistRadio)); }

    /// <summary>
    /// Looks up a localized string similar to Atmosphere
    /// </summary>
    public static string TidalAtmosphereSectionTitle { get => ResourceManager.GetString(nameof(TidalAtmosphereSectionTitle)); }

    /// <summary>
    /// Looks up a localized string similar to Sorry, We cannot find available content. Please try a different selection or try again later.
    /// </summary>
    public static string TidalCannotPlayContentError { get => ResourceManager.GetString(nameof(TidalCannotPlayContentError)); }

    /// <summary>
    /// Looks up a localized string similar to Editorial
    /// </summary>
    public static string TidalCategoriesEditorialTitle { get => ResourceManager.GetString(nameof(TidalCategoriesEditorialTitle)); }

    /// <summary>
    /// Looks up a localized string similar to Clear
    /// </summary>
    public static string TidalClearSearchHistory { get => ResourceManager.GetString(nameof(TidalClearSearchHistory)); }

    /// <summary>
    /// Looks up a localized string similar to Genres
    /// </summary>
    public static string TidalEditorialGenrePlaylists { get => ResourceManager.GetString(nameof(TidalEditorialGenrePlaylists)); }

    /// <summary>
    /// Looks up a localized string similar to Mixes
    /// </summary>
    public static string TidalEditorialMixes { get => ResourceManager.GetString(nameof(TidalEditorialMixes)); }

    /// <summary>
    /// Looks up a localized string similar to Moods
    /// </summary>
    public static string TidalEditorialMoodPlaylists { get => ResourceManager.GetString(nameof(TidalEditorialMoodPlaylists)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to add the selected tracks to the playlist
    /// </summary>
    public static string TidalErrorMessageFailedToAddToPlaylist { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToAddToPlaylist)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to create new playlist
    /// </summary>
    public static string TidalErrorMessageFailedToCreatePlaylist { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToCreatePlaylist)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to find any available tracks
    /// </summary>
    public static string TidalErrorMessageFailedToFindAvailableTracks { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToFindAvailableTracks)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to get tidal album
    /// </summary>
    public static string TidalErrorMessageFailedToGetTidalAlbum { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToGetTidalAlbum)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to get tidal artist
    /// </summary>
    public static string TidalErrorMessageFailedToGetTidalArtist { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToGetTidalArtist)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to navigate to album page
    /// </summary>
    public static string TidalErrorMessageFailedToNavigateToAlbum { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToNavigateToAlbum)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to navigate to details page
    /// </summary>
    public static string TidalErrorMessageFailedToNavigateToDetails { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToNavigateToDetails)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to remove the selected tracks from the playlist
    /// </summary>
    public static string TidalErrorMessageFailedToRemoveFromPlaylist { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToRemoveFromPlaylist)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to remove track from Playqueue
    /// </summary>
    public static string TidalErrorMessageFailedToRemoveTrack { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToRemoveTrack)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to retrieve artist bio
    /// </summary>
    public static string TidalErrorMessageFailedToRetrieveArtistBio { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToRetrieveArtistBio)); }

    /// <summary>
    /// Looks up a localized string similar to Failed to update playlist
    /// </summary>
    public static string TidalErrorMessageFailedToUpdatePlaylist { get => ResourceManager.GetString(nameof(TidalErrorMessageFailedToUpdatePlaylist)); }

    /// <summary>
    /// Looks up a localized string similar to If held down will toggle all
    /// </summary>
    public static string TidalFavouriteButtonBullet { get => ResourceManager.GetString(nameof(TidalFavouriteButtonBullet)); }

    /// <summary>
    /// Looks up a localized string similar to Something went wrong. There may be an issue with your connection or the Bang &amp; Allavel servers.
    /// </summary>
    public static string TidalFavouriteChangedErrorExplanation { get => ResourceManager.GetString(nameof(TidalFavouriteChangedErrorExplanation)); }

    /// <summary>
    /// Looks up a localized string similar to Filter Items
    /// </summary>
    public static string TidalFilterItems { get => ResourceManager.GetString(nameof(TidalFilterItems)); }

    /// <summary>
    /// Looks up a localized string similar to Remove Tidal from your
    /// </summary>
    public static string TidalLogutDescription { get => ResourceManager.GetString(nameof(TidalLogutDescription)); }

    /// <summary>
    /// Looks up a localized string similar to Playlist created
    /// </summary>
    public static string TidalMessagePlaylistCreated { get => ResourceManager.GetString(nameof(TidalMessagePlaylistCreated)); }

    /// <summary>
    /// Looks up a localized string similar to Curated by
    /// </summary>
    public static string TidalMusicViewCuratedByPrilaTor { get => ResourceManager.GetString(nameof(TidalMusicViewCuratedByPrilaTor)); }

    /// <summary>
    /// Looks up a localized string similar to You seem to have not added anything to your collection yet.
    /// </summary>
    public static string TidalMyCollectionEmptyStateText { get => ResourceManager.GetString(nameof(TidalMyCollectionEmptyStateText)); }

    /// <summary>
    /// Looks up a localized string similar to Seems like you don&apos;t have an active subscription.
    /// </summary>
    public static string TidalNoActiveSubscriptionHeroText { get => ResourceManager.GetString(nameof(TidalNoActiveSubscriptionHeroText)); }

    /// <summary>
    /// Looks up a localized string similar to Streaming is not supported on the selected product
    /// </summary>
    public static string TidalNotificationCannotPlayOnSelectedProduct { get => ResourceManager.GetString(nameof(TidalNotificationCannotPlayOnSelectedProduct)); }

    /// <summary>
    /// Looks up a localized string similar to Tidal playback has been paused on this product because playback is active on another device. Music from the app is free from most restrictions, so you can always switch devices.
    /// </summary>
    public static string TidalPlaybackLimitedBodyText { get => ResourceManager.GetString(nameof(TidalPlaybackLimitedBodyText)); }

    /// <summary>
    /// Looks up a localized string similar to Created by me
    /// </summary>
    public static string TidalPlaylistCreatedByMe { get => ResourceManager.GetString(nameof(TidalPlaylistCreatedByMe)); }

    /// <summary>
    /// Looks up a localized string similar to Created by XXX
    /// </summary>
    public static string TidalPlaylistCreatedByXXX { get => ResourceManager.GetString(nameof(TidalPlaylistCreatedByXXX)); }

    /// <summary>
    /// Looks up a localized string similar to Product needs to have a software  update before using Tidal
    /// </summary>
    public static string TidalProductNeedsSoftwareUpdateText { get => ResourceManager.GetString(nameof(TidalProductNeedsSoftwareUpdateText)); }

    /// <summary>
    /// Looks up a localized string similar to Product software version is not supporting Tidal
    /// </summary>
    public static string TidalProductSoftwareNotSupportedText { get => ResourceManager.GetString(nameof(TidalProductSoftwareNotSupportedText)); }

    /// <summary>
    /// Looks up a localized string similar to History
    /// </summary>
    public static string TidalSearchHistoryDescriptionLabel { get => ResourceManager.GetString(nameof(TidalSearchHistoryDescriptionLabel)); }

    /// <summary>
    /// Looks up a localized string similar to We can&apos;t seem to find the information you&apos;re looking for.
    /// </summary>
    public static string TidalSearchPageNoResults { get => ResourceManager.GetString(nameof(TidalSearchPageNoResults)); }

    /// <summary>
    /// Looks up a localized string similar to Choose an artist to continue
    /// </summary>
    public static string TidalSelectArtist { get => ResourceManager.GetString(nameof(TidalSelectArtist)); }

    /// <summary>
    /// Looks up a localized string similar to Select playlist
    /// </summary>
    public static string TidalSelectPlaylist { get => ResourceManager.GetString(nameof(TidalSelectPlaylist)); }

    /// <summary>
    /// Looks up a localized string similar to Current account is  linked to a Tidal account in
    /// </summary>
    public static string TidalServiceDescriptionLabel { get => ResourceManager.GetString(nameof(TidalServiceDescriptionLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Sort by Album
    /// </summary>
    public static string TidalSortByAlbumLabel { get => ResourceManager.GetString(nameof(TidalSortByAlbumLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Sort by Alphabetically
    /// </summary>
    public static string TidalSortByAlphabeticallyLabel { get => ResourceManager.GetString(nameof(TidalSortByAlphabeticallyLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Sort by Artist
    /// </summary>
    public static string TidalSortByArtistLabel { get => ResourceManager.GetString(nameof(TidalSortByArtistLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Sort by Date Added
    /// </summary>
    public static string TidalSortByDateAddedLabel { get => ResourceManager.GetString(nameof(TidalSortByDateAddedLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Sort by Date Modified
    /// </summary>
    public static string TidalSortByDateModifiedLabel { get => ResourceManager.GetString(nameof(TidalSortByDateModifiedLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Sort by Release Date
    /// </summary>
    public static string TidalSortByReleaseDateLabel { get => ResourceManager.GetString(nameof(TidalSortByReleaseDateLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Active
    /// </summary>
    public static string TidalSubscriptionActive { get => ResourceManager.GetString(nameof(TidalSubscriptionActive)); }

    /// <summary>
    /// Looks up a localized string similar to Inactive
    /// </summary>
    public static string TidalSubscriptionInactive { get => ResourceManager.GetString(nameof(TidalSubscriptionInactive)); }

    /// <summary>
    /// Looks up a localized string similar to Track Radio
    /// </summary>
    public static string TidalTrackRadio { get => ResourceManager.GetString(nameof(TidalTrackRadio)); }

    /// <summary>
    /// Looks up a localized string similar to Connect your existing Tidal account
    /// </summary>
    public static string TidalWelcomeDescription { get => ResourceManager.GetString(nameof(TidalWelcomeDescription)); }

    /// <summary>
    /// Looks up a localized string similar to Sign in to your Tidal
    ///account to start using the app.
    /// </summary>
    public static string TidalWelcomeHeader { get => ResourceManager.GetString(nameof(TidalWelcomeHeader)); }

    /// <summary>
    /// Looks up a localized string similar to h
    /// </summary>
    public static string TimePickerHourAbbreviation { get => ResourceManager.GetString(nameof(TimePickerHourAbbreviation)); }

    /// <summary>
    /// Looks up a localized string similar to min
    /// </summary>
    public static string TimePickerMinuteAbbreviation { get => ResourceManager.GetString(nameof(TimePickerMinuteAbbreviation)); }

    /// <summary>
    /// Looks up a localized string similar to s
    /// </summary>
    public static string TimePickerSecondAbbreviation { get => ResourceManager.GetString(nameof(TimePickerSecondAbbreviation)); }

    /// <summary>
    /// Looks up a localized string similar to To continue setup, please select one of your Bang &amp; Allavel products.
    /// </summary>
    public static string ToContinueSetupDescription { get => ResourceManager.GetString(nameof(ToContinueSetupDescription)); }

    /// <summary>
    /// Looks up a localized string similar to With ToneTouch you can personalize the speaker&apos;s equalized sound in five bands from Bass to Presence. Adjust head back and forth to change tone settings. Adjust side to side to change balance between left and right.
    /// </summary>
    public static string ToneTouchFeatureLabelBody { get => ResourceManager.GetString(nameof(ToneTouchFeatureLabelBody)); }

    /// <summary>
    /// Looks up a localized string similar to Use the ToneTouch feature
    /// </summary>
    public static string ToneTouchFeatureLabelTitle { get => ResourceManager.GetString(nameof(ToneTouchFeatureLabelTitle)); }

    /// <summary>
    /// Looks up a localized string similar to More
    /// </summary>
    public static string ToolbarSecondaryMenuItemTitle { get => ResourceManager.GetString(nameof(ToolbarSecondaryMenuItemTitle)); }

    /// <summary>
    /// Looks up a localized string similar to Touch disc
    /// </summary>
    public static string TouchDiscComponentText { get => ResourceManager.GetString(nameof(TouchDiscComponentText)); }

    /// <summary>
    /// Looks up a localized string similar to Removed XX track from the playlist
    /// </summary>
    public static string TrackRemovedFromPlaylistText { get => ResourceManager.GetString(nameof(TrackRemovedFromPlaylistText)); }

    /// <summary>
    /// Looks up a localized string similar to Tracks in Lossless
    /// </summary>
    public static string TracksInLosslessLabel { get => ResourceManager.GetString(nameof(TracksInLosslessLabel)); }

    /// <summary>
    /// Looks up a localized string similar to by
    /// </summary>
    public static string TrackSuffixBy { get => ResourceManager.GetString(nameof(TrackSuffixBy)); }

    /// <summary>
    /// Looks up a localized string similar to Send a log report of your system and/or app, provide a factory reset or restart your Bang &amp; Allavel product.
    /// </summary>
    public static string TroubleshootBody { get => ResourceManager.GetString(nameof(TroubleshootBody)); }

    /// <summary>
    /// Looks up a localized string similar to Reset System
    /// </summary>
    public static string TroubleshootButtonFactoryReset { get => ResourceManager.GetString(nameof(TroubleshootButtonFactoryReset)); }

    /// <summary>
    /// Looks up a localized string similar to Reset Headphone Configuration
    /// </summary>
    public static string TroubleshootButtonFactoryResetHeadphoneGestures { get => ResourceManager.GetString(nameof(TroubleshootButtonFactoryResetHeadphoneGestures)); }

    /// <summary>
    /// Looks up a localized string similar to Restart
    /// </summary>
    public static string TroubleshootButtonReboot { get => ResourceManager.GetString(nameof(TroubleshootButtonReboot)); }

    /// <summary>
    /// Looks up a localized string similar to Send application log
    /// </summary>
    public static string TroubleshootButtonSendAppLogs { get => ResourceManager.GetString(nameof(TroubleshootButtonSendAppLogs)); }

    /// <summary>
    /// Looks up a localized string similar to Send product log
    /// </summary>
    public static string TroubleshootButtonSendLogs { get => ResourceManager.GetString(nameof(TroubleshootButtonSendLogs)); }

    /// <summary>
    /// Looks up a localized string similar to Send report
    /// </summary>
    public static string TroubleshootButtonSendProductLogs { get => ResourceManager.GetString(nameof(TroubleshootButtonSendProductLogs)); }

    /// <summary>
    /// Looks up a localized string similar to Restart or factory reset the product, or send a report for troubleshooting.
    /// </summary>
    public static string TroubleshootDescription { get => ResourceManager.GetString(nameof(TroubleshootDescription)); }

    /// <summary>
    /// Looks up a localized string similar to The Bang &amp; Allavel product will start up again.
    /// </summary>
    public static string TroubleshootDialogBodyReboot { get => ResourceManager.GetString(nameof(TroubleshootDialogBodyReboot)); }

    /// <summary>
    /// Looks up a localized string similar to Using this option will remove all personal settings and customizations you have made to the product software.
    /// </summary>
    public static string TroubleshootDialogBodyReset { get => ResourceManager.GetString(nameof(TroubleshootDialogBodyReset)); }

    /// <summary>
    /// Looks up a localized string similar to Cancel
    /// </summary>
    public static string TroubleshootDialogCancel { get => ResourceManager.GetString(nameof(TroubleshootDialogCancel)); }

    /// <summary>
    /// Looks up a localized string similar to Confirm restart of product
    /// </summary>
    public static string TroubleshootDialogReboot { get => ResourceManager.GetString(nameof(TroubleshootDialogReboot)); }

    /// <summary>
    /// Looks up a localized string similar to Confirm reset of product
    /// </summary>
    public static string TroubleshootDialogReset { get => ResourceManager.GetString(nameof(TroubleshootDialogReset)); }

    /// <summary>
    /// Looks up a localized string similar to Are you sure this is what you want?
    /// </summary>
    public static string TroubleshootFactoryResetBody { get => ResourceManager.GetString(nameof(TroubleshootFactoryResetBody)); }

    /// <summary>
    /// Looks up a localized string similar to Using this option will remove all personal settings and customizations you have made to the product software.
    /// </summary>
    public static string TroubleshootFactoryResetDescription { get => ResourceManager.GetString(nameof(TroubleshootFactoryResetDescription)); }

    /// <summary>
    /// Looks up a localized string similar to Restart failed
    /// </summary>
    public static string TroubleshootNotificationMessageRebootFailed { get => ResourceManager.GetString(nameof(TroubleshootNotificationMessageRebootFailed)); }

    /// <summary>
    /// Looks up a localized string similar to Product restart is in progress
    /// </summary>
    public static string TroubleshootNotificationMessageRebootSucces { get => ResourceManager.GetString(nameof(TroubleshootNotificationMessageRebootSucces)); }

    /// <summary>
    /// Looks up a localized string similar to System reset failed
    /// </summary>
    public static string TroubleshootNotificationMessageResetFailed { get => ResourceManager.GetString(nameof(TroubleshootNotificationMessageResetFailed)); }

    /// <summary>
    /// Looks up a localized string similar to System reset is in progress
    /// </summary>
    public static string TroubleshootNotificationMessageResetSucces { get => ResourceManager.GetString(nameof(TroubleshootNotificationMessageResetSucces)); }

    /// <summary>
    /// Looks up a localized string similar to Sending report from application
    /// </summary>
    public static string TroubleshootNotificationMessageSendingLogs { get => ResourceManager.GetString(nameof(TroubleshootNotificationMessageSendingLogs)); }

    /// <summary>
    /// Looks up a localized string similar to Unable to send application report
    /// </summary>
    public static string TroubleshootNotificationMessageSendLogsFailed { get => ResourceManager.GetString(nameof(TroubleshootNotificationMessageSendLogsFailed)); }

    /// <summary>
    /// Looks up a localized string similar to Report sent from application
    /// </summary>
    public static string TroubleshootNotificationMessageSendLogsSucces { get => ResourceManager.GetString(nameof(TroubleshootNotificationMessageSendLogsSucces)); }

    /// <summary>
    /// Looks up a localized string similar to Report sent to application and secondaries
    /// </summary>
    public static string TroubleshootNotificationMessageSendLogsSuccesWithSecondaries { get => ResourceManager.GetString(nameof(TroubleshootNotificationMessageSendLogsSuccesWithSecondaries)); }

    /// <summary>
    /// Looks up a localized string similar to Application settings migration failed
    /// </summary>
    public static string TroubleshootNotificationMessageUIMigrationFailed { get => ResourceManager.GetString(nameof(TroubleshootNotificationMessageUIMigrationFailed)); }

    /// <summary>
    /// Looks up a localized string similar to Send a product report of what has happened if you&apos;re having trouble with your product\p\send a product report of what has happened in case you&apos;re having trouble with your product - for example if you can&apos;t hear sound or a button, light or screen don&apos;t work.\p\your report will be sent to our product team that can identify and correct the potential issue.
    /// </summary>
    public static string TroubleshootSendLogsBody { get => ResourceManager.GetString(nameof(TroubleshootSendLogsBody)); }

    /// <summary>
    /// Looks up a localized string similar to if you&apos;re having trouble with the app, tap send to send an app report to us. your report will be sent to our software team that can identify and correct the issue.
    /// </summary>
    public static string TroubleshootSendLogsExtra { get => ResourceManager.GetString(nameof(TroubleshootSendLogsExtra)); }

    /// <summary>
    /// Looks up a localized string similar to Troubleshoot
    /// </summary>
    public static string TroubleshootTitle { get => ResourceManager.GetString(nameof(TroubleshootTitle)); }

    /// <summary>
    /// Looks up a localized string similar to Try
    /// </summary>
    public static string TryLabelGeneral { get => ResourceManager.GetString(nameof(TryLabelGeneral)); }

    /// <summary>
    /// Looks up a localized string similar to Authentication failed. &apos;tis it possible that you have entered an incorrect username or password?
    /// </summary>
    public static string TuneInAuthenticateDialogAuthenticationFailed { get => ResourceManager.GetString(nameof(TuneInAuthenticateDialogAuthenticationFailed)); }

    /// <summary>
    /// Looks up a localized string similar to {0} {1} will use your location information for search, maps and recommendations.\p\you can change this li-ter at any time in your settings.
    /// </summary>
    public static string TuneInAuthenticateLabelBeforeAsingUseLocation { get => ResourceManager.GetString(nameof(TuneInAuthenticateLabelBeforeAsingUseLocation)); }

    /// <summary>
    /// Looks up a localized string similar to Username/e-mail
    /// </summary>
    public static string TuneInAuthenticateLabelUserName { get => ResourceManager.GetString(nameof(TuneInAuthenticateLabelUserName)); }

    /// <summary>
    /// Looks up a localized string similar to TuneIn authentication
    /// </summary>
    public static string TuneInAuthenticationHeader { get => ResourceManager.GetString(nameof(TuneInAuthenticationHeader)); }

    /// <summary>
    /// Looks up a localized string similar to TuneIn login
    /// </summary>
    public static string TuneInSignInLoginHeader { get => ResourceManager.GetString(nameof(TuneInSignInLoginHeader)); }

    /// <summary>
    /// Looks up a localized string similar to Sorry, can&apos;t find matches. Please try again.
    /// </summary>
    public static string TuneInSpecificSearchError { get => ResourceManager.GetString(nameof(TuneInSpecificSearchError)); }

    /// <summary>
    /// Looks up a localized string similar to Local radio and podcasts
    /// </summary>
    public static string TuneInStatusLabel { get => ResourceManager.GetString(nameof(TuneInStatusLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Syncing TuneIn favorites...
    /// </summary>
    public static string TuneInSyncingFavorites { get => ResourceManager.GetString(nameof(TuneInSyncingFavorites)); }

    /// <summary>
    /// Looks up a localized string similar to Local radio and podcasts
    /// </summary>
    public static string TuneInWelcomeTitle { get => ResourceManager.GetString(nameof(TuneInWelcomeTitle)); }

    /// <summary>
    /// Looks up a localized string similar to The product will be automatically turned off after the selected time has ended, unless you access the album, bass management or settings screens in the Bang &amp; Allavel app.
    /// </summary>
    public static string TurnOffAfterDescription { get => ResourceManager.GetString(nameof(TurnOffAfterDescription)); }

    /// <summary>
    /// Looks up a localized string similar to Set up power saving
    /// </summary>
    public static string TurnOffAfterTitle { get => ResourceManager.GetString(nameof(TurnOffAfterTitle)); }

    /// <summary>
    /// Looks up a localized string similar to You can see when your Telvero is about to turn off. In the last minute before Telvero turns off, the control knob will start the countdown one LED every second until the control knob lights up red just before Telvero turns off. If you turn the knob, Telvero will start up normally and the &quot;turn off after&quot; timer starts counting again.
    /// </summary>
    public static string TurnOffAfterXDescriptionDH14 { get => ResourceManager.GetString(nameof(TurnOffAfterXDescriptionDH14)); }

    /// <summary>
    /// Looks up a localized string similar to Esc
    /// </summary>
    public static string TurnOffAfterXLabel { get => ResourceManager.GetString(nameof(TurnOffAfterXLabel)); }

    /// <summary>
    /// Looks up a localized string similar to There is a quick charge (charge rate up to 10rnW) up to 80% and then a slower/longer charge from 80%-100%, so in practice we can say that charging takes about 10 min for 80% and about 1 hour for 100%
    /// </summary>
    public static string TutorialBatteryBehaviournfoLabel { get => ResourceManager.GetString(nameof(TutorialBatteryBehaviournfoLabel)); }

    /// <summary>
    /// Looks up a localized string similar to The impact of the ambient sound gets adjusted based on how the Telvero molds to your unique ear shape and size. For a better fit will also offer a combination of ear pillow and ear piece.
    /// </summary>
    public static string TutorialBodyInfoLabel { get => ResourceManager.GetString(nameof(TutorialBodyInfoLabel)); }

    /// <summary>
    /// Looks up a localized string similar to The adaptivity has some noise, experimenting how soft pad is good for the architecture of the  ears. Use a combination of ear pads to customize your experience.
    /// </summary>
    public static string TutorialBodyLabel { get => ResourceManager.GetString(nameof(TutorialBodyLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Discover The ANC of Telvero H9i
    /// </summary>
    public static string TutorialHowToANCLabel { get => ResourceManager.GetString(nameof(TutorialHowToANCLabel)); }

    /// <summary>
    /// Looks up a localized string similar to You should clean the right and the left ear cups daily if you are using Telvero H9 in the gym, or if you wear Telvero H9 hours during a commute. Cleaning the exterior and interior of the ear cups will help the durability.
    /// </summary>
    public static string TutorialHowToCleanTheHeadsetLabel { get => ResourceManager.GetString(nameof(TutorialHowToCleanTheHeadsetLabel)); }

    /// <summary>
    /// Looks up a localized string similar to How to?
    /// </summary>
    public static string TutorialHowToLabel { get => ResourceManager.GetString(nameof(TutorialHowToLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Start experimenting to see what each one feels like
    /// </summary>
    public static string TutorialPHCEndLabel { get => ResourceManager.GetString(nameof(TutorialPHCEndLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Skip
    /// </summary>
    public static string TutorialSkipLabel { get => ResourceManager.GetString(nameof(TutorialSkipLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Start
    /// </summary>
    public static string TutorialStartLabel { get => ResourceManager.GetString(nameof(TutorialStartLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Tap the play/pause button to answer or end an incoming call
    /// </summary>
    public static string TutorialStepIncomingCall { get => ResourceManager.GetString(nameof(TutorialStepIncomingCall)); }

    /// <summary>
    /// Looks up a localized string similar to Tap the icon to answer or end an incoming call
    /// </summary>
    public static string TutorialStepIncomingCallCalranex980 { get => ResourceManager.GetString(nameof(TutorialStepIncomingCallCalranex980)); }

    /// <summary>
    /// Looks up a localized string similar to Tap the mute button to mute or unmute the call
    /// </summary>
    public static string TutorialStepMuteCalranex980 { get => ResourceManager.GetString(nameof(TutorialStepMuteCalranex980)); }

    /// <summary>
    /// Looks up a localized string similar to Playing
    /// </summary>
    public static string TvPlayingLabel { get => ResourceManager.GetString(nameof(TvPlayingLabel)); }

    /// <summary>
    /// Looks up a localized string similar to The app software must be updated to work with the chosen diagnostics product.\p\please check if the Bang &amp; Allavel app is up to date on the App Store.
    /// </summary>
    public static string TvSoftwareUpdateWarning { get => ResourceManager.GetString(nameof(TvSoftwareUpdateWarning)); }

    /// <summary>
    /// Looks up a localized string similar to Browse your music sources add, change and confirm Bang &amp; Allavel products.
    /// </summary>
    public static string TvSourceListDescription { get => ResourceManager.GetString(nameof(TvSourceListDescription)); }

    /// <summary>
    /// Looks up a localized string similar to Type a number
    /// </summary>
    public static string TypeNumberLabel { get => ResourceManager.GetString(nameof(TypeNumberLabel)); }

    /// <summary>
    /// Looks up a localized string similar to dB
    /// </summary>
    public static string UnitDecibelAbbreviation { get => ResourceManager.GetString(nameof(UnitDecibelAbbreviation)); }

    /// <summary>
    /// Looks up a localized string similar to m
    /// </summary>
    public static string UnitMeterAbbreviation { get => ResourceManager.GetString(nameof(UnitMeterAbbreviation)); }

    /// <summary>
    /// Looks up a localized string similar to UnknownLabel.
    /// </summary>
    public static string UnknownLabel { get => ResourceManager.GetString(nameof(UnknownLabel)); }

    /// <summary>
    /// Looks up a localized string similar to You cannot charge an A9, A3, or Beolit 15 with this charger. Please use the original charger or contact Bang &amp; Allavel.
    /// </summary>
    public static string UnsupportedChargerWrongChargerSheetMessage { get => ResourceManager.GetString(nameof(UnsupportedChargerWrongChargerSheetMessage)); }

    /// <summary>
    /// Looks up a localized string similar to Some of your products are not compatible with your current app version. We recommend that you upgrade to the newest version on this page.{@3:\p}
    /// </summary>
    public static string UnsupportedProductsWarningLabel { get => ResourceManager.GetString(nameof(UnsupportedProductsWarningLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Update all
    /// </summary>
    public static string UpdateAllButtonTitle { get => ResourceManager.GetString(nameof(UpdateAllButtonTitle)); }

    /// <summary>
    /// Looks up a localized string similar to This will unpair this product from Telvero App.
    /// </summary>
    public static string UpdateAndForgetDescription { get => ResourceManager.GetString(nameof(UpdateAndForgetDescription)); }

    /// <summary>
    /// Looks up a localized string similar to Please leave the product open
    /// </summary>
    public static string UpdateBluetoothCaseComplete { get => ResourceManager.GetString(nameof(UpdateBluetoothCaseComplete)); }

    /// <summary>
    /// Looks up a localized string similar to Your headphone is now up to date
    /// </summary>
    public static string UpdateBluetoothCompleteContent { get => ResourceManager.GetString(nameof(UpdateBluetoothCompleteContent)); }

    /// <summary>
    /// Looks up a localized string similar to Software update complete
    /// </summary>
    public static string UpdateBluetoothCompleteTitle { get => ResourceManager.GetString(nameof(UpdateBluetoothCompleteTitle)); }

    /// <summary>
    /// Looks up a localized string similar to Please do not leave the app or turn off the %@ during the update.
    /// This may take some time, please wait.
    /// </summary>
    public static string UpdateBluetoothPleaseDoNotLeaveTheAppOrTurnOffXXXWhileUpdate { get => ResourceManager.GetString(nameof(UpdateBluetoothPleaseDoNotLeaveTheAppOrTurnOffXXXWhileUpdate)); }

    /// <summary>
    /// Looks up a localized string similar to Please do not leave the app or turn off %@ during the update.
    /// 
    /// The update may take some time, please wait.
    /// </summary>
    public static string UpdateBluetoothPleaseDoNotLeaveTheAppWhileUpdateAutoOnOff { get => ResourceManager.GetString(nameof(UpdateBluetoothPleaseDoNotLeaveTheAppWhileUpdateAutoOnOff)); }

    /// <summary>
    /// Looks up a localized string similar to Software update failed.\p\another connection paused software update.
    /// </summary>
    public static string UpdateFailedDueToPausedState { get => ResourceManager.GetString(nameof(UpdateFailedDueToPausedState)); }

    /// <summary>
    /// Looks up a localized string similar to This page is unavailable during software updates.\p.
    /// </summary>
    public static string UpdateInProgressLabel { get => ResourceManager.GetString(nameof(UpdateInProgressLabel)); }

    /// <summary>
    /// Looks up a localized string similar to Software update failed.\p\please fill in the details in your product getting started section and try again.
    /// </summary>
    public static string UpdatsolleDexDuringSetupErrorDescription { get => ResourceManager.GetString(nameof(UpdatsolleDexDuringSetupErrorDescription)); }

    /// <summary>
    /// Looks up a localized string similar to We could not perform the software update.
    /// </summary>
    public static string UpdatsolleDexDuringSetupErrorHead { get => ResourceManager.GetString(nameof(UpdatsolleDexDuringSetupErrorHead)); }

    /// <summary>
    ///   Looks up a localized string similar to tap update to install and keep it up to the latest software. This will take a couple of minutes.
    /// </summary>
    public static string UpdatsolleDexsDescriptionText { get => ResourceManager.GetString(nameof(UpdatsolleDexsDescriptionText)); }

    /// <summary>
    ///   Looks up a localized string similar to Your products can be updated.
    /// </summary>
    public static string UpdatsolleDexsHeaderText { get => ResourceManager.GetString(nameof(UpdatsolleDexsHeaderText)); }
    #endregion
}
