/*
 * Builds ErrorMessageBlock instances for room compensation failures, each pairing a localised
 * title and body from FeatureResources with a button state. Every method sets Retry as the primary
 * button and chooses the secondary label per case: Skip, Later or Cancel. The microphone-off
 * message is the only one that resolves the product type through ProductTypeFactory, using it to
 * pick a model-specific body that includes the display name.
 */
using System;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Strings;

namespace OneApp.Application.Factories;

public class RoomCompensationErrorMessageFactory
{
    public ErrorMessageBlock MakeMicrophoneOffErrorMessage(Action primaryAction, Action secondaryAction, bool isMozart, ProductInfo productInfo)
    {
        // Null when productInfo is null and Unknown when unresolved; neither equals any of the
        // types compared below, so both fall through to the generic body.
        ProductType productType = ProductTypeFactory.GetByProductInfo(productInfo);

        ErrorMessageButtonState state = ErrorMessageButtonState.Create().SetupPrimaryButton(FeatureResources.GeneralRetry, primaryAction);
        // Mozart products get a Skip option, while others get Later.
        var label = isMozart ? FeatureResources.GeneralSkip : FeatureResources.GeneralLater;
        state.SetupSecondaryButton(label, secondaryAction);

        var description = string.Empty;

        // This group of four types shares one body, with break keywords turned into newlines
        // before the display name is substituted. The next two branches substitute the name
        // without converting break keywords.
        if (productType == ProductTypeFactory.AllProducts.Paris || productType == ProductTypeFactory.AllProducts.ParisGVA || productType == ProductTypeFactory.AllProducts.Tokyo || productType == ProductTypeFactory.AllProducts.TokyoGVA)
        {
            description = FeatureResources.RoomCompensationNewMicsAreOffBody.ReplaceBreakKeywordsWithNewLines().SafeFormat(productType.DisplayName);
        }
        else if (productType == ProductTypeFactory.AllProducts.NewYork || productType == ProductTypeFactory.AllProducts.NewYorkGVA)
        {
            description = FeatureResources.RoomCompensationNewMicsAreOffBodyNewYork.SafeFormat(productType.DisplayName);
        }
        else if (productType == ProductTypeFactory.AllProducts.S58)
        {
            description = FeatureResources.RoomCompensationNewMicsAreOffBodyS58.SafeFormat(productType.DisplayName);
        }
        else
        {
            // The fallback body takes no display name.
            description = FeatureResources.RoomCompensationNewBNRMicsAreOffBody;
        }

        // This is the only block here that carries the ProductInfo.
        return new ErrorMessageBlock(FeatureResources.RoomCompensationNewMicsAreOffTitle, description, state) { ProductInfo = productInfo };
    }

    public ErrorMessageBlock MakeTooMuchBackgroundNoizeMessage(Action primaryAction, Action secondaryAction, bool isMozart)
    {
        ErrorMessageButtonState state = ErrorMessageButtonState.Create().SetupPrimaryButton(FeatureResources.GeneralRetry, primaryAction);
        // Uses the same Skip-or-Later rule as the other Mozart-aware messages.
        var label = isMozart ? FeatureResources.GeneralSkip : FeatureResources.GeneralLater;
        state.SetupSecondaryButton(label, secondaryAction);

        return new ErrorMessageBlock(FeatureResources.RoomCompensationNewErrorNoiseTitle, FeatureResources.RoomCompensationNewErrorNoiseBody, state);
    }

    public ErrorMessageBlock MakeWrongPlacementMessage(string displayName, Action primaryAction, Action secondaryAction)
    {
        ErrorMessageButtonState state = ErrorMessageButtonState.Create().SetupPrimaryButton(FeatureResources.GeneralRetry, primaryAction);
        state.SetupSecondaryButton(FeatureResources.GeneralSkip, secondaryAction);

        // Break keywords in the placement body are converted to newlines, and no name is
        // substituted.
        return new ErrorMessageBlock(FeatureResources.GeneralSomethingWentWrong, FeatureResources.RoomCompensationNewErrorPlacementFlatLevelBody.ReplaceBreakKeywordsWithNewLines(), state);
    }

    public ErrorMessageBlock MakeErrorMicSignalMissingMessage(Action primaryAction, Action secondaryAction)
    {
        ErrorMessageButtonState state = ErrorMessageButtonState.Create().SetupPrimaryButton(FeatureResources.GeneralRetry, primaryAction);
        // Always offers Skip, regardless of product family.
        state.SetupSecondaryButton(FeatureResources.GeneralSkip, secondaryAction);

        return new ErrorMessageBlock(FeatureResources.RoomCompensationNewErrorMicSignalMissingTitle, FeatureResources.RoomCompensationNewErrorMicSignalMissingBody, state);
    }

    public ErrorMessageBlock MakeNotChargingMessage(string productDisplayName, Action primaryAction, Action secondaryAction)
    {
        ErrorMessageButtonState state = ErrorMessageButtonState.Create().SetupPrimaryButton(FeatureResources.GeneralRetry, primaryAction);
        state.SetupSecondaryButton(FeatureResources.GeneralSkip, secondaryAction);

        // Newline conversion happens before formatting, so keywords inside the substituted display
        // name are left untouched.
        return new ErrorMessageBlock(FeatureResources.GeneralSomethingWentWrong, FeatureResources.RoomCompensationNewErrorNotChargingLevelBody.ReplaceBreakKeywordsWithNewLines().SafeFormat(productDisplayName), state);
    }

    public ErrorMessageBlock MakePowerlinkMessage(Action primaryAction, Action secondaryAction)
    {
        ErrorMessageButtonState state = ErrorMessageButtonState.Create().SetupPrimaryButton(FeatureResources.GeneralRetry, primaryAction);
        var label = FeatureResources.GeneralCancel;
        // Cancel is offered here instead of Skip or Later.
        state.SetupSecondaryButton(label, secondaryAction);

        return new ErrorMessageBlock(FeatureResources.RoomCompensationErrorPowerlinkHeader, FeatureResources.RoomCompensationErrorPowerlinkBody.ReplaceBreakKeywordsWithNewLines(), state);
    }

    public ErrorMessageBlock MakeGenericErrorMessage(string displayName, Action primaryAction, Action secondaryAction, bool isMozart, bool supportsPlacement)
    {
        ErrorMessageButtonState state = ErrorMessageButtonState.Create().SetupPrimaryButton(FeatureResources.GeneralRetry, primaryAction);
        var label = isMozart ? FeatureResources.GeneralSkip : FeatureResources.GeneralLater;
        state.SetupSecondaryButton(label, secondaryAction);

        // The placement-aware body, with the display name inserted, is used only when the product
        // is Mozart and supports placement; all other cases get a fixed body without the name.
        var description = isMozart && supportsPlacement ?
            FeatureResources.RoomCompensationNewGenericErrorBody.SafeFormat(displayName)
                  : FeatureResources.RoomCompensationNewBNRGenericErrorBody;

        return new ErrorMessageBlock(FeatureResources.GeneralSomethingWentWrong, description, state);
    }
}
