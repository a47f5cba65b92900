/*
 * Exposes localized UI text as static string properties, each of which looks up one fixed key
 * through a single shared ResourceManager. The manager is created on first use from the resources
 * embedded in the same assembly as this class, under a base name taken from the class's full type
 * name, and a caller can replace it through the public setter. Every string getter reads the
 * ResourceManager property rather than the field, so swapping the manager redirects all of them at
 * once. Nothing is cached per string: each read performs a fresh lookup against the current UI
 * culture, so a culture change shows up on the next read.
 */
using System.Text;
using System.Resources;
using System.Reflection;

namespace OneApp.Strings
{
	public static partial class FeatureResources
	{
		/// <summary>
		/// Backing store for the shared manager. It stays null until the first read of
		/// ResourceManager or until a caller assigns one. Assigning null through the setter puts it
		/// back into that state, so the next read builds a fresh default manager.
		/// </summary>
		static ResourceManager? resourceManager;

		/// <summary>
		/// Entry point for every lookup in this class. The getter builds the default manager only
		/// when the field is null. The setter lets a caller substitute any ResourceManager, such as
		/// one reading from a different assembly or base name. The new manager is used by each
		/// string property from its next read on, because none of them keep a reference of their
		/// own.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get
			{
				// The base name is the namespace-qualified type name, here
				// OneApp.Strings.FeatureResources. The manager looks for the manifest resource
				// OneApp.Strings.FeatureResources.resources in this class's assembly for neutral
				// text, and in satellite assemblies for specific cultures. Renaming the class or
				// moving it to another namespace changes this base name, so the lookup would miss
				// unless the embedded resources are renamed to match. The null-forgiving operator
				// only quiets the compiler, since FullName is not null for a non-generic type like
				// this one.
				resourceManager ??= new ResourceManager(typeof(FeatureResources).FullName!, typeof(FeatureResources).GetTypeInfo().Assembly);
				// The instance is kept, so construction happens once per field state rather than
				// on every string read. ResourceManager itself caches the resource sets it loads
				// per culture, so repeated lookups do not reload resource data.
				return resourceManager;
			}
			// Replacing the manager clears or copies nothing. Strings a caller read before the
			// swap keep the text they already had, and only later reads go through the new
			// manager.
			set { resourceManager = value; }
		}

		/// <summary>
		/// Each string property follows one pattern: the getter calls GetString with a literal key,
		/// which resolves against CultureInfo.CurrentUICulture at the moment of the read. With a UI
		/// culture of de-AT, for example, the manager tries the de-AT satellite resources, then de,
		/// then the neutral resources in the main assembly, and returns the first match it finds.
		/// </summary>
		public static string A9Gen5TutorialStep_Bluetooth_HelpText
		{
			get
			{
				// The literal, not the property name, is what gets looked up, and matching is
				// case-sensitive by default. The string must therefore equal the resource entry
				// exactly. If no culture in the fallback chain holds the key, GetString returns
				// null rather than throwing.
				return ResourceManager.GetString("A9Gen5TutorialStep_Bluetooth_HelpText");
			}
		}

		/// <summary>
		/// Like the neighbouring tutorial-step texts, this value is fetched on every access. A
		/// screen that stores the returned string will not follow a later UI culture change until
		/// it reads the property again.
		/// </summary>
		public static string A9Gen5TutorialStep_Join_HelpText
		{
			get
			{
				// If the neutral resources cannot be found at all under the base name, GetString
				// throws MissingManifestResourceException instead of returning null. That error
				// surfaces from whichever property is read first, not from the class itself.
				return ResourceManager.GetString("A9Gen5TutorialStep_Join_HelpText");
			}
		}

		public static string A9Gen5TutorialStep_NextPrevious_HelpText
		{
			get
			{
				return ResourceManager.GetString("A9Gen5TutorialStep_NextPrevious_HelpText");
			}
		}

		public static string A9Gen5TutorialStep_PlayPause_HelpText
		{
			get
			{
				return ResourceManager.GetString("A9Gen5TutorialStep_PlayPause_HelpText");
			}
		}

		/// <summary>
		/// Reading this property repeatedly is cheap after the first lookup for a culture, because
		/// the manager answers from its cached resource set for that culture.
		/// </summary>
		public static string A9Gen5TutorialStep_Volume_HelpText
		{
			get
			{
				return ResourceManager.GetString("A9Gen5TutorialStep_Volume_HelpText");
			}
		}

		/// <summary>
		/// Each About string is returned exactly as stored. This class does no formatting or
		/// concatenation, so any value shown beside these labels is joined by the caller.
		/// </summary>
		public static string AboutLabelHeader
		{
			get
			{
				return ResourceManager.GetString("AboutLabelHeader");
			}
		}

		public static string AboutLabelReleaseHeader
		{
			get
			{
				return ResourceManager.GetString("AboutLabelReleaseHeader");
			}
		}

		public static string AboutLabelVersionHeader
		{
			get
			{
				return ResourceManager.GetString("AboutLabelVersionHeader");
			}
		}

		/// <summary>
		/// The four release-label properties are independent lookups. Choosing which one applies to
		/// the running build happens outside this class.
		/// </summary>
		public static string AboutReleaseLabelDebug
		{
			get
			{
				return ResourceManager.GetString("AboutReleaseLabelDebug");
			}
		}

		public static string AboutReleaseLabelNightly
		{
			get
			{
				return ResourceManager.GetString("AboutReleaseLabelNightly");
			}
		}

		public static string AboutReleaseLabelPreview
		{
			get
			{
				return ResourceManager.GetString("AboutReleaseLabelPreview");
			}
		}

		public static string AboutReleaseLabelRelease
		{
			get
			{
				return ResourceManager.GetString("AboutReleaseLabelRelease");
			}
		}

		/// <summary>
		/// Error and success texts live under distinct keys, so the caller picks which one to read
		/// from its own result. A missing translation of one does not affect the other.
		/// </summary>
		public static string AboutUploadLogsToPHCError
		{
			get
			{
				return ResourceManager.GetString("AboutUploadLogsToPHCError");
			}
		}

		public static string AboutUploadLogsToPHCSuccess
		{
			get
			{
				return ResourceManager.GetString("AboutUploadLogsToPHCSuccess");
			}
		}

		/// <summary>
		/// The terms texts are fetched one key at a time, so a page built from several of them
		/// makes one lookup per property read, all against the same UI culture.
		/// </summary>
		public static string AcceptTermsBodyText
		{
			get
			{
				return ResourceManager.GetString("AcceptTermsBodyText");
			}
		}

		public static string AcceptTermsButtonAccept
		{
			get
			{
				return ResourceManager.GetString("AcceptTermsButtonAccept");
			}
		}

		public static string AcceptTermsRemoteDiagnosticsContent
		{
			get
			{
				return ResourceManager.GetString("AcceptTermsRemoteDiagnosticsContent");
			}
		}

		/// <summary>
		/// The V2 key is a separate resource entry from the one without the suffix. A missing V2
		/// translation falls back across cultures for this key only, never to the unsuffixed text.
		/// </summary>
		public static string AcceptTermsRemoteDiagnosticsContentV2
		{
			get
			{
				return ResourceManager.GetString("AcceptTermsRemoteDiagnosticsContentV2");
			}
		}

		public static string AcceptTermsRemoteDiagnosticsHeader
		{
			get
			{
				return ResourceManager.GetString("AcceptTermsRemoteDiagnosticsHeader");
			}
		}

		public static string AcceptTermsRemoteDiagnosticsInfo
		{
			get
			{
				return ResourceManager.GetString("AcceptTermsRemoteDiagnosticsInfo");
			}
		}

		public static string AcceptTermsRemoteDiagnosticsProactiveText
		{
			get
			{
				return ResourceManager.GetString("AcceptTermsRemoteDiagnosticsProactiveText");
			}
		}

		public static string AcceptTermsRemoteDiagnosticsText
		{
			get
			{
				return ResourceManager.GetString("AcceptTermsRemoteDiagnosticsText");
			}
		}

		public static string AcceptUpdatedTermsContent
		{
			get
			{
				return ResourceManager.GetString("AcceptUpdatedTermsContent");
			}
		}

		/// <summary>
		/// No region check happens in this getter. Deciding whether to show this text or
		/// AcceptUpdatedTermsContent is left to the caller.
		/// </summary>
		public static string AcceptUpdatedTermsContentIfUserIsInChina
		{
			get
			{
				return ResourceManager.GetString("AcceptUpdatedTermsContentIfUserIsInChina");
			}
		}

		public static string AcceptUpdatedTermsDialogMessage
		{
			get
			{
				return ResourceManager.GetString("AcceptUpdatedTermsDialogMessage");
			}
		}

		public static string AcceptUpdatedTermsDialogTitle
		{
			get
			{
				return ResourceManager.GetString("AcceptUpdatedTermsDialogTitle");
			}
		}

		public static string AcceptUpdatedTermsHeader
		{
			get
			{
				return ResourceManager.GetString("AcceptUpdatedTermsHeader");
			}
		}

		public static string AcceptUpdatedTermsText
		{
			get
			{
				return ResourceManager.GetString("AcceptUpdatedTermsText");
			}
		}

		/// <summary>
		/// The text is returned exactly as stored under this key, and no markup is stripped here.
		/// Any difference from AcceptUpdatedTermsText therefore comes from the resource data
		/// itself.
		/// </summary>
		public static string AcceptUpdatedTermsTextNoTags
		{
			get
			{
				return ResourceManager.GetString("AcceptUpdatedTermsTextNoTags");
			}
		}

		/// <summary>
		/// GetString performs no substitution. If a stored value contains composite-format
		/// placeholders, the caller must pass it through string.Format with matching arguments.
		/// </summary>
		public static string AccessCodeAddText
		{
			get
			{
				return ResourceManager.GetString("AccessCodeAddText");
			}
		}

		public static string AccessCodeEndAccess
		{
			get
			{
				return ResourceManager.GetString("AccessCodeEndAccess");
			}
		}

		public static string AccessCodeGenerateButtonText
		{
			get
			{
				return ResourceManager.GetString("AccessCodeGenerateButtonText");
			}
		}

		public static string AccessCodeInstallerText
		{
			get
			{
				return ResourceManager.GetString("AccessCodeInstallerText");
			}
		}

		public static string AccessCodeShareText
		{
			get
			{
				return ResourceManager.GetString("AccessCodeShareText");
			}
		}

		public static string AccessCodeShowButtonText
		{
			get
			{
				return ResourceManager.GetString("AccessCodeShowButtonText");
			}
		}

		public static string AccessCodeText
		{
			get
			{
				return ResourceManager.GetString("AccessCodeText");
			}
		}

		public static string AccessCodeTimerBeginsText
		{
			get
			{
				return ResourceManager.GetString("AccessCodeTimerBeginsText");
			}
		}

		public static string AccessControlTitle
		{
			get
			{
				return ResourceManager.GetString("AccessControlTitle");
			}
		}

		/// <summary>
		/// Address-related labels are looked up one by one. A form that shows several fields
		/// performs one lookup per field per read, which the manager's per-culture cache keeps
		/// inexpensive.
		/// </summary>
		public static string AccountSettingsAddressLine
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsAddressLine");
			}
		}

		public static string AccountSettingsAddressLine2
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsAddressLine2");
			}
		}

		public static string AccountSettingsBirthday
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsBirthday");
			}
		}

		public static string AccountSettingsCity
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsCity");
			}
		}

		public static string AccountSettingsDealerCallUs
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDealerCallUs");
			}
		}

		public static string AccountSettingsDealerSelectCountry
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDealerSelectCountry");
			}
		}

		public static string AccountSettingsDealerSelectDealer
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDealerSelectDealer");
			}
		}

		public static string AccountSettingsDealerSelectDealerNoStore
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDealerSelectDealerNoStore");
			}
		}

		/// <summary>
		/// Key literals here can be long, and lookups are exact-match. A key mistyped in a new
		/// property compiles cleanly and only shows up at run time as a null result.
		/// </summary>
		public static string AccountSettingsDealerSelectDealerNoStoreDescription
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDealerSelectDealerNoStoreDescription");
			}
		}

		public static string AccountSettingsDealerSetDealer
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDealerSetDealer");
			}
		}

		public static string AccountSettingsDeleteAccountDescription
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDeleteAccountDescription");
			}
		}

		public static string AccountSettingsDeleteAccountRequest
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDeleteAccountRequest");
			}
		}

		/// <summary>
		/// The fail and success outcomes of the same request use two keys, each read on its own.
		/// </summary>
		public static string AccountSettingsDeleteAccountRequestToDeleteFail
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDeleteAccountRequestToDeleteFail");
			}
		}

		public static string AccountSettingsDeleteAccountRequestToDeleteSuccess
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDeleteAccountRequestToDeleteSuccess");
			}
		}

		public static string AccountSettingsDeleteAccountTitle
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDeleteAccountTitle");
			}
		}

		public static string AccountSettingsDeleteAccountToggleDescription
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDeleteAccountToggleDescription");
			}
		}

		public static string AccountSettingsDeleteFlowToEmail
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDeleteFlowToEmail");
			}
		}

		public static string AccountSettingsDialogError
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsDialogError");
			}
		}

		public static string AccountSettingsEditAccountLabel
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEditAccountLabel");
			}
		}

		public static string AccountSettingsEmailAlreadyTaken
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailAlreadyTaken");
			}
		}

		public static string AccountSettingsEmailCancelVerification
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailCancelVerification");
			}
		}

		public static string AccountSettingsEmailCancelVerificationSuccess
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailCancelVerificationSuccess");
			}
		}

		public static string AccountSettingsEmailChange
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailChange");
			}
		}

		public static string AccountSettingsEmailChangeButton
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailChangeButton");
			}
		}

		public static string AccountSettingsEmailChangeConfirm
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailChangeConfirm");
			}
		}

		public static string AccountSettingsEmailChanged
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailChanged");
			}
		}

		public static string AccountSettingsEmailNotChanged
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailNotChanged");
			}
		}

		public static string AccountSettingsEmailSameError
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailSameError");
			}
		}

		public static string AccountSettingsEmailVerification
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailVerification");
			}
		}

		public static string AccountSettingsEmailVerificationWarning
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsEmailVerificationWarning");
			}
		}

		/// <summary>
		/// The result depends on CurrentUICulture when the getter runs, not when the manager was
		/// created. Switching culture at run time needs no reset of the manager.
		/// </summary>
		public static string AccountSettingsGoToAddressText
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsGoToAddressText");
			}
		}

		public static string AccountSettingsLabelHeader
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsLabelHeader");
			}
		}

		public static string AccountSettingsLabelName
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsLabelName");
			}
		}

		public static string AccountSettingsLanguageHeader
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsLanguageHeader");
			}
		}

		public static string AccountSettingsMarketingLabel
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsMarketingLabel");
			}
		}

		public static string AccountSettingsPasswordChangeButton
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPasswordChangeButton");
			}
		}

		/// <summary>
		/// The password texts cover separate outcomes, each under a key of its own. Adding another
		/// outcome means adding a resource entry and a matching property whose key literal equals
		/// that entry.
		/// </summary>
		public static string AccountSettingsPasswordChangeDontMatch
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPasswordChangeDontMatch");
			}
		}

		public static string AccountSettingsPasswordChangeFailed
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPasswordChangeFailed");
			}
		}

		public static string AccountSettingsPasswordChangeSuccess
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPasswordChangeSuccess");
			}
		}

		public static string AccountSettingsPasswordChangeWrongCurrent
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPasswordChangeWrongCurrent");
			}
		}

		public static string AccountSettingsPasswordConfirm
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPasswordConfirm");
			}
		}

		public static string AccountSettingsPasswordCurrent
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPasswordCurrent");
			}
		}

		public static string AccountSettingsPasswordNew
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPasswordNew");
			}
		}

		public static string AccountSettingsPhoneNumber
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPhoneNumber");
			}
		}

		public static string AccountSettingsPhoneNumberInvalid
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPhoneNumberInvalid");
			}
		}

		public static string AccountSettingsPhoneNumberInvalidNumber
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPhoneNumberInvalidNumber");
			}
		}

		public static string AccountSettingsPreferredDealerLabel
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsPreferredDealerLabel");
			}
		}

		public static string AccountSettingsProductAnalysisContent
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsProductAnalysisContent");
			}
		}

		public static string AccountSettingsProductAnalysisInfo
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsProductAnalysisInfo");
			}
		}

		public static string AccountSettingsResendVerificationButtonLabel
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsResendVerificationButtonLabel");
			}
		}

		public static string AccountSettingsResendVerificationFailedMessage
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsResendVerificationFailedMessage");
			}
		}

		public static string AccountSettingsResendVerificationLabel
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsResendVerificationLabel");
			}
		}

		/// <summary>
		/// The key literal is matched character for character against the resource entry. Its
		/// spelling here must stay in step with the resource file, because changing it on only one
		/// side makes the lookup return null.
		/// </summary>
		public static string AccountSettingsResendVerificationSuccesMessage
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsResendVerificationSuccesMessage");
			}
		}

		public static string AccountSettingsSalutationLabel
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsSalutationLabel");
			}
		}

		/// <summary>
		/// Each salutation option is its own key. The set of options a user sees comes from
		/// whichever properties the caller reads, not from enumerating resources here.
		/// </summary>
		public static string AccountSettingsSalutationOptionDr
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsSalutationOptionDr");
			}
		}

		public static string AccountSettingsSalutationOptionMr
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsSalutationOptionMr");
			}
		}

		public static string AccountSettingsSalutationOptionMrs
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsSalutationOptionMrs");
			}
		}

		public static string AccountSettingsSalutationOptionMs
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsSalutationOptionMs");
			}
		}

		public static string AccountSettingsSalutationOptionUnknown
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsSalutationOptionUnknown");
			}
		}

		public static string AccountSettingsSave
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsSave");
			}
		}

		public static string AccountSettingsSignOut
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsSignOut");
			}
		}

		public static string AccountSettingsStateRegionProvince
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsStateRegionProvince");
			}
		}

		public static string AccountSettingsUpdated
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsUpdated");
			}
		}

		public static string AccountSettingsZipCode
		{
			get
			{
				return ResourceManager.GetString("AccountSettingsZipCode");
			}
		}

		/// <summary>
		/// These completion-type texts map one key to one display string. Any mapping from a stored
		/// type value to one of these properties is done outside this getter.
		/// </summary>
		public static string AccountTakeoverSummaryCompletionTypeFollowup
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryCompletionTypeFollowup");
			}
		}

		public static string AccountTakeoverSummaryCompletionTypeInstallation
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryCompletionTypeInstallation");
			}
		}

		public static string AccountTakeoverSummaryCompletionTypeRepair
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryCompletionTypeRepair");
			}
		}

		public static string AccountTakeoverSummaryCompletionTypeTroubleshooting
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryCompletionTypeTroubleshooting");
			}
		}

		public static string AccountTakeoverSummaryIncompleteNotification
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryIncompleteNotification");
			}
		}

		public static string AccountTakeoverSummaryProductActionHeader
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryProductActionHeader");
			}
		}

		public static string AccountTakeoverSummaryProductCommentHeader
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryProductCommentHeader");
			}
		}

		public static string AccountTakeoverSummaryProductPageDescription
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryProductPageDescription");
			}
		}

		public static string AccountTakeoverSummaryProductPageTitle
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryProductPageTitle");
			}
		}

		public static string AccountTakeoverSummaryProductProductHeader
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryProductProductHeader");
			}
		}

		public static string AccountTakeoverSummaryProductSubmitButton
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryProductSubmitButton");
			}
		}

		public static string AccountTakeoverSummaryTypeSelectionOther
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryTypeSelectionOther");
			}
		}

		public static string AccountTakeoverSummaryTypeSelectionProductConfigured
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryTypeSelectionProductConfigured");
			}
		}

		public static string AccountTakeoverSummaryTypeSelectionProductInstallation
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryTypeSelectionProductInstallation");
			}
		}

		public static string AccountTakeoverSummaryTypeSelectionProductRepaired
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryTypeSelectionProductRepaired");
			}
		}

		public static string AccountTakeoverSummaryTypeSelectionSoftwareUpdate
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryTypeSelectionSoftwareUpdate");
			}
		}

		public static string AccountTakeoverSummaryViewAddProductButton
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewAddProductButton");
			}
		}

		public static string AccountTakeoverSummaryViewCustomerEmailHeader
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewCustomerEmailHeader");
			}
		}

		public static string AccountTakeoverSummaryViewDescription
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewDescription");
			}
		}

		public static string AccountTakeoverSummaryViewProductsHeader
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewProductsHeader");
			}
		}

		public static string AccountTakeoverSummaryViewSelectedDealerButtonText
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewSelectedDealerButtonText");
			}
		}

		/// <summary>
		/// This default name is a plain lookup. Nothing here substitutes it automatically when
		/// another value is empty; the caller decides when to use it.
		/// </summary>
		public static string AccountTakeoverSummaryViewSelectedDealerNameDefault
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewSelectedDealerNameDefault");
			}
		}

		public static string AccountTakeoverSummaryViewServiceComment
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewServiceComment");
			}
		}

		public static string AccountTakeoverSummaryViewServiceEmailHeader
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewServiceEmailHeader");
			}
		}

		public static string AccountTakeoverSummaryViewServiceReferenceHeader
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewServiceReferenceHeader");
			}
		}

		public static string AccountTakeoverSummaryViewServiceTypeHeader
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewServiceTypeHeader");
			}
		}

		public static string AccountTakeoverSummaryViewStoreHeader
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewStoreHeader");
			}
		}

		/// <summary>
		/// Button and success texts for the same view are separate keys. Showing the success text
		/// after a submit is up to the caller reading the second property.
		/// </summary>
		public static string AccountTakeoverSummaryViewSubmitButtonText
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewSubmitButtonText");
			}
		}

		public static string AccountTakeoverSummaryViewSuccessText
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewSuccessText");
			}
		}

		public static string AccountTakeoverSummaryViewTitle
		{
			get
			{
				return ResourceManager.GetString("AccountTakeoverSummaryViewTitle");
			}
		}

		/// <summary>
		/// This generic text resolves through the same fallback chain as every other key. A culture
		/// without its own entry shows the neutral-resource text.
		/// </summary>
		public static string ActionNotPossible
		{
			get
			{
				return ResourceManager.GetString("ActionNotPossible");
			}
		}

		/// <summary>
		/// Here too, the literal passed to GetString must match the resource entry exactly as
		/// spelled. The property name carries no weight in the lookup.
		/// </summary>
		public static string ActiveAudioResulutionLabel
		{
			get
			{
				return ResourceManager.GetString("ActiveAudioResulutionLabel");
			}
		}

        public static string AddDistance
        {
            get
            {
                return ResourceManager.GetString("AddDistance");
            }
        }

		public static string AddedtoUserPlaylistText
		{
			get
			{
				return ResourceManager.GetString("AddedtoUserPlaylistText");
			}
		}

		public static string AddProductNotReachable
		{
			get
			{
				return ResourceManager.GetString("AddProductNotReachable");
			}
		}

		public static string AddProductSelectWifiLabel
		{
			get
			{
				return ResourceManager.GetString("AddProductSelectWifiLabel");
			}
		}

		public static string AddProductWifiButtonNext
		{
			get
			{
				return ResourceManager.GetString("AddProductWifiButtonNext");
			}
		}

		public static string AddProductWifiSaveLabel
		{
			get
			{
				return ResourceManager.GetString("AddProductWifiSaveLabel");
			}
		}

		/// <summary>
		/// A null result from any getter here means the key exists in no culture on the fallback
		/// path. A caller that binds the value straight to a view gets empty output rather than an
		/// exception.
		/// </summary>
		public static string AdFreeOfflineListeningLabel
		{
			get
			{
				return ResourceManager.GetString("AdFreeOfflineListeningLabel");
			}
		}

		public static string AdjustSpeakerLevels
		{
			get
			{
				return ResourceManager.GetString("AdjustSpeakerLevels");
			}
		}

		public static string AdjustSpeakerLevelsDescription
		{
			get
			{
				return ResourceManager.GetString("AdjustSpeakerLevelsDescription");
			}
		}

		public static string AdvancedLabel
		{
			get
			{
				return ResourceManager.GetString("AdvancedLabel");
			}
		}

		public static string AdvancedListeningModeContactSupport
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeContactSupport");
			}
		}

		/// <summary>
		/// The suffixes in these two keys are part of the key text and are matched literally.
		/// Selecting which directivity text applies is the caller's job.
		/// </summary>
		public static string AdvancedListeningModeDirectivityZaldelio28
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeDirectivityZaldelio28");
			}
		}

		public static string AdvancedListeningModeDirectivityJalnoroA5
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeDirectivityJalnoroA5");
			}
		}

		public static string AdvancedListeningModeDynamicBassManagement
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeDynamicBassManagement");
			}
		}

		public static string AdvancedListeningModeDynamicBassManagementDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeDynamicBassManagementDescription");
			}
		}

		public static string AdvancedListeningModeDynamicCompression
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeDynamicCompression");
			}
		}

		public static string AdvancedListeningModeDynamicCompressionDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeDynamicCompressionDescription");
			}
		}

		public static string AdvancedListeningModeDynamicControl
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeDynamicControl");
			}
		}

		public static string AdvancedListeningModeFrequencyTilt
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeFrequencyTilt");
			}
		}

		public static string AdvancedListeningModeFrequencyTiltDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeFrequencyTiltDescription");
			}
		}

		public static string AdvancedListeningModeProcessingDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeProcessingDescription");
			}
		}

		/// <summary>
		/// EZ4 variants are stored under their own keys beside the plain Description keys. Reading
		/// one never returns the other, even when a translation is missing, because fallback runs
		/// across cultures, not across keys.
		/// </summary>
		public static string AdvancedListeningModeProcessingEZ4Description
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeProcessingEZ4Description");
			}
		}

		public static string AdvancedListeningModeSpatialBalance
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialBalance");
			}
		}

		public static string AdvancedListeningModeSpatialBalanceDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialBalanceDescription");
			}
		}

		public static string AdvancedListeningModeSpatialBalanceEZ4Description
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialBalanceEZ4Description");
			}
		}

		public static string AdvancedListeningModeSpatialControl
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialControl");
			}
		}

		/// <summary>
		/// Title and description keys for the same control are fetched independently. A culture may
		/// therefore supply one from its own satellite and the other from the neutral resources.
		/// </summary>
		public static string AdvancedListeningModeSpatialControlDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialControlDescription");
			}
		}

		public static string AdvancedListeningModeSpatialEnvelopment
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialEnvelopment");
			}
		}

		public static string AdvancedListeningModeSpatialEnvelopmentDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialEnvelopmentDescription");
			}
		}

		public static string AdvancedListeningModeSpatialEnvelopmentEZ4Description
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialEnvelopmentEZ4Description");
			}
		}

		public static string AdvancedListeningModeSpatialFader
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialFader");
			}
		}

		public static string AdvancedListeningModeSpatialFaderDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialFaderDescription");
			}
		}

		public static string AdvancedListeningModeSpatialFaderEZ4Description
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialFaderEZ4Description");
			}
		}

		public static string AdvancedListeningModeSpatialHeight
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialHeight");
			}
		}

		public static string AdvancedListeningModeSpatialHeightDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialHeightDescription");
			}
		}

		public static string AdvancedListeningModeSpatialHeightEZ4Description
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialHeightEZ4Description");
			}
		}

		public static string AdvancedListeningModeSpatialSurround
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialSurround");
			}
		}

		public static string AdvancedListeningModeSpatialSurroundDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialSurroundDescription");
			}
		}

		public static string AdvancedListeningModeSpatialSurroundEZ4Description
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialSurroundEZ4Description");
			}
		}

		public static string AdvancedListeningModeSpatialWidth
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialWidth");
			}
		}

		public static string AdvancedListeningModeSpatialWidthDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialWidthDescription");
			}
		}

		public static string AdvancedListeningModeSpatialWidthEZ4Description
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeSpatialWidthEZ4Description");
			}
		}

		public static string AdvancedListeningModeToneControl
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeToneControl");
			}
		}

		public static string AdvancedListeningModeToneControlSoundEnhancement
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeToneControlSoundEnhancement");
			}
		}

		public static string AdvancedListeningModeToneControlSoundEnhancementDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeToneControlSoundEnhancementDescription");
			}
		}

		public static string AdvancedListeningModeToneControlSpeechEnhancement
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeToneControlSpeechEnhancement");
			}
		}

		public static string AdvancedListeningModeToneControlSpeechEnhancementDescription
		{
			get
			{
				return ResourceManager.GetString("AdvancedListeningModeToneControlSpeechEnhancementDescription");
			}
		}

		/// <summary>
		/// Alarms and timers have separate empty-state keys, so each list can show its own message.
		/// </summary>
		public static string AlarmSheetNoAlarmsText
		{
			get
			{
				return ResourceManager.GetString("AlarmSheetNoAlarmsText");
			}
		}

		public static string AlarmSheetNoTimersText
		{
			get
			{
				return ResourceManager.GetString("AlarmSheetNoTimersText");
			}
		}

		public static string AlarmTabDeezerMyPlaylists
		{
			get
			{
				return ResourceManager.GetString("AlarmTabDeezerMyPlaylists");
			}
		}

		public static string AlbumDetailsPageAlbumByArtist
		{
			get
			{
				return ResourceManager.GetString("AlbumDetailsPageAlbumByArtist");
			}
		}

		/// <summary>
		/// The plain and AirPlay multiroom texts are four separate keys. Which pair is shown
		/// depends only on which properties the caller reads.
		/// </summary>
		public static string AllowMultiroom
		{
			get
			{
				return ResourceManager.GetString("AllowMultiroom");
			}
		}

		public static string AllowMultiroomDescription
		{
			get
			{
				return ResourceManager.GetString("AllowMultiroomDescription");
			}
		}

		public static string AllowMultiroomWithAirPlay
		{
			get
			{
				return ResourceManager.GetString("AllowMultiroomWithAirPlay");
			}
		}

		public static string AllowMultiroomWithAirPlayDescription
		{
			get
			{
				return ResourceManager.GetString("AllowMultiroomWithAirPlayDescription");
			}
		}

		public static string AllowRemoteDiagnosticsAdditionalInformation
		{
			get
			{
				return ResourceManager.GetString("AllowRemoteDiagnosticsAdditionalInformation");
			}
		}

		public static string AllowRemoteDiagnosticsAdditionalInformationV2
		{
			get
			{
				return ResourceManager.GetString("AllowRemoteDiagnosticsAdditionalInformationV2");
			}
		}

		/// <summary>
		/// GivenFor and WillBeGivenFor differ only in key. If their stored texts carry
		/// placeholders, filling them in is left to the caller.
		/// </summary>
		public static string AllowRemoteDiagnosticsConsentGivenForText
		{
			get
			{
				return ResourceManager.GetString("AllowRemoteDiagnosticsConsentGivenForText");
			}
		}

		public static string AllowRemoteDiagnosticsConsentText
		{
			get
			{
				return ResourceManager.GetString("AllowRemoteDiagnosticsConsentText");
			}
		}

		public static string AllowRemoteDiagnosticsConsentWillBeGivenForText
		{
			get
			{
				return ResourceManager.GetString("AllowRemoteDiagnosticsConsentWillBeGivenForText");
			}
		}

		public static string AllowRemoteDiagnosticsDisableNotification
		{
			get
			{
				return ResourceManager.GetString("AllowRemoteDiagnosticsDisableNotification");
			}
		}

		public static string AllowRemoteDiagnosticsErrorNotification
		{
			get
			{
				return ResourceManager.GetString("AllowRemoteDiagnosticsErrorNotification");
			}
		}

		public static string AllowRemoteDiagnosticsInformationAccess
		{
			get
			{
				return ResourceManager.GetString("AllowRemoteDiagnosticsInformationAccess");
			}
		}

		/// <summary>
		/// Like every getter in this class, this one keeps no state of its own and returns the
		/// manager's result for the current UI culture directly. Adding a new string takes a
		/// resource entry plus one more property whose literal equals that entry's key.
		/// </summary>
		public static string AllowRemoteDiagnosticsInformationAllow
		{
			get
			{
				return ResourceManager.GetString("AllowRemoteDiagnosticsInformationAllow");
			}
		}
	}
}
