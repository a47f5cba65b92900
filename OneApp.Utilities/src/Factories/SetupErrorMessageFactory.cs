/*
 * Builds the ErrorMessageBlock values that setup, Wi-Fi, Bluetooth, over-the-air update and stereo
 * pairing screens show, with one static method per failure case. Most methods take localized title
 * and body strings from FeatureResources, fill in the product name with SafeFormat where the text
 * takes one, and join bullet or paragraph lines with Environment.NewLine. A few also put button
 * labels and caller-supplied actions onto the block's ButtonState. The nested classes share no
 * state, and no method depends on another having run. The update messages get a closing restart
 * hint from two private helpers.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Strings;

namespace OneApp.Utilities.Factories;

/// <summary>
/// Callers reach each method through its nested class, as in
/// SetupErrorMessageFactory.WifiErrorMessagesFactory.ConstructWrongPasswordMessage(). The nested
/// classes hold only static methods.
/// </summary>
public static class SetupErrorMessageFactory
{
	public class GeneralErrorMessageFactory
	{
		public static ErrorMessageBlock ConstructGenericFailedMessage()
		{
			// The body is an English sentence passed through
			// Unfinished.ProductSetupConductor.Text, not a FeatureResources key.
			return new ErrorMessageBlock(FeatureResources.GeneralSomethingWentWrong, Unfinished.ProductSetupConductor
				.Text("Something went wrong in the app. We are sorry for the inconvenience."));
		}

		public static ErrorMessageBlock ConstructConnectionFailedMessage()
		{
			// Two bullets joined by a single line break show as two lines. No bullet glyph is
			// added here, unlike ConstructWrongPasswordMessage.
			string message = FeatureResources.ProductSetupUnreachableErrorBullet1 + Environment.NewLine +
			                 FeatureResources.ProductSetupUnreachableErrorBullet2;
			return new ErrorMessageBlock(FeatureResources.ProductSetupLabelUnreachable, message);
		}

		/// <summary>
		/// Attaches the product info, turns on the error image, and wires two buttons: support is
		/// secondary and exit is primary.
		/// </summary>
		public static ErrorMessageBlock ConstructBrandProtectionMessage(Action primaryAction, Action secondaryAction,
			ProductInfo productInfo)
		{
			ErrorMessageBlock errorMessageBlock = new ErrorMessageBlock(FeatureResources.GeneralSomethingWentWrong,
				FeatureResources.ProblemDetectedContactSupport)
			{
				ProductInfo = productInfo,
				AddErrorImage = true
			};
			// The action is wrapped in a delegate, so a null action never reaches
			// SetupSecondaryButton. Null is checked when the button is pressed, and a null action
			// then does nothing.
			errorMessageBlock.ButtonState.SetupSecondaryButton(FeatureResources.SupportViewButtonSupport, delegate
			{
				secondaryAction?.Invoke();
			});
			errorMessageBlock.ButtonState.SetupPrimaryButton(FeatureResources.GeneralExit, delegate
			{
				primaryAction?.Invoke();
			});
			return errorMessageBlock;
		}

		/// <summary>
		/// This overload uses the same title with a different body resource. It sets no buttons,
		/// product info or image.
		/// </summary>
		public static ErrorMessageBlock ConstructBrandProtectionMessage()
		{
			return new ErrorMessageBlock(FeatureResources.GeneralSomethingWentWrong,
				FeatureResources.StereoPairIssuesInfoContactButton);
		}

		/// <summary>
		/// Uses the one-string constructor, like the Bluetooth connection, paused-update and
		/// account messages below.
		/// </summary>
		public static ErrorMessageBlock ConstructUnsupportedProductMessaged()
		{
			return new ErrorMessageBlock(FeatureResources.ProductSetupErrorUnsupportedType);
		}

		public static ErrorMessageBlock ConstructBleConnectionFailedMessaged()
		{
			return new ErrorMessageBlock(FeatureResources.ProductSetupBleConnectionFailed);
		}

		public static ErrorMessageBlock ConstructBleUpdateFailedDueToPausedStateMessaged()
		{
			return new ErrorMessageBlock(FeatureResources.UpdateFailedDueToPausedState);
		}

		public static ErrorMessageBlock ConstructAccountErrorMessage()
		{
			return new ErrorMessageBlock(FeatureResources.ProductSetupErrorFailedToAddProductToAccount);
		}

		/// <summary>
		/// Shares its title with the next two methods and differs only in the body resource.
		/// </summary>
		public static ErrorMessageBlock ConstructPaProductNotFound()
		{
			return new ErrorMessageBlock(FeatureResources.ProductSetupFailedLabel,
				FeatureResources.ProductSetupFindPAProductFailed);
		}

		public static ErrorMessageBlock ConstructCaProductNotFound()
		{
			return new ErrorMessageBlock(FeatureResources.ProductSetupFailedLabel,
				FeatureResources.ProductSetupFindProductFailed);
		}

		public static ErrorMessageBlock ConstructCheckSoftwareUpdateFailed()
		{
			return new ErrorMessageBlock(FeatureResources.ProductSetupFailedLabel,
				FeatureResources.ProductSetupFirmwareUpdateCheckFailed);
		}

		/// <summary>
		/// Title and description come from the caller. Only the primary button's text is set to the
		/// retry label. The secondary button gets the help label and the caller's action.
		/// </summary>
		public static ErrorMessageBlock ConstructListeningPositionFailed(string errorTitle, string errorDescription,
			Action secondaryAction)
		{
			ErrorMessageBlock errorMessageBlock = new ErrorMessageBlock(errorTitle, errorDescription)
			{
				PrimaryButtonText = FeatureResources.ProofOfOwnershipButtonRetry
			};
			errorMessageBlock.ButtonState
				.SetupSecondaryButton(FeatureResources.GeneralNeedHelp, delegate
				{
					secondaryAction?.Invoke();
				});
			return errorMessageBlock;
		}
	}

	public class WifiErrorMessagesFactory
	{
		public static ErrorMessageBlock ConstructWiFiChangeNotDetectedMessage()
		{
			return new ErrorMessageBlock(FeatureResources.ProductSetupWiFiChangeNotDetected);
		}

		public static ErrorMessageBlock ConstructProductSetupAccessPointNotConnectedMessage()
		{
			return new ErrorMessageBlock(FeatureResources.ProductSetupAccessPointNotConnected);
		}

		public static ErrorMessageBlock ConstructWifiListNotRetrievedMessage()
		{
			// Three bullets, each on its own line, with no bullet glyph.
			string text = FeatureResources.ProductSetupErrorWiFiListNotRetreivedBullet1 +
			              Environment.NewLine + FeatureResources.ProductSetupErrorWiFiListNotRetreivedBullet2 +
			              Environment.NewLine + FeatureResources.ProductSetupErrorWiFiListNotRetreivedBullet3;
			return new ErrorMessageBlock(FeatureResources.ProductSetupErrorWiFiListNotRetrievedMainText, text);
		}

		public static ErrorMessageBlock ConstructLegacyProductNotFoundMessage(string productDisplayName,
			bool isOnAp = true)
		{
			// With isOnAp left at true, the access-point body is used, and false selects the
			// NotHotspot variant. Both the header and the body are formatted with the display
			// name.
			string bodyText = (isOnAp
				? FeatureResources.ProductSetupLegacyNotFoundBodyText
				: FeatureResources.ProductSetupLegacyNotFoundBodyTextNotHotspot).SafeFormat(productDisplayName);
			return new ErrorMessageBlock(
				FeatureResources.ProductSetupLegacyNotFoundHeaderText.SafeFormat(productDisplayName), bodyText);
		}

		/// <summary>
		/// Reuses the not-found header from ConstructLegacyProductNotFoundMessage but shows the
		/// Bluetooth permission description as the body.
		/// </summary>
		public static ErrorMessageBlock ConstructLegacyProductCantScanMessage(string productDisplayName)
		{
			return new ErrorMessageBlock(
				FeatureResources.ProductSetupLegacyNotFoundHeaderText.SafeFormat(productDisplayName),
				FeatureResources.ProductBluetoothPermissionDescriptionText);
		}


		/// <summary>
		/// Each of the three lines gets a "• " prefix, giving three bulleted lines separated by
		/// line breaks.
		/// </summary>
		public static ErrorMessageBlock ConstructWrongPasswordMessage()
		{
			string text = "• ";
			string message = text + FeatureResources.ProductSetupErrorWiFiWrongPasswordBullet1 +
			                 Environment.NewLine + text + FeatureResources.ProductSetupErrorWiFiWrongPasswordBullet2 +
			                 Environment.NewLine + text + FeatureResources.ProductSetupErrorWiFiWrongPasswordBullet3;
			return new ErrorMessageBlock(FeatureResources.ProductSetupErrorWiFiWrongPassword, message);
		}

		public static ErrorMessageBlock ConstructPairedWifiSetupFailedMessage()
		{
			// Both texts are English strings passed through Unfinished.DualSetup.Text, not
			// resource keys.
			return new ErrorMessageBlock(
				Unfinished.DualSetup.Text("Retrieving Wi-Fi list failed"),
				Unfinished.DualSetup.Text(
					"Please make sure you are close to the product. Turn your Bluetooth connection of and on again."));
		}
	}

	public class BluetoothErrorMessagesFactory
	{
		/// <summary>
		/// The title and the subtitle are both formatted with the display name. The secondary
		/// button shows the support label and calls supportAction only if it is non-null when
		/// pressed.
		/// </summary>
		public static ErrorMessageBlock ConstructBluetoothConnectionFailedMessage(string productDisplayName,
			Action supportAction)
		{
			ErrorMessageBlock errorMessageBlock = new ErrorMessageBlock(
				FeatureResources.BleConnectionErrorUnableToConnectTitle.SafeFormat(productDisplayName),
				FeatureResources.BleConnectionErrorUnableToConnectSubtitle.SafeFormat(productDisplayName));
			errorMessageBlock.ButtonState.SetupSecondaryButton(FeatureResources.SupportViewButtonSupport,
				delegate { supportAction?.Invoke(); });
			return errorMessageBlock;
		}

		/// <summary>
		/// The title comes from the pairing-mode string, and the body reuses the plain
		/// unable-to-connect title string, both formatted with the name.
		/// </summary>
		public static ErrorMessageBlock ConstructBluetoothConnectionFailedMessageDH14(string productDisplayName,
			Action supportAction)
		{
			ErrorMessageBlock errorMessageBlock = new ErrorMessageBlock(
				FeatureResources.BleConnectionErrorUnableToConnectDH14PairingModeTitle.SafeFormat(productDisplayName),
				FeatureResources.BleConnectionErrorUnableToConnectTitle.SafeFormat(productDisplayName));
			errorMessageBlock.ButtonState.SetupSecondaryButton(FeatureResources.SupportViewButtonSupport,
				delegate { supportAction?.Invoke(); });
			return errorMessageBlock;
		}

		public static ErrorMessageBlock ConstructBluetoothReadingFailedMessage(string productDisplayName)
		{
			return new ErrorMessageBlock(
				FeatureResources.BleConnectionErrorUnableToReadTitle.SafeFormat(productDisplayName),
				FeatureResources.BleConnectionErrorUnableToReadSubtitle.SafeFormat(productDisplayName));
		}

		/// <summary>
		/// Each string is formatted first and then passed through ReplaceBreakKeywordsWithNewLines,
		/// so the product name is already in place when break keywords are replaced.
		/// </summary>
		public static ErrorMessageBlock ConstructBluetoothDiscoveryFailed(string productDisplayName)
		{
			return new ErrorMessageBlock(
				FeatureResources.BleConnectionErrorUnableToFindTitle.SafeFormat(productDisplayName)
					.ReplaceBreakKeywordsWithNewLines(),
				FeatureResources.BleConnectionErrorUnableToFindSubtitle.SafeFormat(productDisplayName)
					.ReplaceBreakKeywordsWithNewLines());
		}

		/// <summary>
		/// Same title as ConstructBluetoothDiscoveryFailed. The body is a fixed charging-case
		/// string with no formatting.
		/// </summary>
		public static ErrorMessageBlock ConstructBluetoothCaseDiscoveryFailed(string productDisplayName)
		{
			return new ErrorMessageBlock(
				FeatureResources.BleConnectionErrorUnableToFindTitle.SafeFormat(productDisplayName)
					.ReplaceBreakKeywordsWithNewLines(),
				FeatureResources.GeneralCouldNotFindChargingCaseDotOpenLidOnCaseAndSearchAgain);
		}
	}

	public class OTAErrorMessagesFactory
	{
		/// <summary>
		/// Order matters here. The content is formatted and its break keywords are replaced before
		/// ApplyResetText appends the restart paragraph, so the appended text is not passed through
		/// ReplaceBreakKeywordsWithNewLines.
		/// </summary>
		public static ErrorMessageBlock ConstructOTAUpdatePausedMessage(string productName)
		{
			string errorContentText = ApplyResetText(FeatureResources.BLEUpdateErrorProductPausedContent
				.SafeFormat(productName).ReplaceBreakKeywordsWithNewLines(), productName);
			return new ErrorMessageBlock(FeatureResources.BLEUpdateErrorProductPausedTitle,
				errorContentText);
		}

		public static ErrorMessageBlock ConstructOTANoInternet(string productName)
		{
			// Only builds where StaticBuildTypeManager.IsInternalOrDebug is true append this note.
			// It goes straight after the formatted content and before the restart paragraph.
			string productTamperedText = DebugStrings.NoNeedForTranslation(
				"FOR INTERNAL TESTING:Double check that you have assigned the right version for both case and earbud if testing Syrotec earbud product");
			string errorContentText = FeatureResources.BLEUpdateErrorNoInternetContent.SafeFormat(productName)
				.ReplaceBreakKeywordsWithNewLines();
			if (StaticBuildTypeManager.IsInternalOrDebug)
			{
				errorContentText += productTamperedText;
			}

			string text = ApplyResetText(errorContentText, productName);
			return new ErrorMessageBlock(FeatureResources.BLEUpdateErrorNoInternetTitle, text);
		}

		/// <summary>
		/// Uses unformatted content followed by the product restart hint. The next method differs
		/// only in using the charging-case hint.
		/// </summary>
		public static ErrorMessageBlock ConstructOTATimeoutOnNotificationsMessage(string productName)
		{
			string text = ApplyResetText(FeatureResources.BLEUpdateErrorNotificationChannelStoppedContent,
				productName);
			return new ErrorMessageBlock(FeatureResources.BLEUpdateErrorNotificationChannelStoppedTitle, text);
		}

		public static ErrorMessageBlock ConstructCaseOTATimeoutOnNotificationsMessage(string productName)
		{
			string text = ApplyCaseResetText(FeatureResources.BLEUpdateErrorNotificationChannelStoppedContent,
				productName);
			return new ErrorMessageBlock(FeatureResources.BLEUpdateErrorNotificationChannelStoppedTitle, text);
		}

		/// <summary>
		/// Reuses the notification-channel title with an internet-connectivity body. No product
		/// name and no restart hint are added.
		/// </summary>
		public static ErrorMessageBlock ConstructOTANoInternetConnectivityNotificationMessage()
		{
			string text = FeatureResources.BleConnectionErrorUnableToConnectToInternet;
			return new ErrorMessageBlock(FeatureResources.BLEUpdateErrorNotificationChannelStoppedTitle, text);
		}

		public static ErrorMessageBlock ConstructOTALostConnectionMessage(string productName)
		{
			// Produces three paragraphs separated by blank lines: the formatted lost-connection
			// text, the retry-where-left-off text, and then the restart hint from ApplyResetText.
			string text = FeatureResources.BLEUpdateErrorProductLostConnectionContent.SafeFormat(productName) +
			              Environment.NewLine + Environment.NewLine +
			              FeatureResources.BLEUpdateErrorProductPausedRetryWhereLeftOffContent;
			string errorContentText = ApplyResetText(text, productName);
			return new ErrorMessageBlock(FeatureResources.BLEUpdateErrorProductLostConnectionTitle, errorContentText);
		}

		public static ErrorMessageBlock ConstructOTAUpdateFailedMessage(string productName)
		{
			// The failed-state content is not formatted. Only the appended restart hint carries
			// the product name.
			string errorContentText = ApplyResetText(FeatureResources.BLEUpdateErrorProductInFailedStateContent,
				productName);
			return new ErrorMessageBlock(FeatureResources.BLEUpdateErrorProductInFailedStateTitle, errorContentText);
		}

		public static ErrorMessageBlock ConstructCaseOTAUpdateFailedMessage(string productName)
		{
			string errorContentText = ApplyCaseResetText(FeatureResources.BLEUpdateErrorProductInFailedStateContent,
				productName);
			return new ErrorMessageBlock(FeatureResources.BLEUpdateErrorProductInFailedStateTitle, errorContentText);
		}

		public static ErrorMessageBlock ConstructOTAResumingUpdateNotSupportedMessage(string productName)
		{
			string errorContentText =
				ApplyResetText(FeatureResources.BLEUpdateErrorResumingUpdateIsNotSupportedContent, productName);
			return new ErrorMessageBlock(FeatureResources.BLEUpdateErrorResumingUpdateIsNotSupportedTitle,
				errorContentText);
		}

		/// <summary>
		/// Adds two line breaks so the restart hint forms its own paragraph. For example, content
		/// "A" with product "X" becomes "A", a blank line, then the hint formatted with "X".
		/// </summary>
		private static string ApplyResetText(string errorContentText, string productName)
		{
			string resetText = FeatureResources.BLEUpdateErrorRepeatedErrorRestartProductContent;
			resetText = resetText.SafeFormat(productName);
			return errorContentText + Environment.NewLine + Environment.NewLine + resetText;
		}

		/// <summary>
		/// Same as ApplyResetText, but with the charging-case restart string.
		/// </summary>
		private static string ApplyCaseResetText(string errorContentText, string productName)
		{
			string resetText = FeatureResources.BLEUpdateErrorRepeatedErrorRestartProductChargingCase;
			resetText = resetText.SafeFormat(productName);
			return errorContentText + Environment.NewLine + Environment.NewLine + resetText;
		}
	}

	/// <summary>
	/// Each method creates a fresh ErrorMessageButtonState through Create and passes it to the
	/// constructor, so no button state is shared between blocks.
	/// </summary>
	public class StereoPairMozartMessagesFactory
	{
		public static ErrorMessageBlock ConstructStereoPairNoPeersErrorMessage(string productName)
		{
			ErrorMessageButtonState buttonState = ErrorMessageButtonState.Create();
			// Passes the product name as both format arguments, so placeholders {0} and {1} both
			// receive it.
			string text = FeatureResources.StereoPairErrorNoPeersBodyLabel.SafeFormat(productName, productName)
				.ReplaceBreakKeywordsWithNewLines();
			return new ErrorMessageBlock(FeatureResources.StereoPairErrorNoPeersHeaderLabel, text, buttonState);
		}

		public static ErrorMessageBlock ConstructStereoPairNoSecondariesErrorMessage()
		{
			ErrorMessageButtonState buttonState = ErrorMessageButtonState.Create();
			return new ErrorMessageBlock(FeatureResources.StereoPairingFailedErrorTitle,
				FeatureResources.StereoPairingFailedNoSecondaries, buttonState);
		}

		public static ErrorMessageBlock ConstructStereoPairGenericErrorMessage()
		{
			ErrorMessageButtonState buttonState = ErrorMessageButtonState.Create();
			return new ErrorMessageBlock(FeatureResources.StereoPairingFailedErrorTitle,
				FeatureResources.StereoPairingFailedGeneric, buttonState);
		}

		public static ErrorMessageBlock ConstructStereoPairNotRenamedThePrimaryErrorMessage()
		{
			ErrorMessageButtonState buttonState = ErrorMessageButtonState.Create();
			// A literal English string, not a resource.
			string text = "Could not name the pair";
			return new ErrorMessageBlock(FeatureResources.GeneralSomethingWentWrong, text, buttonState);
		}
	}
}
