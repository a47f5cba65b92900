/*
 * Holds tutorial content for many products as static lists of steps, one list per product or
 * variant. A step comes in one of two shapes. An image step, from the first two constructors,
 * carries a pan offset, a zoom, highlight circles and an image type. A video step, from the third
 * constructor, carries a video URL and optional extra text, and its ImageType is NoImage. A video
 * URL is either appended to the CDN endpoint read once into _cdnEndpointToUse or looked up through
 * ProductVideoProvider by product and video type. Every list is built once, during type
 * initialization, in declaration order, and Tokyo is assembled by GetTokyoTutorial.
 */
using OneApp.Application.Factories;
using OneApp.Application.PageModels;
using OneApp.Application.Providers;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Images;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.Tutorial;

/// <summary>
/// Every property is get-only and set only in a constructor, so a step's fields never change after
/// construction. The CircleProperties list it holds can still be edited by any code that reaches
/// it. Each static list is a single shared instance, so adding, removing or reordering entries
/// changes it for every later reader.
/// </summary>
public class ProductTutorialStep
{
    /// <summary>
    /// Static initializers run in textual order, so this field must stay above every list that
    /// concatenates it, such as TelveRoEQ and TelveRoDH2. If it were declared below them it would
    /// still be null when they are built. Concatenating null yields just the path, so those URLs
    /// would silently lose their host.
    /// </summary>
    private static readonly string _cdnEndpointToUse = StaticBuildTypeManager.CdnEndpoint();

    /// <summary>
    /// Builds a plain image step that shows only text and an image. Pan, zoom and circles get
    /// neutral defaults, so callers such as Calranex950 and TortaniaPortalMS pass just the title,
    /// the help text and a named imageType. When imageType is omitted, the step falls back to
    /// NonSelectedEmptyDefaultImage.
    /// </summary>
    public ProductTutorialStep(string title, string helpText, ProductImageType imageType = ProductImageType.NonSelectedEmptyDefaultImage)
    {
        Title = title;
        HelpText = helpText;
        // Image steps leave AdditionalHelpText and VideoUrl at null, so code reading them must
        // handle null for this shape of step.
        IsVideoTutorial = false;
        // PanType(0, 0) and a zoom of 1f are the same values many full-constructor steps below
        // pass explicitly, so a step from this constructor looks like an unpanned, unzoomed full
        // step.
        PanType = new PanType(0, 0);
        Zoom = 1f;
        // An empty list rather than null, so consumers can iterate CircleProperties without a null
        // check for steps built here.
        CircleProperties = new List<ConcentricCircleProperties>();
        // Only the full constructor can turn the volume image on. Here it is always off.
        ShowVolumeImage = false;
        ImageType = imageType;
    }

    /// <summary>
    /// Builds an image step that positions the image with panType and zoom and draws each entry of
    /// circleProperties over it. The list-based product tutorials such as JalnoroBalance, TelveroE8
    /// and JalnoroLevel use this constructor. showVolumeImage defaults to false, and in the lists
    /// below only the final volume step of each JalnoroBalance list passes true.
    /// </summary>
    public ProductTutorialStep(PanType panType, float zoom, List<ConcentricCircleProperties> circleProperties, string title, string helpText, bool showVolumeImage = false, ProductImageType imageType = ProductImageType.NonSelectedEmptyDefaultImage)
    {
        Title = title;
        HelpText = helpText;
        IsVideoTutorial = false;
        PanType = panType;
        Zoom = zoom;
        // The caller's list is stored by reference, not copied, and a null argument is stored as
        // null. Every call in this file passes a freshly created list, so no two steps share one.
        CircleProperties = circleProperties;
        ShowVolumeImage = showVolumeImage;
        ImageType = imageType;
    }

    /// <summary>
    /// Builds a video step. Many entries pass "" for additionalHelpText, and a few, such as the DH2
    /// and DH14 steps, pass real text. videoUrl is nullable, and ProductVideoProvider lookups feed
    /// it directly, so a step can be a video step with no URL.
    /// </summary>
    public ProductTutorialStep(string title, string helpText, string additionalHelpText, string? videoUrl)
    {
        Title = title;
        HelpText = helpText;
        // AdditionalHelpText is assigned only in this constructor, so only video steps can carry
        // it.
        AdditionalHelpText = additionalHelpText;
        VideoUrl = videoUrl;
        // The flag is set from the constructor choice alone, not from videoUrl. It is true even
        // when videoUrl is null, so consumers must check VideoUrl before playing anything.
        IsVideoTutorial = true;
        PanType = new PanType(0, 0);
        Zoom = 1f;
        CircleProperties = new List<ConcentricCircleProperties>();
        ShowVolumeImage = false;
        // NoImage tells image-rendering code that this step has no picture. Pan, zoom and circles
        // are still filled with the same neutral defaults as the first constructor, so those
        // properties are never null here either.
        ImageType = ProductImageType.NoImage;
    }

    /// <summary>
    /// Five image steps, all at zoom 1f except the last. The next and previous steps pan by -0.394
    /// and 0.394, mirror values, with their circles at 0.36 and 0.64, which sum to 1.0. The preset
    /// step draws four circles that share the same third value. The volume step has no circles,
    /// zooms to 0.850 and is the only step in this list with showVolumeImage set.
    /// </summary>
    public static List<ProductTutorialStep> JalnoroBalance { get; } = new()
    {
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.5f, 0.5f, 1f) }, FeatureResources.GeneralPlayPause, FeatureResources.ProductTutorialPlayPauseBody),
        new ProductTutorialStep(new PanType(-0.394f,0), 1f, new List<ConcentricCircleProperties>() { new(0.36f, 0.5f, 1f) }, FeatureResources.GeneralNext, FeatureResources.ProductTutorialMozartNextTrackBody),
        new ProductTutorialStep(new PanType(0.394f,0), 1f, new List<ConcentricCircleProperties>() { new(0.64f, 0.5f, 1f) }, FeatureResources.GeneralPrevious, FeatureResources.ProductTutorialMozartPreviousTrackBody),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>()
        {
            new(0.365f,0.715f, .4025f),
            new(0.452f, 0.75f, .4025f),
            new(0.548f, 0.748f, .4025f),
            new(0.637f, 0.713f, .4025f),
        }, FeatureResources.ProductTutorialJalnoroBalanceFifthStepTitle, FeatureResources.ProductTutorialMozartPresetNonGvaBody),
        new ProductTutorialStep(new PanType(0f,0), 0.850f, new List<ConcentricCircleProperties>() { }, FeatureResources.GeneralVolume, FeatureResources.ProductTutorialMozartVolumeSwipe, true),
    };

    /// <summary>
    /// This list matches JalnoroBalance except for two things. It adds a microphone step after
    /// previous, and its preset step uses the GVA microphone body in place of the non-GVA preset
    /// body. It has six steps where JalnoroBalance has five.
    /// </summary>
    public static List<ProductTutorialStep> JalnoroBalanceGVA { get; } = new()
    {
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.5f, 0.5f, 1f) }, FeatureResources.GeneralPlayPause, FeatureResources.ProductTutorialPlayPauseBody),
        new ProductTutorialStep(new PanType(-0.394f,0), 1f, new List<ConcentricCircleProperties>() { new(0.36f, 0.5f, 1f) }, FeatureResources.GeneralNext, FeatureResources.ProductTutorialMozartNextTrackBody),
        new ProductTutorialStep(new PanType(0.394f,0), 1f, new List<ConcentricCircleProperties>() { new(0.64f, 0.5f, 1f) }, FeatureResources.GeneralPrevious, FeatureResources.ProductTutorialMozartPreviousTrackBody),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.5f, 0.36f, 1f) }, FeatureResources.GeneralMicrophoneLabel, FeatureResources.ProductTutorialMozartMicrophoneBody.ReplaceBreakKeywordsWithNewLines()),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>()
        {
            new(0.365f,0.715f, .4025f),
            new(0.452f, 0.75f, .4025f),
            new(0.548f, 0.748f, .4025f),
            new(0.637f, 0.713f, .4025f),
        }, FeatureResources.ProductTutorialJalnoroBalanceFifthStepTitle, FeatureResources.ProductTutorialMozartGvaMicrophoneBody.ReplaceBreakKeywordsWithNewLines()),
        new ProductTutorialStep(new PanType(0,0), 0.850f, new List<ConcentricCircleProperties>() { }, FeatureResources.GeneralVolume, FeatureResources.ProductTutorialMozartVolumeSwipe, true),
    };

    /// <summary>
    /// Five image steps, all unpanned at zoom 1f. Each uses named imageType to pick one of the E8
    /// tutorial images, and the first two share E8TutorialOne. The volume step places two circles
    /// at 0.2973 and 0.7027, which sum to 1.0, so they sit mirrored about 0.5. Its body text goes
    /// through ReplaceBreakKeywordsWithNewLines.
    /// </summary>
    public static List<ProductTutorialStep> TelveroE8 { get; } = new()
    {
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.495f, 0.5f, 1f) }, FeatureResources.GeneralPlayPause, FeatureResources.ProductTutorialTelveroE8MKIIIFirstStepBody, imageType: ProductImageType.E8TutorialOne),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.495f, 0.5f, 1f) }, FeatureResources.ProductTutorialTelveroE8MKIIISecondStepTitle, FeatureResources.ProductTutorialTelveroE8MKIIISecondStepBody, imageType: ProductImageType.E8TutorialOne),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.505f, 0.5f, 1f) }, FeatureResources.ProductTutorialTelveroE8MKIIIThirdStepTitle, FeatureResources.ProductTutorialTelveroE8MKIIIThirdStepBody, imageType: ProductImageType.E8TutorialThreeFour),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.2973f, 0.5f, 1f), new(0.7027f, 0.5f, 1f) }, FeatureResources.GeneralVolume, FeatureResources.ProductTutorialTelveroE8MKIIIFourthStepBody.ReplaceBreakKeywordsWithNewLines(), imageType: ProductImageType.E8TutorialFive),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.51f, 0.5f, 1f) }, FeatureResources.ProductTutorialTelveroE8MKIIIFifthStepTitle, FeatureResources.ProductTutorialTelveroE8MKIIIFifthStepBody, imageType: ProductImageType.E8TutorialThreeFour),
    };

    /// <summary>
    /// Follows the TelveroE8 layout and image types, but most circles use the four-argument
    /// ConcentricCircleProperties constructor with an extra value of 1 or 2. The two-circle volume
    /// step keeps the three-argument form. Titles and bodies come from the Sport resources
    /// throughout.
    /// </summary>
    public static List<ProductTutorialStep> TelveroE8Sport { get; } = new()
    {
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.495f, 0.5f, 1f, 1) }, FeatureResources.GeneralPlayPause, FeatureResources.ProductTutorialTelveroE8SportFirstStepBody, imageType: ProductImageType.E8TutorialOne),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.495f, 0.5f, 1f, 2) }, FeatureResources.ProductTutorialTelveroE8SportSecondStepTitle, FeatureResources.ProductTutorialTelveroE8SportSecondStepBody, imageType: ProductImageType.E8TutorialOne),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.5f, 0.5f, 1f, 2) }, FeatureResources.ProductTutorialTelveroE8SportThirdStepTitle, FeatureResources.ProductTutorialTelveroE8SportThirdStepBody, imageType: ProductImageType.E8TutorialThreeFour),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.2973f, 0.5f, 1f), new(0.7027f, 0.5f, 1f) }, FeatureResources.ProductTutorialTelveroE8SportFourthStepTitle, FeatureResources.ProductTutorialTelveroE8SportFourthStepBody.ReplaceBreakKeywordsWithNewLines(), imageType: ProductImageType.E8TutorialFive),
        new ProductTutorialStep(new PanType(0,0), 1f, new List<ConcentricCircleProperties>() { new(0.5f, 0.5f, 1f, 1) }, FeatureResources.ProductTutorialTelveroE8SportFifthStepTitle, FeatureResources.ProductTutorialTelveroE8SportFifthStepBody, imageType: ProductImageType.E8TutorialThreeFour)
    };

    /// <summary>
    /// Six video steps whose URLs are the CDN endpoint followed by a fixed path that begins with
    /// "/". No separator is added between them, so the endpoint string supplies the host part and
    /// the literal supplies the rest. Each step passes "" as additional text, so AdditionalHelpText
    /// is empty rather than null for all of them.
    /// </summary>
    public static List<ProductTutorialStep> TelveRoEQ { get; } =
        new List<ProductTutorialStep>
        {
            new(
                FeatureResources.GeneralPlaySlashPause,
                FeatureResources.DE9TutorialStepPlayPauseHelpText,
                "",
                _cdnEndpointToUse + "/productimages/de9/videos/0b89589d25ee49a5b6015e0ca21d4125/playpause.mp4"),
            new(
                FeatureResources.GeneralVolume,
                FeatureResources.DE9TutorialStepVolumeHelpText,
                "",
                _cdnEndpointToUse + "/productimages/de9/videos/b386205839f044a997dc2b3a5c018084/volume.mp4"),
            new(
                FeatureResources.GeneralSurroundings,
                FeatureResources.DE9TutorialStepSurroundingsHelpText,
                "",
                _cdnEndpointToUse + "/productimages/de9/videos/4cb146030a264a6db9a1be729d13ec0b/anctransparency.mp4"),
            new(
                FeatureResources.GeneralAcceptCall,
                FeatureResources.DE9TutorialStepAcceptCallHelpText,
                "",
                _cdnEndpointToUse + "/productimages/de9/videos/db93f4c59ba0481ba7f72179745b381a/acceptcall2.mp4"),
            new(
                FeatureResources.GeneralEndCall,
                FeatureResources.DE9TutorialStepEndCallHelpText,
                "",
                _cdnEndpointToUse + "/productimages/de9/videos/97dab453a0cd49b4861e9051dbf7f1ea/endcall.mp4"),
            new(
                FeatureResources.GeneralSurroundingsInACall,
                FeatureResources.DE9TutorialStepSurroundingsInACallHelpText,
                "",
                _cdnEndpointToUse + "/productimages/de9/videos/4c3b9635f3924cf99dca3d4b98d02140/ancownvoice.mp4")
        };

    /// <summary>
    /// Six image steps built with the short constructor and a named imageType. Pan, zoom and
    /// circles are left at their defaults, and IsVideoTutorial is false for all of them. The volume
    /// help text is passed through ReplaceBreakKeywordsWithNewLines when the list is built.
    /// </summary>
    public static List<ProductTutorialStep> Calranex950 { get; } =
        new List<ProductTutorialStep>
        {
            new(
                FeatureResources.GeneralPlaySlashPause,
                FeatureResources.DE10TutorialStepPlayPauseHelpText,
                imageType: ProductImageType.TutorialPlayPauseDE10),
            new(
                FeatureResources.GeneralVolume,
                FeatureResources.DE10TutorialStepVolumeHelpText.ReplaceBreakKeywordsWithNewLines(),
                imageType: ProductImageType.TutorialVolumeDE10),
            new(
                FeatureResources.GeneralSurroundings,
                FeatureResources.DE10TutorialStepSurroundingsHelpText,
                imageType: ProductImageType.TutorialSurroundingsDE10),
            new(
                FeatureResources.GeneralAcceptCall,
                FeatureResources.DE10CalranexTutorialStepAcceptCallHelpText,
                imageType: ProductImageType.TutorialVolumeDE10),
            new(
                FeatureResources.GeneralEndCall,
                FeatureResources.DE10CalranexTutorialStepEndCallHelpText,
                imageType: ProductImageType.TutorialVolumeDE10),
            new(
                FeatureResources.GeneralSurroundingsInACall,
                FeatureResources.DE10TutorialStepSurroundingsInACallHelpText,
                imageType: ProductImageType.TutorialSurroundingsDE10)
        };


    /// <summary>
    /// This list uses the same help-text resources as Calranex950, but shows video steps in place
    /// of images. The URLs are built from _cdnEndpointToUse in the same way as in TelveRoEQ.
    /// </summary>
    public static List<ProductTutorialStep> TelveRoEX { get; } =
        new List<ProductTutorialStep>
        {
            new(
                FeatureResources.GeneralPlaySlashPause,
                FeatureResources.DE10TutorialStepPlayPauseHelpText,
                "",
                _cdnEndpointToUse + "/productimages/ex/videos/d3d4f0451a4045a29c8136b953000c13/playpause"),
            new(
                FeatureResources.GeneralVolume,
                FeatureResources.DE10TutorialStepVolumeHelpText.ReplaceBreakKeywordsWithNewLines(),
                "",
                _cdnEndpointToUse + "/productimages/ex/videos/a1157a372b744b5d8971bcd2008fa960/volumecontrol"),
            new(
                FeatureResources.GeneralSurroundings,
                FeatureResources.DE10TutorialStepSurroundingsHelpText,
                "",
                _cdnEndpointToUse + "/productimages/ex/videos/ad7f64253d764e8a832b5895c3a59b55/surroundings"),
            new(
                FeatureResources.GeneralAcceptCall,
                FeatureResources.DE10TutorialStepAcceptCallHelpText,
                "",
                _cdnEndpointToUse + "/productimages/ex/videos/4fc2d7a94d054499837b56b3575b7837/acceptcall"),
            new(
                FeatureResources.GeneralEndCall,
                FeatureResources.DE10TutorialStepEndCallHelpText,
                "",
                _cdnEndpointToUse + "/productimages/ex/videos/a9821bf251c543ce865468df540ceec7/endcall"),
            new(
                FeatureResources.GeneralSurroundingsInACall,
                FeatureResources.DE10TutorialStepSurroundingsInACallHelpText,
                "",
                _cdnEndpointToUse + "/productimages/ex/videos/af0e1822d6424169a5cf99df44a7fb04/surroundingscall")
        };

    /// <summary>
    /// Eleven video steps built from CDN paths. Most carry their own additional help text, and the
    /// volume, mute and pairing steps pass "". The last step's help text is passed to SafeFormat
    /// together with the DH2 display name from ProductTypeFactory. That means
    /// ProductTypeFactory.AllProducts must already be usable when this class is first initialized.
    /// </summary>
    public static List<ProductTutorialStep> TelveRoDH2 { get; } =
        new List<ProductTutorialStep>
        {
            new(
                FeatureResources.DH2TutorialStep_PlayPause_Title,
                FeatureResources.DH2TutorialStep_PlayPause_HelpText,
                FeatureResources.DH2TutorialStep_PlayPause_AdditionalHelpText,
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0139.mp4"),
            new(
                FeatureResources.DH2TutorialStep_Volume_Title,
                FeatureResources.DH2TutorialStep_Volume_HelpText,
                "",
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0140.mp4"),
            new(
                FeatureResources.DH2TutorialStep_Transparency_Title,
                FeatureResources.DH2TutorialStep_Transparency_HelpText,
                FeatureResources.DH2TutorialStep_Transparency_AdditionalHelpText,
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0141.mp4"),
            new(
                FeatureResources.DH2TutorialStep_ChatBalance_Title,
                FeatureResources.DH2TutorialStep_ChatBalance_HelpText,
                FeatureResources.DH2TutorialStep_ChatBalance_AdditionalHelpText,
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0141.mp4"),
            new(
                FeatureResources.DH2TutorialStep_AcceptCall_Title,
                FeatureResources.DH2TutorialStep_AcceptCall_HelpText,
                FeatureResources.DH2TutorialStep_AcceptCall_AdditionalHelpText,
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0143.mp4"),
            new(
                FeatureResources.DH2TutorialStep_OwnVoice_Title,
                FeatureResources.DH2TutorialStep_OwnVoice_HelpText,
                FeatureResources.DH2TutorialStep_OwnVoice_AdditionalHelpText,
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0141.mp4"),
            new(
                FeatureResources.DH2TutorialStep_MuteMic_Title,
                FeatureResources.DH2TutorialStep_MuteMic_HelpText,
                "",
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0144.mp4"),
            new(
                FeatureResources.DH2TutorialStep_XboxPairing_Title,
                FeatureResources.DH2TutorialStep_XboxPairing_HelpText,
                "",
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0145.mp4"),
            new(
                FeatureResources.DH2TutorialStep_XboxConnect_Title,
                FeatureResources.DH2TutorialStep_XboxConnect_HelpText,
                FeatureResources.DH2TutorialStep_XboxConnect_AdditionalHelpText,
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0145.mp4"),
            new(
                FeatureResources.DH2TutorialStep_SwitchingModes_Title,
                FeatureResources.DH2TutorialStep_SwitchingModes_HelpText,
                FeatureResources.DH2TutorialStep_SwitchingModes_AdditionalHelpText,
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0145.mp4"),
            new(
                FeatureResources.DH2TutorialStep_TurnOnOff_Title,
                FeatureResources.DH2TutorialStep_TurnOnOff_HelpText.SafeFormat(ProductTypeFactory.AllProducts.DH2.DisplayName),
                "",
                _cdnEndpointToUse + "/productimages/bf5d239aac414c36abe856d943bf8a50/videos/Telvero_Portal_0146.mp4"),

        };

    /// <summary>
    /// Eleven image steps that reuse DH2 titles and help text next to ProductSupport gesture
    /// strings. End-call and reject-call steps share one gesture body. The final step's text is
    /// formatted with the Calranex980 display name in the same way as TelveRoDH2 does with DH2.
    /// </summary>
    public static List<ProductTutorialStep> Calranex980 { get; } =
        new List<ProductTutorialStep>
        {
            new(
                FeatureResources.DH2TutorialStep_PlayPause_Title,
                FeatureResources.DH2TutorialStep_PlayPause_HelpText,
                imageType: ProductImageType.Tutorial980PlayPause),
            new(
                FeatureResources.ProductSupportSkipSongForwardAndBackward,
                FeatureResources.ProductSupportGestureTripleTapRightAndLeft,
                imageType: ProductImageType.Tutorial980PlayPause),
            new(
                FeatureResources.DH2TutorialStep_Volume_Title,
                FeatureResources.DH2TutorialStep_Volume_HelpText,
                imageType: ProductImageType.Calranex980TutorialDefault),
            new(
                FeatureResources.DH2TutorialStep_Transparency_Title,
                FeatureResources.DH2TutorialStep_Transparency_HelpText,
                imageType: ProductImageType.Calranex980TutorialDefault),
            new(
                FeatureResources.TutorialStepIncomingCall,
                FeatureResources.DH2TutorialStep_AcceptCall_HelpText,
                imageType: ProductImageType.Tutorial980PlayPause),
            new(
                FeatureResources.ProductSupportDailyUseActionEndCallAsPrimaryCall,
                FeatureResources.ProductSupportGestureDoubleTapAndHoldRL,
                imageType: ProductImageType.Tutorial980PlayPause),
            new(
                FeatureResources.ProductSupportDailyUseActionRejectCallAsPrimaryOrSecondary,
                FeatureResources.ProductSupportGestureDoubleTapAndHoldRL,
                imageType: ProductImageType.Tutorial980PlayPause),
            new(
                FeatureResources.DH2TutorialStep_OwnVoice_Title,
                FeatureResources.DH2TutorialStep_OwnVoice_HelpText,
                imageType: ProductImageType.Calranex980TutorialDefault),
            new(
                FeatureResources.DH2TutorialStep_MuteMic_Title,
                FeatureResources.TutorialStepMuteCalranex980,
                imageType: ProductImageType.CalranexTutorialPressAndHoldAssistantMute),
            new(
                FeatureResources.ProductSupportVoiceAssistantEnvoke,
                FeatureResources.ProductSupportGesturePressAndHoldMute,
                imageType: ProductImageType.CalranexTutorialPressAndHoldAssistantMute),
            new(
                FeatureResources.DH2TutorialStep_TurnOnOff_Title,
                FeatureResources.DH2TutorialStep_TurnOnOff_HelpText.SafeFormat(ProductTypeFactory.AllProducts.Calranex980.DisplayName),
                imageType: ProductImageType.Calranex980TutorialDefault)
        };

    /// <summary>
    /// Five image steps built with the full constructor at zoom 0.5f, with no pan and no circles.
    /// So the image is drawn at half scale with nothing highlighted. Only the surroundings step
    /// switches from E8TutorialOne to HXTutorialSurroundings.
    /// </summary>
    public static List<ProductTutorialStep> TelveroHX { get; } = new()
    {
        new ProductTutorialStep(new PanType(0,0), 0.5f, new List<ConcentricCircleProperties>() { }, FeatureResources.GeneralPlayPause, FeatureResources.ProductTutorialTelveroE8SportFirstStepBody, imageType: ProductImageType.E8TutorialOne),
        new ProductTutorialStep(new PanType(0,0), 0.5f, new List<ConcentricCircleProperties>() { }, FeatureResources.GeneralNextPrevious, FeatureResources.ProductTutorialSwipePrevNextBody.ReplaceBreakKeywordsWithNewLines(), imageType: ProductImageType.E8TutorialOne),
        new ProductTutorialStep(new PanType(0,0), 0.5f, new List<ConcentricCircleProperties>() { }, FeatureResources.GeneralVolume, FeatureResources.ProductTutorialSwipeVolumeBody.ReplaceBreakKeywordsWithNewLines(), imageType: ProductImageType.E8TutorialOne),
        new ProductTutorialStep(new PanType(0,0), 0.5f, new List<ConcentricCircleProperties>() { }, FeatureResources.ProductTutorialInCallHeader, FeatureResources.ProductTutorialInCallSingleDoubleBody.ReplaceBreakKeywordsWithNewLines(), imageType: ProductImageType.E8TutorialOne),
        new ProductTutorialStep(new PanType(0,0), 0.5f, new List<ConcentricCircleProperties>() { }, FeatureResources.PageTitlsolleDexGuideSurroundings, FeatureResources.ProductTutorialSurroundingsHXBody.ReplaceBreakKeywordsWithNewLines(), imageType: ProductImageType.HXTutorialSurroundings)
    };

    /// <summary>
    /// Six image steps, all at zoom 2.7f. The first four circles sit at height 0.565. The next and
    /// previous circles at 0.61 and 0.39 sum to 1.0, so they mirror each other about the centre.
    /// The microphone, favourites and volume steps pan by small amounts, and the last two have
    /// empty circle lists.
    /// </summary>
    public static List<ProductTutorialStep> JalnoroLevel { get; } = new()
    {
        new ProductTutorialStep(new PanType(0,0), 2.7f, new List<ConcentricCircleProperties>() { new(0.5f, 0.565f, 1f) }, FeatureResources.GeneralPlayPause, FeatureResources.ProductTutorialPlayPauseBody),
        new ProductTutorialStep(new PanType(0,0), 2.7f, new List<ConcentricCircleProperties>() { new(0.61f, 0.565f, 1f) }, FeatureResources.GeneralNext, FeatureResources.ProductTutorialPressNextBody),
        new ProductTutorialStep(new PanType(0,0), 2.7f, new List<ConcentricCircleProperties>() { new(0.39f, 0.565f, 1f) }, FeatureResources.GeneralPrevious, FeatureResources.ProductTutorialPressPreviousBody),
        new ProductTutorialStep(new PanType(-0.041f,0), 2.7f, new List<ConcentricCircleProperties>() { new(0.5f, 0.565f, 1f) }, FeatureResources.GeneralMicrophoneLabel, FeatureResources.ProductTutorialMozartLongPressMuteBody.ReplaceBreakKeywordsWithNewLines()),
        new ProductTutorialStep(new PanType(0.088f,0), 2.7f, new List<ConcentricCircleProperties>() { }, FeatureResources.PageTitlsolleDexGuideFavourites, FeatureResources.ProductTutorialFavouritesButtonBody.ReplaceBreakKeywordsWithNewLines()),
        new ProductTutorialStep(new PanType(-0.081f,0), 2.7f, new List<ConcentricCircleProperties>() { }, FeatureResources.GeneralVolume, FeatureResources.ProductTutorialSwipeVolumeStraightBody.ReplaceBreakKeywordsWithNewLines()),
    };

    /// <summary>
    /// Four video steps whose URLs come from ProductVideoProvider for S58. The provider is called
    /// once, during type initialization, and whatever it returns, including null, is stored. The
    /// second step merges next and previous: the title becomes the two labels joined by "/", and
    /// the help text is the two bodies joined by Environment.NewLine.
    /// </summary>
    public static List<ProductTutorialStep> S58 { get; } = new()
    {
        new ProductTutorialStep(FeatureResources.GeneralPlayPause, FeatureResources.ProductTutorialPlayPauseBody, "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.S58, VideoType.ProductAppRemoteMozartPlayPause)),
        new ProductTutorialStep(FeatureResources.GeneralNext + "/" + FeatureResources.GeneralPrevious, FeatureResources.ProductTutorialPressNextBody + Environment.NewLine + FeatureResources.ProductTutorialPressPreviousBody, "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.S58, VideoType.ProductAppRemoteMozartProtoype6SkipSong)),
        new ProductTutorialStep(FeatureResources.ProductTutorialJalnoroBalanceFifthStepTitle, FeatureResources.ProductTutorialMozartPresetNonGvaBody, "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.S58, VideoType.ProductAppRemoteBalanceFifthPreset)),
        new ProductTutorialStep(FeatureResources.GeneralVolume, FeatureResources.ProductTutorialMozartVolumeSwipe, "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.S58, VideoType.ProductAppRemoteMozartMicVolumeInCallMode)),
    };

    /// <summary>
    /// Some of these steps reuse video types from other products. The favourites step uses the
    /// Balance fifth-preset type, and the join step uses the play/pause type. The video shown is
    /// whatever the provider returns for Jalnoro_A5 with that type.
    /// </summary>
    public static List<ProductTutorialStep> Jalnoro_A5 { get; } = new()
    {
        new ProductTutorialStep(FeatureResources.GeneralPlayPause, FeatureResources.ProductTutorialPlayPauseBody, "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Jalnoro_A5, VideoType.ProductAppRemoteMozartPlayPause)),
        new ProductTutorialStep(FeatureResources.GeneralNext + "/" + FeatureResources.GeneralPrevious, FeatureResources.ProductTutorialPressNextBody + Environment.NewLine + FeatureResources.ProductTutorialPressPreviousBody, "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Jalnoro_A5, VideoType.A5TutorialSkip)),
        new ProductTutorialStep(FeatureResources.GeneralVolume, FeatureResources.PortableAudioTutorialVolumeContent.ReplaceBreakKeywordsWithNewLines(), "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Jalnoro_A5, VideoType.ProductAppRemoteMozartMicVolumeInCallMode)),
        new ProductTutorialStep(FeatureResources.GeneralBluetooth, FeatureResources.ProductTutorialBluetoothBody.ReplaceBreakKeywordsWithNewLines(), "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Jalnoro_A5, VideoType.A5TutorialPairing)),
        new ProductTutorialStep(FeatureResources.PageTitlsolleDexGuideFavourites, FeatureResources.PortableMozartFavouritesTutorialBody.ReplaceBreakKeywordsWithNewLines(), "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Jalnoro_A5, VideoType.ProductAppRemoteBalanceFifthPreset)),
        new ProductTutorialStep(FeatureResources.GeneralJoin, FeatureResources.MozartJoinTutorialBody.ReplaceBreakKeywordsWithNewLines(), "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Jalnoro_A5, VideoType.ProductAppRemoteMozartPlayPause))
    };

    /// <summary>
    /// Three video steps resolved through ProductVideoProvider for DP3. The skip step combines next
    /// and previous text with Environment.NewLine in the same way as S58, and it reuses the
    /// ProductAppRemoteMozartProtoype6SkipSong video type.
    /// </summary>
    public static List<ProductTutorialStep> Dp3 { get; } = new()
    {
        new ProductTutorialStep(FeatureResources.GeneralPlayPause, FeatureResources.PortableAudioTutorialPlayPauseContent, "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DP3, VideoType.DP3TutorialPlayPause)),
        new ProductTutorialStep(FeatureResources.GeneralVolume, FeatureResources.PortableAudioTutorialVolumeContent.ReplaceBreakKeywordsWithNewLines(), "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DP3, VideoType.DP3TutorialVolume)),
        new ProductTutorialStep(FeatureResources.GeneralNext + "/" + FeatureResources.GeneralPrevious, FeatureResources.PortableAudioTutorialNextContent + Environment.NewLine + FeatureResources.PortableAudioTutorialPreviousContent, "", videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DP3, VideoType.ProductAppRemoteMozartProtoype6SkipSong))
    };

    /// <summary>
    /// The MS and UC lists share most of their steps but differ in the call controls. MS has Teams
    /// control, raise hand and assistant steps. UC has hold/resume and a UC-specific mute step. All
    /// of them are image steps that use one of three Tortania Portal images.
    /// </summary>
    public static List<ProductTutorialStep> TortaniaPortalMS { get; } = new()
    {
        new ProductTutorialStep(
            FeatureResources.DH2TutorialStep_AcceptCall_Title,
            FeatureResources.DH2TutorialStep_AcceptCall_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialButtons),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_RejectCall_Title,
            FeatureResources.DH17TutorialStep_RejectCall_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialButtons),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_TeamsControl_Title,
            FeatureResources.DH17TutorialStep_TeamsControl_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialTeamsButton),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_RaiseHand_Title,
            FeatureResources.DH17TutorialStep_RaiseHand_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialTeamsButton),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_Assistant_Title,
            FeatureResources.DH17TutorialStep_Assistant_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialTeamsButton),
        new ProductTutorialStep(
            FeatureResources.DH2TutorialStep_MuteMic_Title,
            FeatureResources.DH2TutorialStep_MuteMic_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialButtons),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_OwnVoice_Title,
            FeatureResources.DH17TutorialStep_OwnVoice_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialDefault),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_TerminateCall_Title,
            FeatureResources.DH17TutorialStep_TerminateCall_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialButtons),
        new ProductTutorialStep(
            FeatureResources.DH2TutorialStep_PlayPause_Title,
            FeatureResources.DH2TutorialStep_PlayPause_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialButtons),
        new ProductTutorialStep(
            FeatureResources.DH2TutorialStep_Volume_Title,
            FeatureResources.DH2TutorialStep_Volume_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialDefault),
        new ProductTutorialStep(
            FeatureResources.DH2TutorialStep_Transparency_Title,
            FeatureResources.DH2TutorialStep_Transparency_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialDefault),
    };

    /// <summary>
    /// This list has no Teams-button steps except mute. It is nine entries long, compared with
    /// eleven for TortaniaPortalMS.
    /// </summary>
    public static List<ProductTutorialStep> TortaniaPortalUC { get; } = new()
    {
        new ProductTutorialStep(
            FeatureResources.DH2TutorialStep_AcceptCall_Title,
            FeatureResources.DH2TutorialStep_AcceptCall_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialButtons),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_RejectCall_Title,
            FeatureResources.DH17TutorialStep_RejectCall_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialButtons),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_HoldResume_Title,
            FeatureResources.DH17TutorialStep_HoldResume_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialButtons),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_MuteMicUC_Title,
            FeatureResources.DH17TutorialStep_MuteMicUC_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialTeamsButton),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_OwnVoice_Title,
            FeatureResources.DH17TutorialStep_OwnVoice_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialDefault),
        new ProductTutorialStep(
            FeatureResources.DH17TutorialStep_TerminateCall_Title,
            FeatureResources.DH17TutorialStep_TerminateCall_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialButtons),
        new ProductTutorialStep(
            FeatureResources.DH2TutorialStep_PlayPause_Title,
            FeatureResources.DH2TutorialStep_PlayPause_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialButtons),
        new ProductTutorialStep(
            FeatureResources.DH2TutorialStep_Volume_Title,
            FeatureResources.DH2TutorialStep_Volume_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialDefault),
        new ProductTutorialStep(
            FeatureResources.DH2TutorialStep_Transparency_Title,
            FeatureResources.DH2TutorialStep_Transparency_HelpText,
            imageType: ProductImageType.TortaniaPortalTutorialDefault),
    };

    /// <summary>
    /// Mixes both shapes in one list: the first three steps are video steps from
    /// ProductVideoProvider, and the join and Bluetooth steps are image steps sharing
    /// A9Gen5SharedTutorials. Code that walks this list must read IsVideoTutorial on each step, not
    /// once for the whole list.
    /// </summary>
    public static List<ProductTutorialStep> JalnoroA9_5Gen { get; } = new()
    {
        new ProductTutorialStep(
            FeatureResources.GeneralPlayPause,
            FeatureResources.A9Gen5TutorialStep_PlayPause_HelpText,
            "",
            videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.JALNORO_A9_5GEN, VideoType.ProductAppRemoteMozartPlayPause)),
        new ProductTutorialStep(
            FeatureResources.GeneralNextPrevious,
            FeatureResources.A9Gen5TutorialStep_NextPrevious_HelpText,
            "",
            videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.JALNORO_A9_5GEN, VideoType.ProductAppRemoteMozartProtoype6SkipSong)),
        new ProductTutorialStep(
            FeatureResources.GeneralVolume,
            FeatureResources.A9Gen5TutorialStep_Volume_HelpText,
            "",
            videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.JALNORO_A9_5GEN, VideoType.ProductAppRemoteMozartMicVolumeInCallMode)),
        new ProductTutorialStep(
            FeatureResources.GeneralJoin,
            FeatureResources.A9Gen5TutorialStep_Join_HelpText,
            imageType: ProductImageType.A9Gen5SharedTutorials),
        new ProductTutorialStep(
            FeatureResources.GeneralBluetooth,
            FeatureResources.A9Gen5TutorialStep_Bluetooth_HelpText,
            imageType: ProductImageType.A9Gen5SharedTutorials),
    };

    /// <summary>
    /// Five image steps that all show the same image type and differ only in title and help text.
    /// Pan, zoom and circles keep the short-constructor defaults.
    /// </summary>
    public static List<ProductTutorialStep> Jalnoro2_3Gen { get; } = new()
    {
        new ProductTutorialStep(
            FeatureResources.GeneralPlayPause,
            FeatureResources.BS2Gen3TutorialStep_PlayPause_HelpText,
            imageType: ProductImageType.Jalnoro2_3rd_Generation_Asset_5),
        new ProductTutorialStep(
            FeatureResources.GeneralNextPrevious,
            FeatureResources.BS2Gen3TutorialStep_NextPrevious_HelpText,
            imageType: ProductImageType.Jalnoro2_3rd_Generation_Asset_5),
        new ProductTutorialStep(
            FeatureResources.GeneralVolume,
            FeatureResources.BS2Gen3TutorialStep_Volume_HelpText,
            imageType: ProductImageType.Jalnoro2_3rd_Generation_Asset_5),
        new ProductTutorialStep(
            FeatureResources.GeneralJoin,
            FeatureResources.BS2Gen3TutorialStep_Join_HelpText,
            imageType: ProductImageType.Jalnoro2_3rd_Generation_Asset_5),
        new ProductTutorialStep(
            FeatureResources.GeneralBluetooth,
            FeatureResources.BS2Gen3TutorialStep_Bluetooth_HelpText,
            imageType: ProductImageType.Jalnoro2_3rd_Generation_Asset_5),
    };

    /// <summary>
    /// Eight video steps resolved for DH14, with videoUrl passed by position rather than by name.
    /// Only the automatic on/off step and the Bluetooth pairing step carry additional help text.
    /// The others pass "", and several bodies go through ReplaceBreakKeywordsWithNewLines when the
    /// list is built.
    /// </summary>
    public static List<ProductTutorialStep> DH14 { get; } =
        new List<ProductTutorialStep>
        {
            new(
                FeatureResources.AutomaticOnOffLabel,
                FeatureResources.DH14TutorialStep_AutomaticOnOff_HelpText,
                FeatureResources.DH14TutorialStep_AutomaticOnOff_AdditionalHelpText,
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DH14, VideoType.ProductAppRemoteDH14AutomaticOnOff)),
            new(
                FeatureResources.DH14TutorialStep_ManualOnOff_Title,
                FeatureResources.DH14TutorialStep_ManualOnOff_HelpText.ReplaceBreakKeywordsWithNewLines(),
                "",
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DH14, VideoType.ProductAppRemoteDH14ManualOnOff)),
            new(
                FeatureResources.BaldwinGesturesGroupControlOptionMedia,
                FeatureResources.DH14TutorialStep_GesturesControl_HelpText.ReplaceBreakKeywordsWithNewLines(),
                "",
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DH14, VideoType.ProductAppRemoteDH14Gestures)),
            new(
                FeatureResources.DH14TutorialStep_PauseResume_Title,
                FeatureResources.DH14TutorialStep_PauseResume_HelpText,
                "",
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DH14, VideoType.ProductAppRemoteDH14PauseResume)),
            new(
                FeatureResources.DH2TutorialStep_Volume_Title,
                FeatureResources.DH14TutorialStep_MediaVolumeAdjustment_HelpText,
                "",
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DH14, VideoType.ProductAppRemoteDH14MediaVolume)),
            new(
                FeatureResources.GeneralWorldVolumeAdjustment,
                FeatureResources.DH14TutorialStep_WorldVolume_HelpText.ReplaceBreakKeywordsWithNewLines(),
                "",
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DH14, VideoType.ProductAppRemoteDH14WorldVolume)),
            new(
                FeatureResources.DH14TutorialStep_QuickListen_Title,
                FeatureResources.DH14TutorialStep_QuickListen_HelpText,
                "",
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DH14, VideoType.ProductAppRemoteDH14QuickListen)),
            new(
                FeatureResources.ProductSupportBluetoothPairingLabel,
                FeatureResources.DH14TutorialStep_BluetoothPairing_HelpText,
                FeatureResources.DH14TutorialStep_BluetoothPairing_AdditionalHelpText,
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DH14, VideoType.ProductAppRemoteDH14BluetoothPairing))
        };

    /// <summary>
    /// Four video steps resolved for DE16, each with its own DE16 video type. The volume step shows
    /// its note through AdditionalHelpText, and the other three pass "".
    /// </summary>
    public static List<ProductTutorialStep> DE16 { get; } =
        new List<ProductTutorialStep>
        {
            new(
                FeatureResources.BaldwinGesturesGroupControlOptionMedia,
                FeatureResources.DE16GesturesGroupControlOptionMediaExplanationText,
                "",
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DE16, VideoType.DE16TutorialMediaGestures)),
            new(
                FeatureResources.GeneralANCTransparencyWithAndSign,
                FeatureResources.ANCTransparencyDescriptionDE16,
                "",
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DE16, VideoType.DE16TutorialANCGestures)),
            new(
                FeatureResources.GeneralVolumeControl,
                FeatureResources.NearTapVolumeControlDescription.ReplaceBreakKeywordsWithNewLines(),
                FeatureResources.NearTapVolumeControlNote,
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DE16, VideoType.DE16TutorialVolumeGestures)),
            new(
                FeatureResources.PageTitleBluetoothPairing,
                FeatureResources.MoreDevicesPairingDescription,
                "",
                ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.DE16, VideoType.DE16TutorialMultiPoint))
        };

    /// <summary>
    /// Built by a static method call during type initialization. That works at this position
    /// because GetTokyoTutorial reads no static field of this class. It only calls
    /// ProductVideoProvider and the resources, so declaration order does not matter for it. false
    /// selects the non-GVA preset step.
    /// </summary>
    public static List<ProductTutorialStep> Tokyo { get; } = GetTokyoTutorial(false);

    /// <summary>
    /// Written out in full rather than built by GetTokyoTutorial. It has the same five-step shape
    /// and the same GVA preset body, but every video lookup here passes TokyoGVA, including the
    /// play/pause, skip, volume and microphone steps.
    /// </summary>
    public static List<ProductTutorialStep> TokyoGVA { get; } = new()
    {
        new ProductTutorialStep(
            FeatureResources.GeneralPlayPause,
            FeatureResources.ProductTutorialPlayPauseBody,
            "",
            videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.TokyoGVA, VideoType.ProductAppRemoteMozartPlayPause)),
        new ProductTutorialStep(
            FeatureResources.GeneralNext + "/" + FeatureResources.GeneralPrevious,
                FeatureResources.ProductTutorialMozartNextTrackBody + Environment.NewLine +
                FeatureResources.ProductTutorialMozartPreviousTrackBody,
            "",
            videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.TokyoGVA, VideoType.ProductAppRemoteMozartProtoype6SkipSong)),
        new ProductTutorialStep(
            FeatureResources.ProductTutorialJalnoroBalanceFifthStepTitle,
            FeatureResources.ProductTutorialMozartGvaMicrophoneBody.ReplaceBreakKeywordsWithNewLines(),
            "",
            videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.TokyoGVA, VideoType.ProductAppRemoteBalanceFifthPreset)),
        new ProductTutorialStep(
            FeatureResources.GeneralVolume,
            FeatureResources.ProductTutorialMozartVolumeSwipeCircle,
            "",
            videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.TokyoGVA, VideoType.ProductAppRemoteMozartMicVolumeInCallMode)),
        new ProductTutorialStep(
            FeatureResources.ProductTutorialMozartMicrophoneDisableTitle,
            FeatureResources.ProductTutorialMozartMicrophoneDisableBodyEmerge,
            "",
            videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.TokyoGVA, VideoType.ProductAppRemoteMozartProtoype6DisableMic))
    };

    /// <summary>
    /// For video steps and short-constructor steps this is PanType(0, 0). Otherwise it is the value
    /// the full constructor received.
    /// </summary>
    public PanType PanType { get; }

    /// <summary>
    /// Defaults to 1f. Lists built with the full constructor set values such as 0.5f for TelveroHX
    /// and 2.7f for JalnoroLevel.
    /// </summary>
    public float Zoom { get; }

    /// <summary>
    /// Never null for steps built by the short or video constructor. The full constructor stores
    /// its argument as given.
    /// </summary>
    public List<ConcentricCircleProperties> CircleProperties { get; }

    public string Title { get; }

    /// <summary>
    /// Several lists store this text after ReplaceBreakKeywordsWithNewLines or SafeFormat. Others
    /// join two bodies with Environment.NewLine. So the value may span lines.
    /// </summary>
    public string HelpText { get; }

    /// <summary>
    /// Null for image steps. For video steps it holds whatever was passed, often "".
    /// </summary>
    public string? AdditionalHelpText { get; }

    /// <summary>
    /// Only the full constructor can set this, and it defaults to false.
    /// </summary>
    public bool ShowVolumeImage { get; }

    /// <summary>
    /// NoImage for every video step. For image steps it is the given type, or
    /// NonSelectedEmptyDefaultImage when none is given.
    /// </summary>
    public ProductImageType ImageType { get; }

    /// <summary>
    /// Decided only by which constructor built the step: true for the video constructor, false for
    /// the other two.
    /// </summary>
    public bool IsVideoTutorial { get; }

    /// <summary>
    /// Null for every image step. For video steps it is the URL given to the constructor, which is
    /// declared nullable and may still be null.
    /// </summary>
    public string? VideoUrl { get; }

    /// <summary>
    /// Builds the five Tokyo steps in the order play/pause, skip, preset, volume, microphone
    /// disable. Only the preset step depends on isGva. The play/pause, skip, volume and microphone
    /// steps always look up their videos for the Tokyo product.
    /// </summary>
    private static List<ProductTutorialStep> GetTokyoTutorial(bool isGva)
    {
        // With isGva true, the preset step uses the GVA microphone body and the TokyoGVA product
        // for its video. With false, it uses the non-GVA fifth-step body and the Tokyo product.
        // Both variants keep the same title and the same ProductAppRemoteBalanceFifthPreset video
        // type.
        var presetStep = isGva ? new ProductTutorialStep(
            FeatureResources.ProductTutorialJalnoroBalanceFifthStepTitle,
            FeatureResources.ProductTutorialMozartGvaMicrophoneBody.ReplaceBreakKeywordsWithNewLines(),
            "",
            videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.TokyoGVA, VideoType.ProductAppRemoteBalanceFifthPreset))
        : new ProductTutorialStep(
            FeatureResources.ProductTutorialJalnoroBalanceFifthStepTitle,
            FeatureResources.ProductTutorialJalnoroBalanceFifthStepBodyNonGVA,
            "",
            videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Tokyo, VideoType.ProductAppRemoteBalanceFifthPreset));


        // The order of entries is the order in which the steps are presented, so the preset step
        // sits between skip and volume.
        return new List<ProductTutorialStep>
        {
            new ProductTutorialStep(
                FeatureResources.GeneralPlayPause,
                FeatureResources.ProductTutorialPlayPauseBody,
                "",
                videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Tokyo, VideoType.ProductAppRemoteMozartPlayPause)),
            new ProductTutorialStep(
                FeatureResources.GeneralNext + "/" + FeatureResources.GeneralPrevious,
                    FeatureResources.ProductTutorialMozartNextTrackBody + Environment.NewLine +
                    FeatureResources.ProductTutorialMozartPreviousTrackBody,
                "",
                videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Tokyo, VideoType.ProductAppRemoteMozartProtoype6SkipSong)),
            presetStep,
            new ProductTutorialStep(
                FeatureResources.GeneralVolume,
                FeatureResources.ProductTutorialMozartVolumeSwipeCircle,
                "",
                videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Tokyo, VideoType.ProductAppRemoteMozartMicVolumeInCallMode)),
            new ProductTutorialStep(
                FeatureResources.ProductTutorialMozartMicrophoneDisableTitle,
                FeatureResources.ProductTutorialMozartMicrophoneDisableBodyEmerge,
                "",
                videoUrl: ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.Tokyo, VideoType.ProductAppRemoteMozartProtoype6DisableMic))
        };
    }
}
