/*
 * Supplies UI text as read-only static string properties, each of which asks
 * ResourceManager.GetString for one entry and returns the answer. In every getter the key is a
 * string literal identical to the property's own name. Every getter does a fresh lookup and hands
 * the result back unchanged: nothing is cached, formatted, defaulted or validated here. The
 * members do not call one another and need no call order. The only thing they share is the
 * ResourceManager member, which must be static because a static class can hold only static
 * members.
 */
namespace OneApp.Strings;
public static partial class FeatureResources
{
    /// <summary>
    /// The key is a literal, not nameof, so renaming this property keeps reading the same entry.
    /// Editing the literal switches to whatever entry that new key names. The same holds for every
    /// property in the class.
    /// </summary>
    public static string FavouriteUnknown
    {
        get
        {
            // No culture is passed to GetString, so which language comes back is decided by
            // ResourceManager, not by this class. Two reads of the same property can therefore
            // differ if that culture changes between them.
            return ResourceManager.GetString("FavouriteUnknown");
        }
    }
    /// <summary>
    /// The entry is returned as stored and no number is inserted here. A caller that wants a count
    /// shown combines it with the returned text itself, and deciding between this and
    /// FavouriteUnknown is also the caller's job.
    /// </summary>
    public static string FavouriteWithNumber
    {
        get
        {
            // No try/catch surrounds the lookup. Any exception GetString raises reaches whoever
            // read the property, and whatever it returns, null included, is passed on with no
            // fallback text.
            return ResourceManager.GetString("FavouriteWithNumber");
        }
    }
    /// <summary>
    /// This and FeatureComingSoonDescription are two independent lookups. A screen showing both
    /// makes two GetString calls, and either entry can be edited without touching the other.
    /// </summary>
    public static string FeatureComingSoon
    {
        get
        {
            return ResourceManager.GetString("FeatureComingSoon");
        }
    }
    public static string FeatureComingSoonDescription
    {
        get
        {
            return ResourceManager.GetString("FeatureComingSoonDescription");
        }
    }
    /// <summary>
    /// The class has no idea whether a feedback body is empty. Showing FeedbackBodyMissing instead
    /// of this hint is decided by whatever code validates the input.
    /// </summary>
    public static string FeedbackBodyHint
    {
        get
        {
            return ResourceManager.GetString("FeedbackBodyHint");
        }
    }
    public static string FeedbackBodyMissing
    {
        get
        {
            return ResourceManager.GetString("FeedbackBodyMissing");
        }
    }
    /// <summary>
    /// FeedbackContactMe and FeedbackMayWeContactYou are separate keys. Neither is derived from the
    /// other, so changing one entry's wording leaves the other as it was.
    /// </summary>
    public static string FeedbackContactMe
    {
        get
        {
            return ResourceManager.GetString("FeedbackContactMe");
        }
    }
    public static string FeedbackDescribeExperience
    {
        get
        {
            return ResourceManager.GetString("FeedbackDescribeExperience");
        }
    }
    /// <summary>
    /// Only a getter exists, so callers cannot replace a text through this class. Different wording
    /// has to come from the entries ResourceManager reads.
    /// </summary>
    public static string FeedbackDescription
    {
        get
        {
            return ResourceManager.GetString("FeedbackDescription");
        }
    }
    /// <summary>
    /// Because this is a property and not a constant, it cannot be used where C# requires a
    /// compile-time constant, such as case labels, attribute arguments or const fields.
    /// </summary>
    public static string FeedbackExitMessage
    {
        get
        {
            return ResourceManager.GetString("FeedbackExitMessage");
        }
    }
    public static string FeedbackMayWeContactYou
    {
        get
        {
            return ResourceManager.GetString("FeedbackMayWeContactYou");
        }
    }
    /// <summary>
    /// The notification description and title are read separately. Their order in the class has no
    /// effect on either lookup.
    /// </summary>
    public static string FeedbackNotificationDescription
    {
        get
        {
            return ResourceManager.GetString("FeedbackNotificationDescription");
        }
    }
    public static string FeedbackNotificationTitle
    {
        get
        {
            return ResourceManager.GetString("FeedbackNotificationTitle");
        }
    }
    public static string FeedbackPolicyDescription
    {
        get
        {
            return ResourceManager.GetString("FeedbackPolicyDescription");
        }
    }
    /// <summary>
    /// The four product-usage texts and their checklist title are five unrelated keys, and nothing
    /// here enumerates them. Adding a usage option means adding a property with its own literal
    /// plus an entry under that key.
    /// </summary>
    public static string FeedbackProductUsageBluetoothMultipleDevices
    {
        get
        {
            return ResourceManager.GetString("FeedbackProductUsageBluetoothMultipleDevices");
        }
    }
    public static string FeedbackProductUsageBluetoothOneDevice
    {
        get
        {
            return ResourceManager.GetString("FeedbackProductUsageBluetoothOneDevice");
        }
    }
    /// <summary>
    /// The checklist title is not joined to the option texts in code. A caller building the
    /// checklist reads the title and each option property on its own.
    /// </summary>
    public static string FeedbackProductUsageChecklistTitle
    {
        get
        {
            return ResourceManager.GetString("FeedbackProductUsageChecklistTitle");
        }
    }
    public static string FeedbackProductUsageUSBOverComputer
    {
        get
        {
            return ResourceManager.GetString("FeedbackProductUsageUSBOverComputer");
        }
    }
    public static string FeedbackProductUsageUSBOverPhone
    {
        get
        {
            return ResourceManager.GetString("FeedbackProductUsageUSBOverPhone");
        }
    }
    /// <summary>
    /// The max and min labels are independent reads. The class ties them to no numeric range, so a
    /// rating control supplies its own scale and only fetches these two end labels.
    /// </summary>
    public static string FeedbackRatingMaxText
    {
        get
        {
            return ResourceManager.GetString("FeedbackRatingMaxText");
        }
    }
    public static string FeedbackRatingMinText
    {
        get
        {
            return ResourceManager.GetString("FeedbackRatingMinText");
        }
    }
    /// <summary>
    /// Reading the success or exit message only returns text. It does not record that feedback was
    /// sent or closed.
    /// </summary>
    public static string FeedbackSuccessMessage
    {
        get
        {
            return ResourceManager.GetString("FeedbackSuccessMessage");
        }
    }
    public static string FeedbackTextViewBody
    {
        get
        {
            // FeedbackTextViewBody is a different key from FeedbackBodyHint and
            // FeedbackDescription, so editing one of those entries does not change this text.
            return ResourceManager.GetString("FeedbackTextViewBody");
        }
    }
    public static string FeedbackTitle
    {
        get
        {
            return ResourceManager.GetString("FeedbackTitle");
        }
    }
    public static string FindOutMoreLabel
    {
        get
        {
            return ResourceManager.GetString("FindOutMoreLabel");
        }
    }
    /// <summary>
    /// The key is used exactly as written. Like every literal here, it must match the stored
    /// entry's name character for character for the lookup to find it.
    /// </summary>
    public static string FindProductByIPProductIsNotGVA
    {
        get
        {
            return ResourceManager.GetString("FindProductByIPProductIsNotGVA");
        }
    }
    /// <summary>
    /// Calibrate and Recalibrate are separate keys. Which label fits the current calibration state
    /// is chosen by the caller, because this class reads no device or calibration state.
    /// </summary>
    public static string FlexibleSweetSpotExperienceCalibrate
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceCalibrate");
        }
    }
    public static string FlexibleSweetSpotExperienceDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceDescription");
        }
    }
    /// <summary>
    /// Returning this label disables nothing. It is only the wording a caller attaches to its own
    /// action.
    /// </summary>
    public static string FlexibleSweetSpotExperienceDisableCalibration
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceDisableCalibration");
        }
    }
    /// <summary>
    /// Each of the eight failure kinds in this group is split into a Description key and a Title
    /// key. The class never maps a failure to its pair, so code showing, for example, a Closer
    /// failure must read both FailureCloserTitle and FailureCloserDescription itself.
    /// </summary>
    public static string FlexibleSweetSpotExperienceFailureCloserDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureCloserDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceFailureCloserTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureCloserTitle");
        }
    }
    public static string FlexibleSweetSpotExperienceFailureFurtherDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureFurtherDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceFailureFurtherTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureFurtherTitle");
        }
    }
    /// <summary>
    /// The Ratio pair is looked up like the others. Its wording carries no computed ratio, since no
    /// value is inserted into any text in this class.
    /// </summary>
    public static string FlexibleSweetSpotExperienceFailureRatioDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureRatioDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceFailureRatioTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureRatioTitle");
        }
    }
    /// <summary>
    /// A missing specific failure text does not fall back to the Generic pair. Each property
    /// returns only what its own key gives, so any fallback has to be coded by the caller.
    /// </summary>
    public static string FlexibleSweetSpotExperienceFailureGenericDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureGenericDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceFailureGenericTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureGenericTitle");
        }
    }
    /// <summary>
    /// This key is read on each access like the rest. A progress screen that reads it repeatedly
    /// makes a new lookup every time, because there is no backing field.
    /// </summary>
    public static string FlexibleSweetSpotExperienceInitialising
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceInitialising");
        }
    }
    /// <summary>
    /// The NoPermissions pair only words the situation. Reading it neither checks nor requests any
    /// permission.
    /// </summary>
    public static string FlexibleSweetSpotExperienceFailureNoPermissionsDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureNoPermissionsDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceFailureNoPermissionsTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureNoPermissionsTitle");
        }
    }
    /// <summary>
    /// The NotConnected and NotEnabled pairs are independent of GeneralConnected,
    /// GeneralDisconnected and GeneralDisabled. Changing those general entries does not alter these
    /// failure texts.
    /// </summary>
    public static string FlexibleSweetSpotExperienceFailureNotConnectedDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureNotConnectedDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceFailureNotConnectedTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureNotConnectedTitle");
        }
    }
    public static string FlexibleSweetSpotExperienceFailureNotEnabledDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureNotEnabledDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceFailureNotEnabledTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureNotEnabledTitle");
        }
    }
    /// <summary>
    /// The NotStereoPair Title and Description behave like the other failure pairs: two lookups, no
    /// link between them in code.
    /// </summary>
    public static string FlexibleSweetSpotExperienceFailureNotStereoPairDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureNotStereoPairDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceFailureNotStereoPairTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceFailureNotStereoPairTitle");
        }
    }
    public static string FlexibleSweetSpotExperienceRecalibrate
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceRecalibrate");
        }
    }
    /// <summary>
    /// There is one success key and no matching success title in this group. A caller pairing a
    /// heading with it reads whichever other property it needs.
    /// </summary>
    public static string FlexibleSweetSpotExperienceSuccessDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceSuccessDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceTitle");
        }
    }
    public static string FlexibleSweetSpotExperienceUnlockDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceUnlockDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceUnlockTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceUnlockTitle");
        }
    }
    /// <summary>
    /// UnlockVersion is returned as stored text. No version number is read or compared here, so any
    /// version check lives with the caller.
    /// </summary>
    public static string FlexibleSweetSpotExperienceUnlockVersion
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceUnlockVersion");
        }
    }
    /// <summary>
    /// The UwbFeatures keys for enabling spatial interactions, enabling in device settings and
    /// requesting permission only supply wording. The class inspects no settings or permissions and
    /// picks none of them itself.
    /// </summary>
    public static string FlexibleSweetSpotExperienceUwbFeaturesDescription
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceUwbFeaturesDescription");
        }
    }
    public static string FlexibleSweetSpotExperienceUwbFeaturesEnableSpatialInteractions
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceUwbFeaturesEnableSpatialInteractions");
        }
    }
    public static string FlexibleSweetSpotExperienceUwbFeaturesEnableInDeviceSettings
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceUwbFeaturesEnableInDeviceSettings");
        }
    }
    public static string FlexibleSweetSpotExperienceUwbFeaturesRequestPermission
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceUwbFeaturesRequestPermission");
        }
    }
    /// <summary>
    /// The UwbFeatures title is read apart from its description. A screen needs both properties to
    /// show the pair.
    /// </summary>
    public static string FlexibleSweetSpotExperienceUwbFeaturesTitle
    {
        get
        {
            return ResourceManager.GetString("FlexibleSweetSpotExperienceUwbFeaturesTitle");
        }
    }
    /// <summary>
    /// FlipChannel and FlipLRChannel are distinct keys despite their similar names. Neither is
    /// computed from the other.
    /// </summary>
    public static string FlipChannel
    {
        get
        {
            return ResourceManager.GetString("FlipChannel");
        }
    }
    public static string FlipLRChannel
    {
        get
        {
            return ResourceManager.GetString("FlipLRChannel");
        }
    }
    public static string FlipLRChannelDescription
    {
        get
        {
            return ResourceManager.GetString("FlipLRChannelDescription");
        }
    }
    /// <summary>
    /// DescriptionMeta has its own key. Reading it does not read FlipLRChannelDescription, and the
    /// two can hold unrelated text.
    /// </summary>
    public static string FlipLRChannelDescriptionMeta
    {
        get
        {
            return ResourceManager.GetString("FlipLRChannelDescriptionMeta");
        }
    }
    public static string FooterLabelMore
    {
        get
        {
            return ResourceManager.GetString("FooterLabelMore");
        }
    }
    /// <summary>
    /// ForcePressAdjustments and ForcePressTitle are separate entries and are not combined here.
    /// </summary>
    public static string ForcePressAdjustments
    {
        get
        {
            return ResourceManager.GetString("ForcePressAdjustments");
        }
    }
    public static string ForcePressTitle
    {
        get
        {
            return ResourceManager.GetString("ForcePressTitle");
        }
    }
    /// <summary>
    /// The ForgotPassword properties only provide button, error and confirmation wording. Reading
    /// them sends no request and checks no address.
    /// </summary>
    public static string ForgotPasswordButtonSend
    {
        get
        {
            return ResourceManager.GetString("ForgotPasswordButtonSend");
        }
    }
    public static string ForgotPasswordErrorSendingRequest
    {
        get
        {
            return ResourceManager.GetString("ForgotPasswordErrorSendingRequest");
        }
    }
    public static string ForgotPasswordPasswordEmailSend
    {
        get
        {
            return ResourceManager.GetString("ForgotPasswordPasswordEmailSend");
        }
    }
    /// <summary>
    /// No frequency value or unit is formatted here. A caller that shows a number next to this
    /// label appends it itself.
    /// </summary>
    public static string FrequencyLabel
    {
        get
        {
            return ResourceManager.GetString("FrequencyLabel");
        }
    }
    /// <summary>
    /// From here on the General entries follow the same one-key-per-property shape. Since the class
    /// is static, any feature can read them without creating an instance or holding a reference.
    /// </summary>
    public static string GeneralAccept
    {
        get
        {
            return ResourceManager.GetString("GeneralAccept");
        }
    }
    /// <summary>
    /// GeneralAcceptCall and GeneralAccept are separate keys, so call screens and ordinary dialogs
    /// can word acceptance differently.
    /// </summary>
    public static string GeneralAcceptCall
    {
        get
        {
            return ResourceManager.GetString("GeneralAcceptCall");
        }
    }
    public static string GeneralActionUndone
    {
        get
        {
            return ResourceManager.GetString("GeneralActionUndone");
        }
    }
    public static string GeneralActionUnmute
    {
        get
        {
            return ResourceManager.GetString("GeneralActionUnmute");
        }
    }
    /// <summary>
    /// GeneralActivated and GeneralDeactivated are two stored texts, not one text negated in code.
    /// A caller picks the property that matches its own boolean.
    /// </summary>
    public static string GeneralActivated
    {
        get
        {
            return ResourceManager.GetString("GeneralActivated");
        }
    }
    public static string GeneralAdd
    {
        get
        {
            return ResourceManager.GetString("GeneralAdd");
        }
    }
    /// <summary>
    /// GeneralAdd, GeneralAddNew, GeneralAddNewDevice and GeneralAddNewProduct are four independent
    /// keys. The longer forms are not built by joining the shorter ones.
    /// </summary>
    public static string GeneralAddNew
    {
        get
        {
            return ResourceManager.GetString("GeneralAddNew");
        }
    }
    public static string GeneralAddNewDevice
    {
        get
        {
            return ResourceManager.GetString("GeneralAddNewDevice");
        }
    }
    public static string GeneralAddNewProduct
    {
        get
        {
            return ResourceManager.GetString("GeneralAddNewProduct");
        }
    }
    public static string GeneralAddress
    {
        get
        {
            return ResourceManager.GetString("GeneralAddress");
        }
    }
    public static string GeneralAddSpeaker
    {
        get
        {
            return ResourceManager.GetString("GeneralAddSpeaker");
        }
    }
    public static string GeneralAddToPlaylist
    {
        get
        {
            return ResourceManager.GetString("GeneralAddToPlaylist");
        }
    }
    public static string GeneralAdvancedSettings
    {
        get
        {
            return ResourceManager.GetString("GeneralAdvancedSettings");
        }
    }
    /// <summary>
    /// GeneralAllDisabled and GeneralAllEnabled are not derived from GeneralDisabled or any enabled
    /// text. Each has its own entry.
    /// </summary>
    public static string GeneralAllDisabled
    {
        get
        {
            return ResourceManager.GetString("GeneralAllDisabled");
        }
    }
    public static string GeneralAllEnabled
    {
        get
        {
            return ResourceManager.GetString("GeneralAllEnabled");
        }
    }
    public static string GeneralAllow
    {
        get
        {
            return ResourceManager.GetString("GeneralAllow");
        }
    }
    public static string GeneralAlreadyInGroup
    {
        get
        {
            return ResourceManager.GetString("GeneralAlreadyInGroup");
        }
    }
    public static string GeneralAlwaysOn
    {
        get
        {
            return ResourceManager.GetString("GeneralAlwaysOn");
        }
    }
    public static string GeneralAmbience
    {
        get
        {
            return ResourceManager.GetString("GeneralAmbience");
        }
    }
    public static string GeneralAmountOfVoicePrompts
    {
        get
        {
            return ResourceManager.GetString("GeneralAmountOfVoicePrompts");
        }
    }
    /// <summary>
    /// The plain and WithAndSign ANCTransparency keys are two variants of one label. The class does
    /// not choose between them, so the caller decides which one to read.
    /// </summary>
    public static string GeneralANCTransparency
    {
        get
        {
            return ResourceManager.GetString("GeneralANCTransparency");
        }
    }
    public static string GeneralANCTransparencyWithAndSign
    {
        get
        {
            return ResourceManager.GetString("GeneralANCTransparencyWithAndSign");
        }
    }
    /// <summary>
    /// Text passes through unaltered. Whatever casing or spacing the entry holds is exactly what
    /// the caller gets, because the class applies no case or trimming.
    /// </summary>
    public static string GeneralAndSmallLetters
    {
        get
        {
            return ResourceManager.GetString("GeneralAndSmallLetters");
        }
    }
    /// <summary>
    /// Returning this generic error text does not log, report or retry anything. Any of that is
    /// left to the code that shows it.
    /// </summary>
    public static string GeneralAnErrorOccuredPleaseTryAgain
    {
        get
        {
            return ResourceManager.GetString("GeneralAnErrorOccuredPleaseTryAgain");
        }
    }
    public static string GeneralApply
    {
        get
        {
            return ResourceManager.GetString("GeneralApply");
        }
    }
    /// <summary>
    /// GeneralAppSoftwareVersion only names the label. No version string is read from the app or
    /// inserted here.
    /// </summary>
    public static string GeneralAppSoftwareVersion
    {
        get
        {
            return ResourceManager.GetString("GeneralAppSoftwareVersion");
        }
    }
    public static string GeneralAreaCode
    {
        get
        {
            return ResourceManager.GetString("GeneralAreaCode");
        }
    }
    /// <summary>
    /// GeneralAreYouSure and GeneralAreYouSureYouWantToCancel are separate prompts. The longer one
    /// is not formed by appending text to the shorter.
    /// </summary>
    public static string GeneralAreYouSure
    {
        get
        {
            return ResourceManager.GetString("GeneralAreYouSure");
        }
    }
    public static string GeneralAreYouSureYouWantToCancel
    {
        get
        {
            return ResourceManager.GetString("GeneralAreYouSureYouWantToCancel");
        }
    }
    public static string GeneralAtmosphere
    {
        get
        {
            return ResourceManager.GetString("GeneralAtmosphere");
        }
    }
    public static string GeneralAudibleNotifications
    {
        get
        {
            return ResourceManager.GetString("GeneralAudibleNotifications");
        }
    }
    public static string GeneralAudioVideo
    {
        get
        {
            return ResourceManager.GetString("GeneralAudioVideo");
        }
    }
    public static string GeneralAuthenticity
    {
        get
        {
            return ResourceManager.GetString("GeneralAuthenticity");
        }
    }
    public static string GeneralAvailable
    {
        get
        {
            return ResourceManager.GetString("GeneralAvailable");
        }
    }
    public static string GeneralAvailableSpeakers
    {
        get
        {
            return ResourceManager.GetString("GeneralAvailableSpeakers");
        }
    }
    public static string GeneralBack
    {
        get
        {
            return ResourceManager.GetString("GeneralBack");
        }
    }
    public static string GeneralBackgroundUpdates
    {
        get
        {
            return ResourceManager.GetString("GeneralBackgroundUpdates");
        }
    }
    public static string GeneralBeamControl
    {
        get
        {
            return ResourceManager.GetString("GeneralBeamControl");
        }
    }
    public static string GeneralBeforePairing
    {
        get
        {
            return ResourceManager.GetString("GeneralBeforePairing");
        }
    }
    public static string GeneralBegin
    {
        get
        {
            return ResourceManager.GetString("GeneralBegin");
        }
    }
    /// <summary>
    /// This key is used exactly as spelled. A lookup under any other spelling would name a
    /// different entry.
    /// </summary>
    public static string GeneralIxsaVexNotAvailableWhenOTGStereoPaired
    {
        get
        {
            return ResourceManager.GetString("GeneralIxsaVexNotAvailableWhenOTGStereoPaired");
        }
    }
    public static string GeneralBio
    {
        get
        {
            return ResourceManager.GetString("GeneralBio");
        }
    }
    /// <summary>
    /// The Bluetooth keys from here through GeneralBluetoothTurnOnDescription do not query the
    /// Bluetooth state. Which of Off, Offline or Required applies is decided by the caller.
    /// </summary>
    public static string GeneralBluetooth
    {
        get
        {
            return ResourceManager.GetString("GeneralBluetooth");
        }
    }
    public static string GeneralBluetoothInCall
    {
        get
        {
            return ResourceManager.GetString("GeneralBluetoothInCall");
        }
    }
    public static string GeneralBluetoothManagement
    {
        get
        {
            return ResourceManager.GetString("GeneralBluetoothManagement");
        }
    }
    public static string GeneralBluetoothOff
    {
        get
        {
            return ResourceManager.GetString("GeneralBluetoothOff");
        }
    }
    public static string GeneralBluetoothOffline
    {
        get
        {
            return ResourceManager.GetString("GeneralBluetoothOffline");
        }
    }
    public static string GeneralBluetoothRequired
    {
        get
        {
            return ResourceManager.GetString("GeneralBluetoothRequired");
        }
    }
    public static string GeneralBluetoothSpeakers
    {
        get
        {
            return ResourceManager.GetString("GeneralBluetoothSpeakers");
        }
    }
    public static string GeneralBluetoothTurnOn
    {
        get
        {
            return ResourceManager.GetString("GeneralBluetoothTurnOn");
        }
    }
    public static string GeneralBluetoothTurnOnDescription
    {
        get
        {
            return ResourceManager.GetString("GeneralBluetoothTurnOnDescription");
        }
    }
    public static string GeneralBuiltInServices
    {
        get
        {
            return ResourceManager.GetString("GeneralBuiltInServices");
        }
    }
    /// <summary>
    /// GeneralCalibratedNot has its own entry rather than being GeneralCalibrated with a negation
    /// added in code, so each wording can be edited independently.
    /// </summary>
    public static string GeneralCalibrated
    {
        get
        {
            return ResourceManager.GetString("GeneralCalibrated");
        }
    }
    public static string GeneralCalibratedNot
    {
        get
        {
            return ResourceManager.GetString("GeneralCalibratedNot");
        }
    }
    /// <summary>
    /// The Stand and Wallmount calibration labels are two keys. The caller chooses by placement,
    /// which this class does not know.
    /// </summary>
    public static string GeneralCalibrateStand
    {
        get
        {
            return ResourceManager.GetString("GeneralCalibrateStand");
        }
    }
    public static string GeneralCalibrateWallmount
    {
        get
        {
            return ResourceManager.GetString("GeneralCalibrateWallmount");
        }
    }
    public static string GeneralCalibrating
    {
        get
        {
            return ResourceManager.GetString("GeneralCalibrating");
        }
    }
    /// <summary>
    /// GeneralCallHangUp, GeneralCallReject and GeneralCallRejectEndCall are three separate texts.
    /// Choosing one for a call state happens outside this class.
    /// </summary>
    public static string GeneralCallHangUp
    {
        get
        {
            return ResourceManager.GetString("GeneralCallHangUp");
        }
    }
    public static string GeneralCallReject
    {
        get
        {
            return ResourceManager.GetString("GeneralCallReject");
        }
    }
    public static string GeneralCallRejectEndCall
    {
        get
        {
            return ResourceManager.GetString("GeneralCallRejectEndCall");
        }
    }
    public static string GeneralCalls
    {
        get
        {
            return ResourceManager.GetString("GeneralCalls");
        }
    }
    public static string GeneralCancel
    {
        get
        {
            return ResourceManager.GetString("GeneralCancel");
        }
    }
    public static string GeneralCaseButton
    {
        get
        {
            return ResourceManager.GetString("GeneralCaseButton");
        }
    }
    /// <summary>
    /// The case and earbud update-requirement messages are parallel but separate keys. Editing one
    /// does not change the other.
    /// </summary>
    public static string GeneralCaseNeedsToBeUpdatedToLatestSoftwareBeforeReplacingEarbud
    {
        get
        {
            return ResourceManager.GetString("GeneralCaseNeedsToBeUpdatedToLatestSoftwareBeforeReplacingEarbud");
        }
    }
    public static string GeneralCastingFromOtherDevices
    {
        get
        {
            return ResourceManager.GetString("GeneralCastingFromOtherDevices");
        }
    }
    /// <summary>
    /// Nothing is substituted into this text. A caller that needs a language name in the sentence
    /// must build that from the returned string.
    /// </summary>
    public static string GeneralChangeLanguageToXXX
    {
        get
        {
            return ResourceManager.GetString("GeneralChangeLanguageToXXX");
        }
    }
    /// <summary>
    /// Each of ChannelAllocation and ChannelProcessing has a plain key and an Output key. The class
    /// does not derive one from the other.
    /// </summary>
    public static string GeneralChannelAllocation
    {
        get
        {
            return ResourceManager.GetString("GeneralChannelAllocation");
        }
    }
    public static string GeneralChannelAllocationOutput
    {
        get
        {
            return ResourceManager.GetString("GeneralChannelAllocationOutput");
        }
    }
    public static string GeneralChannelProcessing
    {
        get
        {
            return ResourceManager.GetString("GeneralChannelProcessing");
        }
    }
    public static string GeneralChannelProcessingOutput
    {
        get
        {
            return ResourceManager.GetString("GeneralChannelProcessingOutput");
        }
    }
    public static string GeneralChannelTestSuccessful
    {
        get
        {
            return ResourceManager.GetString("GeneralChannelTestSuccessful");
        }
    }
    public static string GeneralChannelTestSuccessfulTitle
    {
        get
        {
            return ResourceManager.GetString("GeneralChannelTestSuccessfulTitle");
        }
    }
    /// <summary>
    /// No battery level or percentage is computed or inserted here. The returned text is exactly
    /// the stored entry.
    /// </summary>
    public static string GeneralChargeToXXXProcentagesToInstallUpdate
    {
        get
        {
            return ResourceManager.GetString("GeneralChargeToXXXProcentagesToInstallUpdate");
        }
    }
    public static string GeneralChargingCase
    {
        get
        {
            return ResourceManager.GetString("GeneralChargingCase");
        }
    }
    public static string GeneralCheckingForUpdates
    {
        get
        {
            return ResourceManager.GetString("GeneralCheckingForUpdates");
        }
    }
    public static string GeneralChoose
    {
        get
        {
            return ResourceManager.GetString("GeneralChoose");
        }
    }
    public static string GeneralChoosePlacement
    {
        get
        {
            return ResourceManager.GetString("GeneralChoosePlacement");
        }
    }
    public static string GeneralCleaningUp
    {
        get
        {
            return ResourceManager.GetString("GeneralCleaningUp");
        }
    }
    public static string GeneralClear
    {
        get
        {
            return ResourceManager.GetString("GeneralClear");
        }
    }
    public static string GeneralClose
    {
        get
        {
            return ResourceManager.GetString("GeneralClose");
        }
    }
    public static string GeneralComplete
    {
        get
        {
            return ResourceManager.GetString("GeneralComplete");
        }
    }
    public static string GeneralComputer
    {
        get
        {
            return ResourceManager.GetString("GeneralComputer");
        }
    }
    public static string GeneralConfirm
    {
        get
        {
            return ResourceManager.GetString("GeneralConfirm");
        }
    }
    /// <summary>
    /// Reading GeneralConfirmDelete deletes nothing. It is only the prompt wording.
    /// </summary>
    public static string GeneralConfirmDelete
    {
        get
        {
            return ResourceManager.GetString("GeneralConfirmDelete");
        }
    }
    public static string GeneralConfirmOrientation
    {
        get
        {
            return ResourceManager.GetString("GeneralConfirmOrientation");
        }
    }
    public static string GeneralConfirmPosition
    {
        get
        {
            return ResourceManager.GetString("GeneralConfirmPosition");
        }
    }
    public static string GeneralConnect
    {
        get
        {
            return ResourceManager.GetString("GeneralConnect");
        }
    }
    public static string GeneralConnected
    {
        get
        {
            return ResourceManager.GetString("GeneralConnected");
        }
    }
    public static string GeneralConnectedDevice
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectedDevice");
        }
    }
    public static string GeneralConnectedDevices
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectedDevices");
        }
    }
    public static string GeneralConnectedSpeakers
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectedSpeakers");
        }
    }
    /// <summary>
    /// GeneralConnecting and GeneralConnectingDots are distinct keys. Any trailing dots come from
    /// the entry itself, not from code here.
    /// </summary>
    public static string GeneralConnecting
    {
        get
        {
            return ResourceManager.GetString("GeneralConnecting");
        }
    }
    public static string GeneralConnectingDots
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectingDots");
        }
    }
    public static string GeneralConnectingToProduct
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectingToProduct");
        }
    }
    /// <summary>
    /// No speaker count is inserted. The caller combines any number with the returned text.
    /// </summary>
    public static string GeneralConnectingToSpeakersCount
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectingToSpeakersCount");
        }
    }
    public static string GeneralConnectionSuccessful
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectionSuccessful");
        }
    }
    public static string GeneralConnectivity
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectivity");
        }
    }
    public static string GeneralConnectNow
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectNow");
        }
    }
    public static string GeneralConnectSlashDisconnectDevices
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectSlashDisconnectDevices");
        }
    }
    public static string GeneralConnectSpeakers
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectSpeakers");
        }
    }
    /// <summary>
    /// The underscore is part of the key literal and must be kept as is for the lookup to match.
    /// </summary>
    public static string GeneralConnectXXX_ProductName
    {
        get
        {
            return ResourceManager.GetString("GeneralConnectXXX_ProductName");
        }
    }
    public static string GeneralContactSupport
    {
        get
        {
            return ResourceManager.GetString("GeneralContactSupport");
        }
    }
    /// <summary>
    /// The ContactUs texts are five independent lookups. Opening a support channel or sending a
    /// message is not done by reading them.
    /// </summary>
    public static string GeneralContactUs
    {
        get
        {
            return ResourceManager.GetString("GeneralContactUs");
        }
    }
    public static string GeneralContactUsDescription
    {
        get
        {
            return ResourceManager.GetString("GeneralContactUsDescription");
        }
    }
    public static string GeneralContactUsError
    {
        get
        {
            return ResourceManager.GetString("GeneralContactUsError");
        }
    }
    public static string GeneralContactUsQuestion
    {
        get
        {
            return ResourceManager.GetString("GeneralContactUsQuestion");
        }
    }
    public static string GeneralContactUsWriteToSupport
    {
        get
        {
            return ResourceManager.GetString("GeneralContactUsWriteToSupport");
        }
    }
    public static string GeneralContent
    {
        get
        {
            return ResourceManager.GetString("GeneralContent");
        }
    }
    public static string GeneralContinue
    {
        get
        {
            return ResourceManager.GetString("GeneralContinue");
        }
    }
    /// <summary>
    /// The CouldNot messages carry no error details from this class. Any device name or reason
    /// shown with them is added by the caller.
    /// </summary>
    public static string GeneralCouldNotConnectToXXX
    {
        get
        {
            return ResourceManager.GetString("GeneralCouldNotConnectToXXX");
        }
    }
    public static string GeneralCouldNotDisconnectFromXXX
    {
        get
        {
            return ResourceManager.GetString("GeneralCouldNotDisconnectFromXXX");
        }
    }
    public static string GeneralCouldNotFindChargingCaseDotOpenLidOnCaseAndSearchAgain
    {
        get
        {
            return ResourceManager.GetString("GeneralCouldNotFindChargingCaseDotOpenLidOnCaseAndSearchAgain");
        }
    }
    public static string GeneralCouldNotLoadAlternativeLanguages
    {
        get
        {
            return ResourceManager.GetString("GeneralCouldNotLoadAlternativeLanguages");
        }
    }
    public static string GeneralCouldNotRemoveXXX
    {
        get
        {
            return ResourceManager.GetString("GeneralCouldNotRemoveXXX");
        }
    }
    public static string GeneralCountry
    {
        get
        {
            return ResourceManager.GetString("GeneralCountry");
        }
    }
    public static string GeneralCoverSurface
    {
        get
        {
            return ResourceManager.GetString("GeneralCoverSurface");
        }
    }
    public static string GeneralCreate
    {
        get
        {
            return ResourceManager.GetString("GeneralCreate");
        }
    }
    public static string GeneralCreateNew
    {
        get
        {
            return ResourceManager.GetString("GeneralCreateNew");
        }
    }
    public static string GeneralCreateNewPlaylist
    {
        get
        {
            return ResourceManager.GetString("GeneralCreateNewPlaylist");
        }
    }
    public static string GeneralCreateReport
    {
        get
        {
            return ResourceManager.GetString("GeneralCreateReport");
        }
    }
    public static string GeneralDeactivated
    {
        get
        {
            return ResourceManager.GetString("GeneralDeactivated");
        }
    }
    public static string GeneralDecline
    {
        get
        {
            return ResourceManager.GetString("GeneralDecline");
        }
    }
    /// <summary>
    /// This is only stored text. Reading it makes no call to any outside service.
    /// </summary>
    public static string GeneralDeezer
    {
        get
        {
            return ResourceManager.GetString("GeneralDeezer");
        }
    }
    public static string GeneralDescription
    {
        get
        {
            return ResourceManager.GetString("GeneralDescription");
        }
    }
    public static string GeneralDetails
    {
        get
        {
            return ResourceManager.GetString("GeneralDetails");
        }
    }
    public static string GeneralDetectedInput
    {
        get
        {
            return ResourceManager.GetString("GeneralDetectedInput");
        }
    }
    public static string GeneralDetermining
    {
        get
        {
            return ResourceManager.GetString("GeneralDetermining");
        }
    }
    public static string GeneralDevice
    {
        get
        {
            return ResourceManager.GetString("GeneralDevice");
        }
    }
    public static string GeneralDevices
    {
        get
        {
            return ResourceManager.GetString("GeneralDevices");
        }
    }
    /// <summary>
    /// Singular, plural and with-number device texts are three separate keys. No plural rule or
    /// count is applied here, so the caller picks the form.
    /// </summary>
    public static string GeneralDevicesWithNumber
    {
        get
        {
            return ResourceManager.GetString("GeneralDevicesWithNumber");
        }
    }
    public static string GeneralDirectivity
    {
        get
        {
            return ResourceManager.GetString("GeneralDirectivity");
        }
    }
    public static string GeneralDisable
    {
        get
        {
            return ResourceManager.GetString("GeneralDisable");
        }
    }
    public static string GeneralDisableControls
    {
        get
        {
            return ResourceManager.GetString("GeneralDisableControls");
        }
    }
    public static string GeneralDisabled
    {
        get
        {
            return ResourceManager.GetString("GeneralDisabled");
        }
    }
    public static string GeneralDisableTouch
    {
        get
        {
            return ResourceManager.GetString("GeneralDisableTouch");
        }
    }
    /// <summary>
    /// GeneralDisableTouchAll and its description are read apart from GeneralDisableTouch. Each of
    /// the three can differ freely.
    /// </summary>
    public static string GeneralDisableTouchAll
    {
        get
        {
            return ResourceManager.GetString("GeneralDisableTouchAll");
        }
    }
    public static string GeneralDisableTouchAllDescription
    {
        get
        {
            return ResourceManager.GetString("GeneralDisableTouchAllDescription");
        }
    }
    public static string GeneralDisconnect
    {
        get
        {
            return ResourceManager.GetString("GeneralDisconnect");
        }
    }
    public static string GeneralDisconnected
    {
        get
        {
            return ResourceManager.GetString("GeneralDisconnected");
        }
    }
    public static string GeneralDisconnectedDevice
    {
        get
        {
            return ResourceManager.GetString("GeneralDisconnectedDevice");
        }
    }
    public static string GeneralDisconnectedDevices
    {
        get
        {
            return ResourceManager.GetString("GeneralDisconnectedDevices");
        }
    }
    public static string GeneralDismiss
    {
        get
        {
            return ResourceManager.GetString("GeneralDismiss");
        }
    }
    public static string GeneralDistance
    {
        get
        {
            return ResourceManager.GetString("GeneralDistance");
        }
    }
    /// <summary>
    /// The Dolby Atmos supported and unsupported texts, each with its phone explanation, are
    /// separate keys. The class tests no device capability, so choosing the pair is the caller's
    /// job.
    /// </summary>
    public static string GeneralDolbyAtmosForContent
    {
        get
        {
            return ResourceManager.GetString("GeneralDolbyAtmosForContent");
        }
    }
    public static string GeneralDolbyAtmosSupported
    {
        get
        {
            return ResourceManager.GetString("GeneralDolbyAtmosSupported");
        }
    }
    public static string GeneralDolbyAtmosSupportedPhoneExplanation
    {
        get
        {
            return ResourceManager.GetString("GeneralDolbyAtmosSupportedPhoneExplanation");
        }
    }
    public static string GeneralDolbyAtmosUnsupported
    {
        get
        {
            return ResourceManager.GetString("GeneralDolbyAtmosUnsupported");
        }
    }
    public static string GeneralDolbyAtmosUnsupportedPhoneExplanation
    {
        get
        {
            return ResourceManager.GetString("GeneralDolbyAtmosUnsupportedPhoneExplanation");
        }
    }
    public static string GeneralDone
    {
        get
        {
            return ResourceManager.GetString("GeneralDone");
        }
    }
    public static string GeneralDongle
    {
        get
        {
            return ResourceManager.GetString("GeneralDongle");
        }
    }
    /// <summary>
    /// The tap-gesture labels are independent entries. The combined double-or-triple label is not
    /// assembled from the double-tap label.
    /// </summary>
    public static string GeneralDoubleOrTripleTap
    {
        get
        {
            return ResourceManager.GetString("GeneralDoubleOrTripleTap");
        }
    }
    public static string GeneralDoubleTap
    {
        get
        {
            return ResourceManager.GetString("GeneralDoubleTap");
        }
    }
    public static string GeneralDoubleTapAndHold
    {
        get
        {
            return ResourceManager.GetString("GeneralDoubleTapAndHold");
        }
    }
    public static string GeneralDown
    {
        get
        {
            return ResourceManager.GetString("GeneralDown");
        }
    }
    public static string GeneralDownloadingDotDotDot
    {
        get
        {
            return ResourceManager.GetString("GeneralDownloadingDotDotDot");
        }
    }
    /// <summary>
    /// The returned prompt is raw. Any product name the caller wants in it must be added to the
    /// returned text, since no substitution happens here.
    /// </summary>
    public static string GeneralDoYouWantToRemoveXXX
    {
        get
        {
            return ResourceManager.GetString("GeneralDoYouWantToRemoveXXX");
        }
    }
    public static string GeneralEarbudOnly
    {
        get
        {
            return ResourceManager.GetString("GeneralEarbudOnly");
        }
    }
    public static string GeneralEarbudsGestures
    {
        get
        {
            return ResourceManager.GetString("GeneralEarbudsGestures");
        }
    }
    public static string GeneralEarbudsNeedsToBeUpdatedToLatestSoftwareBeforeReplacingEarbud
    {
        get
        {
            return ResourceManager.GetString("GeneralEarbudsNeedsToBeUpdatedToLatestSoftwareBeforeReplacingEarbud");
        }
    }
    /// <summary>
    /// A new property can go anywhere in the class, because position has no effect on lookup. It
    /// needs its own getter with a literal key matching an existing entry.
    /// </summary>
    public static string GeneralEarbudsNotInCase
    {
        get
        {
            return ResourceManager.GetString("GeneralEarbudsNotInCase");
        }
    }
}
