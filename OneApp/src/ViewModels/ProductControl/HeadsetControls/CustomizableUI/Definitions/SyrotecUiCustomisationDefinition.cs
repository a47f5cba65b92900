/*
 * Builds a static list of sections that describes a customisable gesture UI for a pair of earbuds
 * and their case. No state is kept between calls. GetDE16Config asks CreateEarbudSections once for
 * the left part and once for the right, then appends one case section; per-part helpers pick the
 * button or IMU gesture component and the image to show. One flag adds a toggle section, while the
 * other changes contexts, extra cells and next icons in the media, call and proximity-tap
 * sections. Every gesture cell maps to GestureAction.Launch.
 */
using OneApp.Core.Models.Images;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Strings;
using OneApp.Core.Extensions;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI.Definitions;

/// <summary>
/// All members are static, so the class carries no state, and GetDE16Config is its only public
/// entry point.
/// </summary>
public class SyrotecUiCustomisationDefinition
{
    /// <summary>
    /// Gets the base configuration for the Syrotec Headset Customisable UI.
    /// </summary>
    /// <param name="usePreZeroDayConfig">Includes the pre-ZeroDay gesture configurations within the UI.</param>
    /// <param name="useZeroDayConfig">Includes the ZeroDay gesture configurations within the UI.</param>
    public static List<SyrotecUiCustomisationSection> GetDE16Config(
        bool usePreZeroDayConfig = false,
        bool useZeroDayConfig = false)
    {
        // List order is display order: all left sections, then all right sections, then the case.
        // With usePreZeroDayConfig false that is 5 + 5 + 1 = 11 sections; setting it adds one
        // toggle section per earbud, giving 13.
        var sections = new List<SyrotecUiCustomisationSection>();

        sections.AddRange(CreateEarbudSections(SyrotecUiCustomisationPartEnum.Left, usePreZeroDayConfig, useZeroDayConfig));

        sections.AddRange(CreateEarbudSections(SyrotecUiCustomisationPartEnum.Right, usePreZeroDayConfig, useZeroDayConfig));

        sections.Add(CreateCaseSection());

        return sections;
    }

    private static List<SyrotecUiCustomisationSection> CreateEarbudSections(
        SyrotecUiCustomisationPartEnum part,
        bool usePreZeroDayConfig,
        bool useZeroDayConfig)
    {
        // Each earbud yields media, call, an optional force-press toggle, then the three
        // proximity-tap sections, so 5 or 6 sections.
        var sections = new List<SyrotecUiCustomisationSection>();

        // The media, call and proximity-tap sections all receive useZeroDayConfig here.
        sections.Add(CreateMediaSection(part, useZeroDayConfig));

        sections.Add(CreateCallSection(part, useZeroDayConfig));

        // The toggle sits between the call section and the proximity-tap sections; the two flags
        // are independent, so both may be true at once.
        if (usePreZeroDayConfig)
        {
            sections.Add(CreateForcePressToggleSection(part));
        }

        sections.AddRange(CreateProximityTapSections(part, useZeroDayConfig));

        return sections;
    }

    private static SyrotecUiCustomisationSection CreateMediaSection(
        SyrotecUiCustomisationPartEnum part,
        bool useZeroDayConfig)
    {
        // Media uses the standard four-cell set built on this side's button: single, double and
        // triple press, then press-and-hold.
        var buttonComponent = GetButtonComponent(part);
        var imageType = GetForcePressImageType(part);
        var items = CreateStandardGestures(buttonComponent, GestureContext.Media, useZeroDayConfig);

        return new SyrotecUiCustomisationSection(
            title: FeatureResources.GeneralMedia,
            items: items,
            helpText: string.Empty,
            imageType: imageType,
            part: part,
            element: SyrotecUiCustomisationElementEnum.ForcePress);
    }

    private static SyrotecUiCustomisationSection CreateCallSection(
        SyrotecUiCustomisationPartEnum part,
        bool useZeroDayConfig)
    {
        var buttonComponent = GetButtonComponent(part);
        var imageType = GetForcePressImageType(part);
        // Single and double press keep the Call context in both layouts; only whether they show a
        // next icon follows the flag.
        var items = new List<SyrotecUiCustomisationCellDefinitionBase>
        {
            CreateGestureCell(
                FeatureResources.ProductControlMultiButtonSinglePress,
                FontImageEnum.NumberFilled1,
                buttonComponent,
                GestureType.ForcePressSingle,
                GestureContext.Call,
                showChevron: useZeroDayConfig),
            CreateGestureCell(
                FeatureResources.ProductSupportGoogleVoiceAssistantNotificationsGesture,
                FontImageEnum.NumberFilled2,
                buttonComponent,
                GestureType.ForcePressDouble,
                GestureContext.Call,
                showChevron: useZeroDayConfig)
        };

        // Triple press exists in the call section only in the ZeroDay layout, so the section has
        // three cells without it and four with it.
        if (useZeroDayConfig)
        {
            items.Add(CreateGestureCell(
                FeatureResources.ProductGestureTriplePress,
                FontImageEnum.NumberFilled3,
                buttonComponent,
                GestureType.ForcePressTriple,
                GestureContext.Call,
                showChevron: true));
        }

        // Press-and-hold does not use the Call context: it takes General with ZeroDay and
        // MixedMode without. It is added last, so it follows triple press when that cell is
        // present.
        var gestureContext = useZeroDayConfig
            ? GestureContext.General
            : GestureContext.MixedMode;

        items.Add(CreateGestureCell(
            FeatureResources.ProductSupportGesturePressAndHold,
            FontImageEnum.NumberFilled5,
            buttonComponent,
            GestureType.ForcePressLong,
            gestureContext,
            showChevron: useZeroDayConfig));

        return new SyrotecUiCustomisationSection(
            title: FeatureResources.PageTitlsolleDexGuideCalls,
            items: items,
            helpText: string.Empty,
            imageType: imageType,
            part: part,
            element: SyrotecUiCustomisationElementEnum.ForcePress);
    }

    private static SyrotecUiCustomisationSection CreateForcePressToggleSection(SyrotecUiCustomisationPartEnum part)
    {
        // The toggle title is a format string filled with the lower-case side word from
        // GetSideText, so the left and right toggles read differently.
        var items = new List<SyrotecUiCustomisationCellDefinitionBase>
        {
            new SyrotecUiCustomisationToggleCellDefinition(
                title: FeatureResources.ProductGestureDisableForcePress.SafeFormat(GetSideText(part)),
                component: SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum.ForcePressTap)
        };

        // Uses the same force-press image as this side's media and call sections.
        return new SyrotecUiCustomisationSection(
            title: FeatureResources.ForcePressAdjustments,
            items: items,
            helpText: string.Empty,
            imageType: GetForcePressImageType(part),
            part: part,
            element: SyrotecUiCustomisationElementEnum.ForcePress);
    }

    private static List<SyrotecUiCustomisationSection> CreateProximityTapSections(
        SyrotecUiCustomisationPartEnum part,
        bool useZeroDayConfig)
    {
        var imuComponent = GetImuComponent(part);
        // All three proximity-tap sections share this IMU component and near-tap image, so they
        // all describe the same side.
        var imageType = GetNearTapImageType(part);

        // Continuous taps use MixedMode with ZeroDay and Media without, and show the next icon
        // only with ZeroDay. The tap-area cell always uses Config, has no icon and always shows
        // the next icon. The last section has an empty title and holds only the disable toggle.
        return
        [
            new SyrotecUiCustomisationSection(
                title: FeatureResources.MediaAndCallsTitle,
                items:
                [
                    new SyrotecUiCustomisationCommandCellDefinition(
                        title: FeatureResources.ProductGestureContinuousTaps,
                        icon: FontImageEnum.NumberFilled8,
                        gesture:  new GestureMapping(imuComponent, GestureType.ContinuousTap, useZeroDayConfig ? GestureContext.MixedMode : GestureContext.Media, GestureAction.Launch),
                        nextIcon: useZeroDayConfig ? FontImageEnum.NumberFilled0 : null)
                ],
                helpText: string.Empty,
                imageType: imageType,
                part: part,
                element: SyrotecUiCustomisationElementEnum.ProximityTap),

            new SyrotecUiCustomisationSection(
                title: FeatureResources.TapAdjustmentsTitle,
                items:
                [
                    new SyrotecUiCustomisationCommandCellDefinition(
                        title: FeatureResources.NearTapAreaTitle,
                        icon: null,
                        gesture: new GestureMapping(imuComponent, GestureType.DistanceChanged, GestureContext.Config, GestureAction.Launch),
                        nextIcon: FontImageEnum.NumberFilled0)
                ],
                helpText: FeatureResources.TapAdjustmentsDescription,
                imageType: imageType,
                part: part,
                element: SyrotecUiCustomisationElementEnum.ProximityTap),

            new SyrotecUiCustomisationSection(
                title: string.Empty,
                items:
                [
                    new SyrotecUiCustomisationToggleCellDefinition(
                        title: FeatureResources.DisableNearTapTitle,
                        component: SyrotecUiCustomisationToggleCellDefinition.EnableDisableComponentEnum.ProximityTap)
                ],
                helpText: string.Empty,
                imageType: imageType,
                part: part,
                element: SyrotecUiCustomisationElementEnum.ProximityTap)
        ];
    }

    private static SyrotecUiCustomisationSection CreateCaseSection()
    {
        // Both cells map the case button to DeviceSettings, one with ForcePressHold and one with
        // ForcePressHold2. They share a title and are told apart by icon and by the 5 and 15
        // second footnotes; neither shows a next icon. Neither flag affects this section, which
        // has no element and always uses the case-lid image.
        return new SyrotecUiCustomisationSection(
            title: FeatureResources.GeneralCaseButton,
            items:
            [
                new SyrotecUiCustomisationCommandCellDefinition(
                    title: FeatureResources.ProductSupportGesturePressAndHold,
                    icon: FontImageEnum.NumberFilled5,
                    gesture: new GestureMapping(GestureComponent.ButtonCase, GestureType.ForcePressHold, GestureContext.DeviceSettings, GestureAction.Launch),
                    nextIcon: null,
                    footNote: FeatureResources.GeneralTimeDuration5Sec),
                new SyrotecUiCustomisationCommandCellDefinition(
                    title: FeatureResources.ProductSupportGesturePressAndHold,
                    icon: FontImageEnum.NumberFilled6,
                    gesture: new GestureMapping(GestureComponent.ButtonCase, GestureType.ForcePressHold2, GestureContext.DeviceSettings, GestureAction.Launch),
                    nextIcon: null,
                    footNote: FeatureResources.GeneralTimeDuration15Sec)
            ],
            helpText: FeatureResources.CaseButtonDescription,
            imageType: ProductImageType.CaseLid,
            part: SyrotecUiCustomisationPartEnum.Case,
            element: SyrotecUiCustomisationElementEnum.None);
    }

    private static List<SyrotecUiCustomisationCellDefinitionBase> CreateStandardGestures(
        GestureComponent component,
        GestureContext context,
        bool useZeroDayConfig)
    {
        // This context reaches only the press-and-hold cell: with ZeroDay it equals the caller's
        // context, otherwise it is MixedMode.
        var forcePressSingleDoubleContext = useZeroDayConfig
            ? context
            : GestureContext.MixedMode;

        // Single, double and triple press always use the given context and the default showChevron
        // of true, so they show the next icon in both layouts; only the hold cell's icon follows
        // the flag. Example: media without ZeroDay gives three Media cells with next icons and one
        // MixedMode hold cell without.
        return
        [
            CreateGestureCell(
                FeatureResources.ProductControlMultiButtonSinglePress,
                FontImageEnum.NumberFilled1,
                component,
                GestureType.ForcePressSingle,
                context),

            CreateGestureCell(
                FeatureResources.ProductSupportGoogleVoiceAssistantNotificationsGesture,
                FontImageEnum.NumberFilled2,
                component,
                GestureType.ForcePressDouble,
                context),

            CreateGestureCell(
                FeatureResources.ProductGestureTriplePress,
                FontImageEnum.NumberFilled3,
                component,
                GestureType.ForcePressTriple,
                context),

            CreateGestureCell(
                FeatureResources.ProductSupportGesturePressAndHold,
                FontImageEnum.NumberFilled5,
                component,
                GestureType.ForcePressLong,
                forcePressSingleDoubleContext,
                useZeroDayConfig)
        ];
    }

    private static SyrotecUiCustomisationCommandCellDefinition CreateGestureCell(
        string title,
        FontImageEnum icon,
        GestureComponent component,
        GestureType gestureType,
        GestureContext context,
        bool showChevron = true)
    {
        // The next icon is NumberFilled0 when showChevron is true and null otherwise, and the
        // mapping always uses GestureAction.Launch.
        return new SyrotecUiCustomisationCommandCellDefinition(
            title: title,
            icon: icon,
            gesture: new GestureMapping(component, gestureType, context, GestureAction.Launch),
            nextIcon: showChevron ? FontImageEnum.NumberFilled0 : null);
    }

    private static GestureComponent GetButtonComponent(SyrotecUiCustomisationPartEnum part)
    {
        // Any part other than Left, including Case, resolves to the right button; callers here
        // pass only Left or Right.
        return part == SyrotecUiCustomisationPartEnum.Left
            ? GestureComponent.ButtonLeft
            : GestureComponent.ButtonRight;
    }

    private static GestureComponent GetImuComponent(SyrotecUiCustomisationPartEnum part)
    {
        // Same rule as the button lookup: Left gives the left IMU, anything else gives the right.
        return part == SyrotecUiCustomisationPartEnum.Left
            ? GestureComponent.ImuLeft
            : GestureComponent.ImuRight;
    }

    private static ProductImageType GetForcePressImageType(SyrotecUiCustomisationPartEnum part)
    {
        // Left gives the left force-press image; any other part, Case included, gives the right
        // one.
        return part == SyrotecUiCustomisationPartEnum.Left
            ? ProductImageType.LeftImage_Aromas
            : ProductImageType.RightImage_Aromas;
    }

    private static ProductImageType GetNearTapImageType(SyrotecUiCustomisationPartEnum part)
    {
        // Left gives the left near-tap image; any other part gives the right one.
        return part == SyrotecUiCustomisationPartEnum.Left
            ? ProductImageType.LeftNearTapImage_Aromas
            : ProductImageType.RightNearTapImage_Aromas;
    }

    private static string GetSideText(SyrotecUiCustomisationPartEnum part)
    {
        // ToLower without arguments follows the current culture, so the side word is lower-cased
        // by the UI language's rules before it fills the toggle title.
        return part == SyrotecUiCustomisationPartEnum.Left
            ? FeatureResources.GeneralLeft.ToLower()
            : FeatureResources.GeneralRight.ToLower();
    }
}
