/*
 * Builds the per-product support topic lists as static, get-only List<ProductGuide> properties,
 * each filled once by a collection initializer when ProductGuide's static initialization runs. An
 * entry is one of three things: a bare ProductGuide made from a title resource, a ProductGuideType
 * and a SupportCategory; the result of a shared helper such as GettingStartedA9 or FAQ; or a
 * ProductGuide whose object initializer adds body text, tables, header rows, images, videos,
 * circles or links. Resource strings, display names and ProductGuideInformation tables are read at
 * that moment and stored in the entries. The lists are mutable, so any caller change is seen by
 * every later reader.
 */
using System.Collections.Generic;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.ProductGuide;
using OneApp.Core.Models.ProductGuideTutorial;
using OneApp.Core.StaticStrings;
using OneApp.Strings;
using OneApp.Core.Extensions;

namespace OneApp.Application.Providers.ProductGuide
{
    public partial class ProductGuide
    {

        /// <summary>
        /// Six entries for the A9 voice variant. They are the getting-started, light, fabric and
        /// reset topics of TelveroA9, with VoiceControl and MuteMicrophone placed second and third.
        /// The helper methods run during static initialization, so an exception inside any of them
        /// surfaces as a TypeInitializationException on first use of ProductGuide, and it affects
        /// every list property, not only this one. The light-indicator topic is built inline with
        /// only its constructor arguments, so this entry holds nothing beyond its title, type and
        /// category. Its title is ProductSupportLightIndicator, the same resource the other A9
        /// lists use.
        /// </summary>
        public static List<ProductGuide> TelveroA9Gva { get; } = new()
            {
                GettingStartedA9(),
                VoiceControl(),
                MuteMicrophone(),
                new ProductGuide(FeatureResources.ProductSupportLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                ChangeA9Fabric(),
                FactoryResetA9()
            };

        /// <summary>
        /// Four entries: the TelveroA9Gva list without the voice-control and mute topics, in the
        /// same relative order. Each helper call here is a separate call from the ones in
        /// TelveroA9Gva. Whether the two lists share ProductGuide objects depends on what
        /// GettingStartedA9, ChangeA9Fabric and FactoryResetA9 return, so treat those entries as
        /// possibly shared before changing a property on one. For code that reads entries by
        /// position, inserting a topic between GettingStartedA9 and the light indicator shifts the
        /// index of every later entry. Enumerating the list sees the order written here.
        /// </summary>
        public static List<ProductGuide> TelveroA9 { get; } = new()
            {
                GettingStartedA9(),
                new ProductGuide(FeatureResources.ProductSupportLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                ChangeA9Fabric(),
                FactoryResetA9()
            };

        /// <summary>
        /// Same four entries as TelveroA9. Editing the shared helpers changes all A9 lists at once.
        /// </summary>
        public static List<ProductGuide> TelveroA9mk3mk4 { get; } = new()
            {
                GettingStartedA9(),
                new ProductGuide(FeatureResources.ProductSupportLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                ChangeA9Fabric(),
                FactoryResetA9()
            };

        /// <summary>
        /// Identical to TelveroA9mk3mk4 despite the suffix: the voice-control and mute entries are
        /// not included here.
        /// </summary>
        public static List<ProductGuide> TelveroA9mk3mk4GVA { get; } = new()
            {
                GettingStartedA9(),
                new ProductGuide(FeatureResources.ProductSupportLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                ChangeA9Fabric(),
                FactoryResetA9()
            };

        /// <summary>
        /// One entry: the light-indicator topic, built with only a title, a type and a category.
        /// The title comes from ProductSupportLightIndicator, while JalnoroStage, Paris, Newyork
        /// and S58 use PageTitlsolleDexGuideLightIndicator for the same ProductGuideType. As a
        /// result, the heading text can differ between products that share this topic type. A list
        /// with a single element is still an ordinary List&lt;ProductGuide&gt;: enumerating it
        /// yields one topic, Count is 1, and indexing at 1 or above throws
        /// ArgumentOutOfRangeException. Removing the entry leaves an empty list, not null, because
        /// the property always returns the instance built here.
        /// </summary>
        public static List<ProductGuide> JalnoRo1and2 { get; } = new()
            {
                new ProductGuide(FeatureResources.ProductSupportLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere)
            };
        /// <summary>
        /// Same single entry as JalnoRo1and2; the two lists are separate instances and can
        /// diverge.
        /// </summary>
        public static List<ProductGuide> JalnoRo1and2mk2 { get; } = new()
            {
                new ProductGuide(FeatureResources.ProductSupportLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere)
            };

        /// <summary>
        /// Three entries: VoiceControl and MuteMicrophone from the shared helpers, then the same
        /// inline light-indicator topic as JalnoRo1and2. This is the non-voice list with the two
        /// voice helpers put in front, the way TelveroA9Gva extends TelveroA9, except that no
        /// getting-started, fabric or reset topic is included. The helpers are called during type
        /// initialization, so changing the signature of VoiceControl or MuteMicrophone means
        /// updating every list that calls them. In this file those are TelveroA9Gva and both
        /// JalnoRo1and2 GVA lists. Their position ahead of the light indicator decides the order a
        /// consumer enumerates.
        /// </summary>
        public static List<ProductGuide> JalnoRo1and2GVA { get; } = new()
            {
                VoiceControl(),
                MuteMicrophone(),
                new ProductGuide(FeatureResources.ProductSupportLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere)
            };
        /// <summary>
        /// Same content as JalnoRo1and2GVA, kept as its own list.
        /// </summary>
        public static List<ProductGuide> JalnoRo1and2GVAmk2 { get; } = new()
            {
                VoiceControl(),
                MuteMicrophone(),
                new ProductGuide(FeatureResources.ProductSupportLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere)
            };

        /// <summary>
        /// Four fully described topics: daily use, cover removal, line-in and factory reset. The
        /// list is declared with an explicit new List&lt;ProductGuide&gt;, so each target-typed
        /// new(...) inside it builds a ProductGuide using the constructor that takes title, type
        /// and category, followed by the object initializer. The cover topic takes its constructor
        /// title from PageTitlsolleDexGuideFabric, while its type is RemoveCover and its header is
        /// ProductSupportRemoveEdgeCoversHeaderLabel. Only the daily-use topic sets an asset, a
        /// video. All four bodies pass through ReplaceBreakKeywordsWithNewLines when the list is
        /// built, and the converted string is what each entry keeps.
        /// </summary>
        public static List<ProductGuide> JalnoroEdge { get; } = new List<ProductGuide>
            {
                new(FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUseSpeaker, SupportCategory.DailyUse)
                {
                    // The constructor title is PageTitlsolleDexGuideDailyUse, while ContentTitle
                    // holds a separate header resource, so the entry carries two heading strings
                    // that can be translated independently. The body goes through
                    // ReplaceBreakKeywordsWithNewLines once, here, and only the result is stored.
                    // A resource value that changes after initialization does not reach this
                    // entry. The type is DailyUseSpeaker, the same type JalnoroStage and T38 use
                    // for their speaker daily-use topics. The video is the Edge-specific
                    // DailyUseJalnoroEdge, whereas those two lists reuse the shared DailyUseE8mk2
                    // video for the same kind of topic.
                    ContentTitle = FeatureResources.ProductSupportDailyUseHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportDailyUseJalnoRoEdgeBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.DailyUseJalnoroEdge
                },
                new(FeatureResources.PageTitlsolleDexGuideFabric, ProductGuideType.RemoveCover, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportRemoveEdgeCoversHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportRemoveEdgeCoversBodyLabel.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.PageTitlsolleDexGuideLineIn, ProductGuideType.LineIn, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportLineInHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportLineInEdgeBodyLabel.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportFactoryResetEdgeBodyLabel.ReplaceBreakKeywordsWithNewLines()
                },
            };

        /// <summary>
        /// Four topics for this E8 list: daily use with a control table, then three charging topics
        /// for case, USB-C and pad, each with its own E8mk2 video. The daily-use body is stored as
        /// the raw resource, while the three charging bodies go through
        /// ReplaceBreakKeywordsWithNewLines. A break keyword added to
        /// ProductSupportDailyUseE8mk2Body would therefore stay unconverted in this entry. The
        /// three charging topics are in SupportCategory.Anywhere and daily use is in DailyUse, so a
        /// grouping by category splits this list into one and three. The charging headline and body
        /// resources here are the generic, non-MKIII ones.
        /// </summary>
        public static List<ProductGuide> TelveroE8MKII { get; } = new()
            {
                new(FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUse, SupportCategory.DailyUse)
                {
                    // ContentTableList takes ProductGuideInformation.TelveroE8DailyList as it is
                    // when this initializer runs, so that member must already be usable during
                    // ProductGuide's static initialization. The entry stores a reference to
                    // whatever list that member returns. If the member hands out a shared list,
                    // later changes to it show up here; if it builds a new list on each access,
                    // this entry keeps its own. The video type DailyUseE8mk2 is reused by
                    // TelveroE8MKIII, TelveRoH9GVA, TelveRoH4MKII, JalnoroStage and T38, so
                    // renaming or removing that enum member affects all of those lists.
                    ContentTitle = FeatureResources.ProductSupportDailyUseHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportDailyUseE8mk2Body,
                    ContentTableList = ProductGuideInformation.TelveroE8DailyList,
                    AssetVideoType = VideoType.DailyUseE8mk2
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithCase, ProductGuideType.ChargingWithCase, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargingCaseHeadline,
                    ContentBody = FeatureResources.ProductSupportVideoChargingCaseBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.ChargingWithCaseE8mk2
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithUSBC, ProductGuideType.ChargingWithUSBC, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargeWithUsbHeadline,
                    ContentBody = FeatureResources.ProductSupportVideoChargeWithUsbBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.ChargingWithUSBCE8mk2
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithPad, ProductGuideType.ChargingWithPad, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargingPadHeadline,
                    ContentBody = FeatureResources.ProductSupportVideoChargingPadBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.ChargingWithPadE8mk2
                }
            };
        /// <summary>
        /// Seven topics: daily use, Bluetooth pairing, a bare tutorial entry, case and pad
        /// charging, factory reset, and transparency mode. Pairing sits in SupportCategory.DailyUse
        /// here, while TelveroE8Sport, TelveRoH9GVA and the DH2 lists put their pairing topic under
        /// Troubleshooting. The list reuses the E8mk2 videos for daily use and both charging topics
        /// but has a MKIII pairing video. Its case, pad, reset and transparency bodies are
        /// MKIII-specific resources, and only the charging and reset ones are converted.
        /// Transparency sets AssetImageType to ProductImageType.None explicitly and sets no video.
        /// </summary>
        public static List<ProductGuide> TelveroE8MKIII { get; } = new()
            {
                new(FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUse, SupportCategory.DailyUse)
                {
                    // The table comes from BeopayE8MKIIIDailyList (spelt as the member is named),
                    // which is shared with TelveroE8Sport.
                    ContentTitle = FeatureResources.ProductSupportDailyUseHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.BeopayE8MKIIIDailyList,
                    AssetVideoType = VideoType.DailyUseE8mk2
                },
                new(FeatureResources.PageTitlsolleDexGuideBluetoothPairing, ProductGuideType.BluetoothPairing, SupportCategory.DailyUse)
                {
                    ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                    ContentBody = FeatureResources.ProductSupportBluetoothPairingE8MKIIIBodyLabel,
                    AssetVideoType = VideoType.BluetoothPairingE8MKIII
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.PageTitlsolleDexGuideChargingWithCase, ProductGuideType.ChargingWithCase, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargingCaseHeadline,
                    ContentBody = FeatureResources.ProductSupportVideoChargingCaseE8MKIIIBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.ChargingWithCaseE8mk2
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithPad, ProductGuideType.ChargingWithPad, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargingPadHeadline,
                    ContentBody = FeatureResources.ProductSupportVideoChargingPadE8MKIIIBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.ChargingWithPadE8mk2
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportFactoryResetE8MKIIIBodyLabel.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.PageTitlsolleDexGuideTransparencyMode, ProductGuideType.TransparencyMode, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportTransparencyModeLabel,
                    ContentBody = FeatureResources.ProductSupportTransparencyE8MKIIIBodyLabel,
                    AssetImageType = ProductImageType.None,
                },
            };

        /// <summary>
        /// Seven topics: daily use, pairing, tutorial, case charging, pad charging, transparency
        /// and factory reset. Every entry here except the bare tutorial sets AssetImageType to a
        /// Sport-specific or shared image and no video, unlike the video-based E8 MKII and MKIII
        /// lists. Three of them, pairing, transparency and reset, add ImageCircleProperties on top
        /// of that image. The case-charging, transparency and reset topics reuse the E8 MKIII body
        /// resources. Pairing sits under SupportCategory.Troubleshooting and uses
        /// ProductSupportBluetoothPairingLabel as both its constructor title and its ContentTitle.
        /// Only the case, pad and reset bodies go through ReplaceBreakKeywordsWithNewLines.
        /// </summary>
        public static List<ProductGuide> TelveroE8Sport { get; } = new()
            {
                new(FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUseE8Sport, SupportCategory.DailyUse)
                {
                    // ContentTitle reuses the constructor's title resource,
                    // PageTitlsolleDexGuideDailyUse, where the MKII and MKIII lists use
                    // ProductSupportDailyUseHeaderLabel, so both headings read the same here. The
                    // type is DailyUseE8Sport rather than the DailyUse of the other E8 lists. The
                    // image E8SportDailyUse is also the base image for the pairing and reset
                    // topics below. Those two lay the same pair of ConcentricCircleProperties over
                    // it, and the pair's first arguments, 0.2973 and 0.7027, add up to 1, each set
                    // 0.2027 away from 0.5, with the other two arguments equal.
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideDailyUse,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.BeopayE8MKIIIDailyList,
                    AssetImageType = ProductImageType.E8SportDailyUse,
                },
                new(FeatureResources.ProductSupportBluetoothPairingLabel, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                    ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                    ContentBody = FeatureResources.ProductSupportBluetoothPairingE8MKIIIBodyLabel,
                    AssetImageType = ProductImageType.E8SportDailyUse,
                    ImageCircleProperties = new List<ConcentricCircleProperties>()
                    {
                        new ConcentricCircleProperties(0.2973f, 0.5f, 0.5f),
                        new ConcentricCircleProperties(0.7027f, 0.5f, 0.5f)
                    },
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.PageTitlsolleDexGuideChargingWithCase, ProductGuideType.Heat, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.PageTitlsolleDexGuideChargingWithCase,
                    ContentBody = FeatureResources.ProductSupportVideoChargingCaseE8MKIIIBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.E8SportCase,
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithPad, ProductGuideType.ChargingWithPadOption2, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.PageTitlsolleDexGuideChargingWithPad,
                    ContentBody = FeatureResources.ProductSupportImageChargingPadE8SportBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.TransparentChargingPad,
                },
                new(FeatureResources.PageTitlsolleDexGuideTransparencyMode, ProductGuideType.TutorialMute, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportTransparencyModeLabel,
                    ContentBody = FeatureResources.ProductSupportTransparencyE8MKIIIBodyLabel,
                    AssetImageType = ProductImageType.E8SportTransparancyMode,
                    ImageCircleProperties = new List<ConcentricCircleProperties>()
                    {
                        new ConcentricCircleProperties(0.5f, 0.5f, 0.65f, 1)
                    }
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportFactoryResetHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportFactoryResetE8MKIIIBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.E8SportDailyUse,
                    ImageCircleProperties = new List<ConcentricCircleProperties>()
                    {
                        new ConcentricCircleProperties(0.2973f, 0.5f, 0.5f),
                        new ConcentricCircleProperties(0.7027f, 0.5f, 0.5f)
                    },
                },
            };

        /// <summary>
        /// Six topics for the H9 voice variant: daily use with a control table, the shared
        /// voice-assistant video helper in second place, USB-C charging, Bluetooth pairing, ANC and
        /// transparency. Apart from the helper's entry, every topic sets a video; pairing also sets
        /// AssetImageType to None next to its video. None of the bodies here goes through
        /// ReplaceBreakKeywordsWithNewLines, so each is stored exactly as the resource returns it.
        /// Pairing takes PageTitleBluetoothPairing as its constructor title and sits under
        /// Troubleshooting with type BluetoothPairingE8Sport. ANC and transparency are the only
        /// lists' users of the H9 videos in this file.
        /// </summary>
        public static List<ProductGuide> TelveRoH9GVA { get; } = new()
            {
                new(FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUse, SupportCategory.DailyUse)
                {
                    // Daily use takes the H9 body and ProductGuideInformation.TelveroH9DailyList
                    // but keeps the E8mk2 daily-use video, the same video as the E8
                    // second-generation entry. The voice-assistant helper that follows is called
                    // while this initializer runs, so anything it reads must also be ready during
                    // static initialization. ContentTitle is the shared daily-use header, so only
                    // the body and the table set this topic apart from the other headphone
                    // daily-use entries. If TelveroH9DailyList returns a list that other code
                    // modifies later, the modified rows are what this entry exposes, because only
                    // the reference is stored.
                    ContentTitle = FeatureResources.ProductSupportDailyUseHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportDailyUseH9BodyLabel,
                    ContentTableList = ProductGuideInformation.TelveroH9DailyList,
                    AssetVideoType = VideoType.DailyUseE8mk2
                },
                GoogleVoiceAssistantVideo(),
                new(FeatureResources.PageTitlsolleDexGuideChargingWithUSBC, ProductGuideType.ChargingWithUSBC, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportChargingLabel,
                    ContentBody = FeatureResources.ProductSupportChargingH9BodyLabel,
                    AssetVideoType = VideoType.ChargingWithUSBCE8mk2
                },
                new(FeatureResources.PageTitleBluetoothPairing, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                    ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                    ContentBody = FeatureResources.ProductSupportBluetoothPairingH9BodyLabel,
                    AssetImageType = ProductImageType.None,
                    AssetVideoType = VideoType.BluetoothPairingE8MKIII
                },
                new(FeatureResources.PageTitlsolleDexGuideANC, ProductGuideType.ActiveNoiseCancellation, SupportCategory.Anywhere)
                {
                      ContentTitle = FeatureResources.ProductSupportANCLabel,
                      ContentBody = FeatureResources.ProductSupportANCH9BodyLabel,
                      AssetVideoType = VideoType.ActiveNoiseCancellationH9
                },
                new(FeatureResources.PageTitlsolleDexGuideTransparencyMode, ProductGuideType.TransparencyMode, SupportCategory.Anywhere)
                {
                      ContentTitle =  FeatureResources.ProductSupportTransparencyModeLabel,
                      ContentBody = FeatureResources.ProductSupportTransparencyH9BodyLabel,
                      AssetVideoType = VideoType.TransparencyModeH9,
                },
            };

        /// <summary>
        /// Four topics: daily use with the H4 MKII table, the voice-assistant video helper,
        /// Bluetooth pairing and USB-C charging. Compared with TelveRoH9GVA, pairing comes before
        /// charging here, and there are no ANC or transparency entries. Pairing sits under Anywhere
        /// with type BluetoothPairing, where H9 uses Troubleshooting with BluetoothPairingE8Sport.
        /// Both lists take PageTitleBluetoothPairing as the constructor title. Only the charging
        /// body is converted with ReplaceBreakKeywordsWithNewLines; the pairing body is stored raw.
        /// Pairing and charging reuse the MKIII pairing video and the E8mk2 USB-C video, while
        /// their text comes from H4 MKII resources.
        /// </summary>
        public static List<ProductGuide> TelveRoH4MKII { get; } = new()
            {
                new(FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUse, SupportCategory.DailyUse)
                {
                    // Uses ProductSupportH4MKIIDailyUseBodyContent and TelveroH4MKIIDailyList with
                    // the E8mk2 daily-use video; the video is shared with other lists, while the
                    // body and the table are H4-specific. ContentTableList holds a reference to
                    // whatever ProductGuideInformation returns at initialization, so renaming or
                    // restructuring TelveroH4MKIIDailyList must keep it available at that point,
                    // or ProductGuide's whole static initialization fails. The body is stored raw,
                    // so any break keyword in that resource reaches consumers unconverted.
                    // ContentTitle uses the same daily-use header as the E8 and H9 lists, and
                    // editing that resource changes all of them.
                    ContentTitle = FeatureResources.ProductSupportDailyUseHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportH4MKIIDailyUseBodyContent,
                    ContentTableList = ProductGuideInformation.TelveroH4MKIIDailyList,
                    AssetVideoType = VideoType.DailyUseE8mk2
                },
                GoogleVoiceAssistantVideo(),
                new(FeatureResources.PageTitleBluetoothPairing, ProductGuideType.BluetoothPairing, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                    ContentBody = FeatureResources.ProductSupportH4MKIINiceToKnowBluetoothPairingContent,
                    AssetVideoType = VideoType.BluetoothPairingE8MKIII
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithUSBC, ProductGuideType.ChargingWithUSBC, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportChargingLabel,
                    ContentBody = FeatureResources.ProductSupportH4MKIINiceToKnowChargingContent.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.ChargingWithUSBCE8mk2
                },
            };

        /// <summary>
        /// Seven topics: daily use, listening modes, an entry titled by a string literal, a bare
        /// light indicator, cover removal, factory reset, and the shared FAQ helper as the last
        /// element. The literal-titled entry sets both its constructor title and its ContentTitle
        /// from the same hard-coded string, so unlike its neighbours its heading does not change
        /// with FeatureResources. Its body still comes from a resource and is stored unconverted.
        /// The other inline bodies pass through ReplaceBreakKeywordsWithNewLines. Daily use and
        /// listening modes are in DailyUse, and the inline entries after them are in Anywhere.
        /// </summary>
        public static List<ProductGuide> JalnoroStage { get; } = new()
            {
                new(FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUseSpeaker, SupportCategory.DailyUse)
                {
                    // The body is the Stage-specific ProductSupportDailyUseJalnoRoStageBody,
                    // converted once at initialization. No ContentTableList is set, unlike the
                    // headphone daily-use topics, so this entry has only text and the shared
                    // video. The header resource is the same ProductSupportDailyUseHeaderLabel
                    // used by the E8 and H lists, so editing that resource changes headings for
                    // speakers and headphones alike. JalnoroEdge's daily-use entry, also typed
                    // DailyUseSpeaker, uses its own DailyUseJalnoroEdge video instead of this
                    // shared DailyUseE8mk2 one. The listening-modes topic that follows has no
                    // asset, only a header and a converted body.
                    ContentTitle = FeatureResources.ProductSupportDailyUseHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportDailyUseJalnoRoStageBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.DailyUseE8mk2
                },
                new(FeatureResources.PageTitlsolleDexGuideListeningModes, ProductGuideType.ListeningModes, SupportCategory.DailyUse)
                {
                    ContentTitle =  FeatureResources.ProductSupportListeningModes,
                    ContentBody = FeatureResources.ProductSupportListeningModesJalnoRoStageBody.ReplaceBreakKeywordsWithNewLines()
                },
                new("Dolby Atmos®", ProductGuideType.DolbyAtmos, SupportCategory.Anywhere)
                {
                    ContentTitle =  "Dolby Atmos®",
                    ContentBody = FeatureResources.ProductSupportAtmosBodyLabel
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                new(FeatureResources.PageTitlsolleDexGuideRemoveCover, ProductGuideType.RemoveCover, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportRemoveCoverHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportRemoveJalnoroStageCoverBodyLabel.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportFactoryResetJalnoroStageBody.ReplaceBreakKeywordsWithNewLines()
                },
                FAQ()
            };

        /// <summary>
        /// A single-element list whose only topic is whatever FAQ() returns. It shares that helper
        /// with JalnoroStage, where FAQ() is the last element, so a change inside FAQ alters both
        /// lists. Whether the two lists hold the same ProductGuide object depends on whether FAQ
        /// builds a new one on each call, so check that before changing a property on this entry.
        /// Removing the call would leave a valid empty list with zero topics rather than null,
        /// because the property still returns the instance created by this initializer.
        /// </summary>
        public static List<ProductGuide> RalvinexVisionHarmony { get; } = new()
            {
                FAQ()
            };

        /// <summary>
        /// Five topics: a voice-assistant topic in DailyUse, then tutorial, light indicator, heat
        /// and microphone in Anywhere. It is Paris with the voice-assistant entry put in front. The
        /// remaining four are built again here from the same resources rather than shared, so an
        /// edit to a Paris entry does not carry over to this list. The microphone topic points at
        /// MicrophoneParisGVA, a video that Paris, Tokyo and TokyoGVA also use. The heat body is
        /// converted with ReplaceBreakKeywordsWithNewLines, while the microphone body is stored
        /// raw.
        /// </summary>
        public static List<ProductGuide> ParisGVA { get; } = new()
            {
                new(FeatureResources.ProductSupportVoiceAssistant, ProductGuideType.VoiceAssistant, SupportCategory.DailyUse)
                {
                    // ContentBody is assigned before ContentTitle here. In an object initializer
                    // the assignments run in the written order, which only matters if one
                    // property's setter reads another. The body is converted once with
                    // ReplaceBreakKeywordsWithNewLines, and the stored string is what later
                    // readers get. The video VoiceAssistantCommonGreekGYA is shared with TokyoGVA,
                    // while NewyorkGVA's otherwise matching voice-assistant topic uses
                    // VoiceAssistantNewYork. The constructor title and ContentTitle are the same
                    // ProductSupportVoiceAssistant resource, so both headings always show the same
                    // text for this entry.
                    ContentBody = FeatureResources.ProductSupportVoiceAssistantBody.ReplaceBreakKeywordsWithNewLines(),
                    ContentTitle = FeatureResources.ProductSupportVoiceAssistant,
                    AssetVideoType = VideoType.VoiceAssistantCommonGreekGYA
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportHeatGenerationHeader, ProductGuideType.Heat, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportHeatGenerationHeader,
                    ContentBody = FeatureResources.ProductSupportHeatGenerationBody.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.ProductSupportMicrophone, ProductGuideType.Microphone, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportMicrophone,
                    ContentBody = FeatureResources.ProductSupportMicrophoneDisableBody,
                    AssetVideoType = VideoType.MicrophoneParisGVA
                }
            };

        /// <summary>
        /// Four topics: tutorial, light indicator, heat generation and microphone, all in
        /// SupportCategory.Anywhere, so a grouping that picks out DailyUse finds nothing in this
        /// list. The tutorial and light entries carry only constructor arguments, while heat and
        /// microphone add headers and bodies. The heat body is converted by
        /// ReplaceBreakKeywordsWithNewLines, and the microphone body
        /// ProductSupportMicrophoneDisableBody is stored raw. The comma after the last element is
        /// allowed by C# and has no effect. Heat and microphone take their constructor title and
        /// ContentTitle from the same resource, so each shows one heading string twice.
        /// </summary>
        public static List<ProductGuide> Paris { get; } = new()
            {
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportHeatGenerationHeader, ProductGuideType.Heat, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportHeatGenerationHeader,
                    ContentBody = FeatureResources.ProductSupportHeatGenerationBody.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.ProductSupportMicrophone, ProductGuideType.Microphone, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportMicrophone,
                    ContentBody = FeatureResources.ProductSupportMicrophoneDisableBody,
                    AssetVideoType = VideoType.MicrophoneParisGVA
                },
            };

        /// <summary>
        /// Ten topics: orientation and voice assistant in DailyUse, then tutorial, microphone,
        /// light indicator, battery life, charging, cover change, connections, and a standby-modes
        /// entry of type ExternalSupportLink. From the tutorial onward the entries match Newyork
        /// one for one, built again here from the same resources. Unlike Paris and Tokyo, the
        /// microphone topic uses MicrophoneNewYork as both its type and its image instead of a
        /// video. The orientation entry carries only constructor arguments. The external-link entry
        /// sets ExternalLink and EmbeddedImageType and no body, so it holds only a title and a link
        /// target.
        /// </summary>
        public static List<ProductGuide> NewyorkGVA { get; } = new()
            {
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideOrientation, ProductGuideType.Orientation, SupportCategory.DailyUse),
                new(FeatureResources.ProductSupportVoiceAssistant, ProductGuideType.VoiceAssistant, SupportCategory.DailyUse)
                {
                    ContentBody = FeatureResources.ProductSupportVoiceAssistantBody.ReplaceBreakKeywordsWithNewLines(),
                    ContentTitle = FeatureResources.ProductSupportVoiceAssistant,
                    AssetVideoType = VideoType.VoiceAssistantNewYork
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportMicrophone, ProductGuideType.MicrophoneNewYork, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportMicrophone,
                    ContentBody = FeatureResources.ProductSupportMicrophoneDisableNewYorkBody,
                    AssetImageType = ProductImageType.MicrophoneNewYork
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                new(FeatureResources.PageTitleBatteryLife, ProductGuideType.BatteryLife, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.PageTitleBatteryLife,
                    ContentBody = FeatureResources.ProductSupportBatteryLifeJalnoroLevelBody
                },
                new(FeatureResources.ProductSupportChargingLabel, ProductGuideType.ChargingWithUSBC, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportChargingLabel,
                    ContentBody = FeatureResources.ProductSupportChargingJalnoroLevelBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.ChargingWithUSBCE8mk2
                },
                new(FeatureResources.ProductSupportChangeCoverHeader, ProductGuideType.RemoveCover, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportChangeCoverHeader,
                    ContentBody = FeatureResources.ProductSupportChangeLevelCoverBody.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.ProductSupportConnectionsHeader, ProductGuideType.Connections, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportConnectionsHeader,
                    ContentBody = FeatureResources.ProductSupportConnectionsLevelBody.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.PageTitleBatteryStandbyModes, ProductGuideType.ExternalSupportLink, SupportCategory.Anywhere)
                {
                    ExternalLink = "https://support.vendor.example/hc/en-us/articles/5387566593169-Jalnoro-Level-standby-modes",
                    EmbeddedImageType = ImageType.FitInducator
                }
            };

        /// <summary>
        /// Eight topics: the NewyorkGVA list without the orientation and voice-assistant entries at
        /// the front. Battery life stores its body raw, while the charging, cover-change and
        /// connections bodies are converted with ReplaceBreakKeywordsWithNewLines. The final
        /// standby-modes entry has the same link literal as in NewyorkGVA, but each is written out
        /// separately, so editing one leaves the other as it is. Charging reuses the
        /// ChargingWithUSBCE8mk2 video shared across several headphone lists. The battery-life and
        /// charging bodies come from Level-named resources, which in this file appear only here and
        /// in NewyorkGVA.
        /// </summary>
        public static List<ProductGuide> Newyork { get; } = new()
            {
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportMicrophone, ProductGuideType.MicrophoneNewYork, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportMicrophone,
                    ContentBody = FeatureResources.ProductSupportMicrophoneDisableNewYorkBody,
                    AssetImageType = ProductImageType.MicrophoneNewYork
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                new(FeatureResources.PageTitleBatteryLife, ProductGuideType.BatteryLife, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.PageTitleBatteryLife,
                    ContentBody = FeatureResources.ProductSupportBatteryLifeJalnoroLevelBody
                },
                new(FeatureResources.ProductSupportChargingLabel, ProductGuideType.ChargingWithUSBC, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportChargingLabel,
                    ContentBody = FeatureResources.ProductSupportChargingJalnoroLevelBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.ChargingWithUSBCE8mk2
                },
                new(FeatureResources.ProductSupportChangeCoverHeader, ProductGuideType.RemoveCover, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportChangeCoverHeader,
                    ContentBody = FeatureResources.ProductSupportChangeLevelCoverBody.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.ProductSupportConnectionsHeader, ProductGuideType.Connections, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportConnectionsHeader,
                    ContentBody = FeatureResources.ProductSupportConnectionsLevelBody.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.PageTitleBatteryStandbyModes, ProductGuideType.ExternalSupportLink, SupportCategory.Anywhere)
                {
                    ExternalLink = "https://support.vendor.example/hc/en-us/articles/5387566593169-Jalnoro-Level-standby-modes",
                    EmbeddedImageType = ImageType.FitInducator
                }
            };

        /// <summary>
        /// Three topics: tutorial, microphone, and a light-indicator topic that holds its content
        /// in LightInformationList rather than in a table. Each tuple in that list pairs a label
        /// resource with the ProductGuideModel rows for it. The tuples keep their written order:
        /// the White, Blue, Red, Amber and Green resources. Only the White pair takes a Tokyo-named
        /// table; Blue, Red and Amber take Mozart-named tables and Green a generic one. The same
        /// five pairs recur in TokyoGVA and Jalnoro_A5. The microphone body is Tokyo-specific, but
        /// its video is MicrophoneParisGVA.
        /// </summary>
        public static List<ProductGuide> Tokyo { get; } = new()
            {
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportMicrophone, ProductGuideType.Microphone, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportMicrophone,
                    ContentBody = FeatureResources.ProductSupportMicrophoneDisableTokyoBody,
                    AssetVideoType = VideoType.MicrophoneParisGVA
                },
                new(FeatureResources.ProductSupportLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere)
                {
                    LightInformationList = new List<(string, List<ProductGuideModel>)>
                    {
                        (FeatureResources.ProductSupportLightIndicatorWhite, ProductGuideInformation.LightTokyoIndicatorWhiteList),
                        (FeatureResources.ProductSupportLightIndicatorBlue, ProductGuideInformation.LightMozartIndicatorBlueList),
                        (FeatureResources.ProductSupportLightIndicatorRed, ProductGuideInformation.LightMozartIndicatorRedList),
                        (FeatureResources.ProductSupportLightIndicatorAmber, ProductGuideInformation.LightMozartIndicatorAmberList),
                        (FeatureResources.ProductSupportLightIndicatorGreen, ProductGuideInformation.LightIndicatorGreenList)
                    }
                }
            };

        /// <summary>
        /// Four topics: Tokyo's three preceded by a voice-assistant topic in DailyUse. The tuple
        /// list for the light indicator is a new List built by this initializer, not Tokyo's list,
        /// so adding a pair to Tokyo does not add it here. The ProductGuideModel lists inside the
        /// tuples are whatever the ProductGuideInformation members return, and they may be the same
        /// objects as in Tokyo. The microphone again uses the Tokyo body with the
        /// MicrophoneParisGVA video. The light topic has no ContentTitle, body or asset; all of its
        /// content is the five pairs.
        /// </summary>
        public static List<ProductGuide> TokyoGVA { get; } = new()
            {
                new(FeatureResources.ProductSupportVoiceAssistant, ProductGuideType.VoiceAssistant, SupportCategory.DailyUse)
                {
                    // Same body, title and video as ParisGVA's voice-assistant topic. The body is
                    // converted by ReplaceBreakKeywordsWithNewLines once, when the list is built.
                    // Body is set before title, the same order ParisGVA and NewyorkGVA use. This
                    // is the only DailyUse entry in the list, so the three entries after it, all
                    // in Anywhere, are set apart from it by category as well as by position. Apart
                    // from this entry, the list's content matches Tokyo, including the Tokyo
                    // microphone body and the five label and row pairs for the light indicator.
                    ContentBody = FeatureResources.ProductSupportVoiceAssistantBody.ReplaceBreakKeywordsWithNewLines(),
                    ContentTitle = FeatureResources.ProductSupportVoiceAssistant,
                    AssetVideoType = VideoType.VoiceAssistantCommonGreekGYA
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportMicrophone, ProductGuideType.Microphone, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportMicrophone,
                    ContentBody = FeatureResources.ProductSupportMicrophoneDisableTokyoBody,
                    AssetVideoType = VideoType.MicrophoneParisGVA
                },
                new(FeatureResources.ProductSupportLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere)
                {
                    LightInformationList = new List<(string, List<ProductGuideModel>)>
                    {
                        (FeatureResources.ProductSupportLightIndicatorWhite, ProductGuideInformation.LightTokyoIndicatorWhiteList),
                        (FeatureResources.ProductSupportLightIndicatorBlue, ProductGuideInformation.LightMozartIndicatorBlueList),
                        (FeatureResources.ProductSupportLightIndicatorRed, ProductGuideInformation.LightMozartIndicatorRedList),
                        (FeatureResources.ProductSupportLightIndicatorAmber, ProductGuideInformation.LightMozartIndicatorAmberList),
                        (FeatureResources.ProductSupportLightIndicatorGreen, ProductGuideInformation.LightIndicatorGreenList)
                    }
                }
            };

        /// <summary>
        /// Four topics: tutorial, microphone, light indicators and an external standby-modes link.
        /// The microphone reuses the Tokyo body with its own MicrophoneA5 video. The
        /// light-indicator topic reuses the same five label and row pairs as Tokyo, but it adds a
        /// LightIndicatorA5 image and takes its title from ProductSupportLightIndicatorHeader
        /// rather than ProductSupportLightIndicator. The standby entry is built like Newyork's,
        /// with ExternalLink, EmbeddedImageType FitInducator and no body, but with its own link
        /// literal. All four entries sit in SupportCategory.Anywhere, so this list has no DailyUse
        /// group.
        /// </summary>
        public static List<ProductGuide> Jalnoro_A5 { get; } = new()
            {
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportMicrophone, ProductGuideType.Microphone, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportMicrophone,
                    ContentBody = FeatureResources.ProductSupportMicrophoneDisableTokyoBody,
                    AssetVideoType = VideoType.MicrophoneA5
                },
                new(FeatureResources.ProductSupportLightIndicatorHeader, ProductGuideType.LightIndicator, SupportCategory.Anywhere)
                {
                    LightInformationList = new List<(string, List<ProductGuideModel>)>
                    {
                        (FeatureResources.ProductSupportLightIndicatorWhite, ProductGuideInformation.LightTokyoIndicatorWhiteList),
                        (FeatureResources.ProductSupportLightIndicatorBlue, ProductGuideInformation.LightMozartIndicatorBlueList),
                        (FeatureResources.ProductSupportLightIndicatorRed, ProductGuideInformation.LightMozartIndicatorRedList),
                        (FeatureResources.ProductSupportLightIndicatorAmber, ProductGuideInformation.LightMozartIndicatorAmberList),
                        (FeatureResources.ProductSupportLightIndicatorGreen, ProductGuideInformation.LightIndicatorGreenList)
                    },
                    AssetImageType = ProductImageType.LightIndicatorA5
                },
                new(FeatureResources.PageTitleBatteryStandbyModes, ProductGuideType.ExternalSupportLink, SupportCategory.Anywhere)
                {
                    ExternalLink = "https://support.vendor.example/hc/en-us/articles/14115116467985-Jalnoro-A5-standby-modes",
                    EmbeddedImageType = ImageType.FitInducator
                }
            };

        /// <summary>
        /// Seven topics: daily use, transparency and ANC, voice control, calls, charging, Bluetooth
        /// pairing, and line-in. None sets ContentTitle, so each entry carries only its constructor
        /// title as a heading. The first four are DailyUse topics that each attach an H95-specific
        /// ProductGuideInformation table and store their bodies raw. The last three are Anywhere
        /// topics whose bodies are converted by ReplaceBreakKeywordsWithNewLines. Assets vary by
        /// entry: daily use sets none, voice control and line-in set images, and transparency and
        /// ANC, calls, charging and pairing set videos. Line-in's image is ProductImageType.None,
        /// set explicitly.
        /// </summary>
        public static List<ProductGuide> H95 { get; } = new()
            {
                new(FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUse, SupportCategory.DailyUse)
                {
                    // Daily use is the only entry in this list with neither an image type nor a
                    // video type set, so whatever defaults ProductGuide gives those properties
                    // apply to it. Its body ProductSupportH95DailyUse is stored raw, and its rows
                    // come from TelveroH95DailyUseList. The voice-control topic further down
                    // points at the TelveroHXDailyUse image, an HX asset also used by TelveroHX's
                    // surroundings and multi-button topics. The transparency and ANC topic reuses
                    // the TransparencyModeH9 video, and calls has its own CallsH95 video. Each of
                    // the four DailyUse tables is a separately named ProductGuideInformation
                    // member.
                    ContentBody = FeatureResources.ProductSupportH95DailyUse,
                    ContentTableList = ProductGuideInformation.TelveroH95DailyUseList
                },
                new(FeatureResources.PageTitlsolleDexGuideTransparencyAnc, ProductGuideType.TransparencyAnc, SupportCategory.DailyUse)
                {
                    ContentBody = FeatureResources.ProductSupportH95TransparencyAnc,
                    ContentTableList = ProductGuideInformation.TelveroH95TransparencyAncList,
                    AssetVideoType = VideoType.TransparencyModeH9
                },
                new(FeatureResources.PageTitlsolleDexGuideVoiceControl, ProductGuideType.VoiceControl, SupportCategory.DailyUse)
                {
                    ContentBody = FeatureResources.ProductSupportH95VoiceControl,
                    ContentTableList = ProductGuideInformation.TelveroH95VoiceControlList,
                    AssetImageType = ProductImageType.TelveroHXDailyUse
                },
                new(FeatureResources.PageTitlsolleDexGuideCalls, ProductGuideType.Calls, SupportCategory.DailyUse)
                {
                    ContentBody = FeatureResources.ProductSupportCallsBody,
                    ContentTableList = ProductGuideInformation.TelveroH95CallsList,
                    AssetVideoType = VideoType.CallsH95
                },
                new(FeatureResources.PageTitlsolleDexGuideCharge, ProductGuideType.ChargingWithUSBC, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportH95ChargeHeadphones.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.ChargingWithUSBCE8mk2
                },
                new(FeatureResources.PageTitlsolleDexGuideBluetoothPairing, ProductGuideType.BluetoothPairing, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportH95BluetoothPairing.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.BluetoothPairingE8MKIII
                },
                new(FeatureResources.PageTitlsolleDexGuideLineIn, ProductGuideType.LineIn, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportH95LineIn.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None
                }
            };

        /// <summary>
        /// Eight topics: daily use, adding controlled products, favourites and sources in DailyUse,
        /// then settings access, factory reset, regulatory text, and charging and battery in
        /// Anywhere. Many body resources and video types carry a Halo name, while the property is
        /// T38. The Halo bodies appear only in this list, while the FactoryResetHalo video is also
        /// used by TelveRoDp3. Every body except the regulatory one passes through
        /// ReplaceBreakKeywordsWithNewLines. Daily use and charging borrow the E8mk2 videos.
        /// Sources uses type SourcesOption2 and reset uses FactoryResetOption2 instead of the plain
        /// types used in other lists.
        /// </summary>
        public static List<ProductGuide> T38 { get; } = new()
            {
                new(FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUseSpeaker, SupportCategory.DailyUse)
                {
                    // Daily use has the speaker type and sets body, title and video, in that
                    // order. Its title repeats the constructor's PageTitlsolleDexGuideDailyUse
                    // resource instead of the daily-use header label the headphone lists use. The
                    // video DailyUseE8mk2 is shared with several lists. There is no table, so this
                    // topic relies on the converted body text alone, and any break keyword in
                    // ProductSupportDailyUseHaloBodyLabel becomes a line break before it is
                    // stored. The adding-controlled-products topic that follows sets
                    // AssetImageType to None explicitly and has no video.
                    ContentBody = FeatureResources.ProductSupportDailyUseHaloBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideDailyUse,
                    AssetVideoType = VideoType.DailyUseE8mk2
                },
                new(FeatureResources.ProductSupportAddControlledProductsHeader, ProductGuideType.AddControlledProducts, SupportCategory.DailyUse)
                {
                    ContentBody = FeatureResources.ProductSupportAddControlledProductsBody.ReplaceBreakKeywordsWithNewLines(),
                    ContentTitle = FeatureResources.ProductSupportAddControlledProductsHeader,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportFavourites, ProductGuideType.Favourites, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportFavourites,
                    ContentBody = FeatureResources.ProductSupportFavouritesHaloBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.FavouritesHalo
                },
                new(FeatureResources.PageTitlsolleDexGuideSources, ProductGuideType.SourcesOption2, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportSourcesHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportSourcesHaloBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.SourcesHalo
                },
                new(FeatureResources.ProductSupportAccessSettingsHeader, ProductGuideType.AccessSettings, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportAccessSettingsHeader,
                    ContentBody = FeatureResources.ProductSupportAccessSettingsHaloBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.AccessSettingsHalo
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryResetOption2, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideFactoryReset,
                    ContentBody = FeatureResources.ProductSupportFactoryResetHaloBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.FactoryResetHalo
                },
                new(FeatureResources.PageTitlsolleDexGuideRegulatory, ProductGuideType.Regulatory, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportRegulatoryHaloBody,
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideRegulatory
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingBattery, ProductGuideType.ChargingWithUSBC, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportChargingAndBatteryHaloBody.ReplaceBreakKeywordsWithNewLines(),
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideChargingBattery,
                    AssetVideoType = VideoType.ChargingWithUSBCE8mk2
                }
            };

        /// <summary>
        /// Fifteen topics: music, calls, single earbud, pad and USB-C charging, earbud light and
        /// case light in DailyUse; then tutorial, pairing under Troubleshooting, ANC, transparency,
        /// own voice, eartips, fit and factory reset. Control and light tables come from the nested
        /// ProductGuideInformation.Eq members. The two light topics add a ContentTableHeader row
        /// built from the indicator and meaning resources with ProductGuideCellTypeEnum.Header,
        /// which the other table topics here leave unset. TelveRoEX follows this layout without the
        /// earbud-light and fit topics. The bodies of the Anywhere topics after the tutorial are
        /// converted with ReplaceBreakKeywordsWithNewLines.
        /// </summary>
        public static List<ProductGuide> TelveRoEQ { get; } = new()
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.DailyUse)
                {
                    // Music and calls share the generic ProductSupportDailyUseEarbuds body, stored
                    // raw, and differ only in table, title and type. Both set AssetImageType to
                    // None explicitly. The single-earbud topic that follows uses its own
                    // DailyUseSingleEQ image, the Eq.SingleTable rows and the
                    // ProductSupportDailyUseEarbudSingle body. Further down, the pairing topic
                    // lays the same two ConcentricCircleProperties as TelveroE8Sport over the
                    // E8SportDailyUse image and adds a NoteBody. The eq note resource it uses is
                    // also used by TelveRoEX, the DE10 lists and TelveroEleven.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.Eq.MusicTable,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportCallsTitle, ProductGuideType.Call, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.Eq.CallsTable,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideSingleEarbud, ProductGuideType.SingleEarbud, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbudSingle,
                    ContentTableList = ProductGuideInformation.Eq.SingleTable,
                    AssetImageType = ProductImageType.DailyUseSingleEQ
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithPad, ProductGuideType.ChargingWithPadOption2, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargingPadHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithPad.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingWithPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithUSBC, ProductGuideType.ChargingExBase, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargeWithUsbHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithUsbC.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingCaseEQ
                },
                new(FeatureResources.PageTitlsolleDexGuideEarbudLight, ProductGuideType.EarbudLight, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideEarbudLight,
                    ContentBody = FeatureResources.ProductSupportDailyUseLightEarbudBody,
                    ContentTableHeader = new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorHeader, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Header),
                    ContentTableList = ProductGuideInformation.Eq.EarbudLightTable,
                    AssetImageType = ProductImageType.E8SportDailyUse
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator, ProductGuideType.CaseLights, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator,
                    ContentBody = FeatureResources.ProductSupportDailyUseLightCaseBody,
                    ContentTableHeader = new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorHeader, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Header),
                    ContentTableList = ProductGuideInformation.Eq.CaseLightTable,
                    AssetImageType = ProductImageType.None
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportBluetoothPairingLabel, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                    ContentTitle = FeatureResources.ProductSupportBluetoothPairingLabel,
                    ContentBody = FeatureResources.ProductSupportBluetoothPairingEqBodyLabel,
                    NoteBody = FeatureResources.ProductSupportBluetoothPairingEqNoteLabel,
                    AssetImageType = ProductImageType.E8SportDailyUse,
                    ImageCircleProperties = new List<ConcentricCircleProperties>()
                    {
                        new ConcentricCircleProperties(0.2973f, 0.5f, 0.5f),
                        new ConcentricCircleProperties(0.7027f, 0.5f, 0.5f)
                    }
                },
                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportANCEqBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.E8SportDailyUse
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportTransparencyEqBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.E8SportDailyUse
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportOwnVoiceGenericBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.E8SportDailyUse
                },
                new(FeatureResources.PageTitlsolleDexGuideEartips, ProductGuideType.Eartips, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportEartips.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideFit, ProductGuideType.FitEX, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportFit.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportFactoryResetEqBodyLabel.ReplaceBreakKeywordsWithNewLines()
                }
            };

        /// <summary>
        /// Six topics: music operation in DailyUse, then charging, status light, battery light,
        /// pairing under Troubleshooting, and factory reset. No entry sets ContentTitle. The
        /// status-light and battery-light entries have no body; each consists of a header row, a
        /// table and an image. The first cell of each header row uses the same resource as that
        /// entry's constructor title, and the second cell is ProductSupportLightIndicatorMeaning.
        /// The reset topic uses the alternative portable-audio reset text and the FactoryResetHalo
        /// video that T38 also uses, with type FactoryResetOption2.
        /// </summary>
        public static List<ProductGuide> TelveRoDp3 { get; } = new()
            {
                new(FeatureResources.ProductGuideMusicOperation, ProductGuideType.DailyUseE8Sport, SupportCategory.DailyUse)
                {
                    // The constructor title is ProductGuideMusicOperation and the type is
                    // DailyUseE8Sport, the same type TelveroE8Sport and TelveroHX use for their
                    // daily-use topics. The body is stored raw, the rows come from
                    // TelveroDp3DailyList, and the image is Dp3DailyUse, which the pairing topic
                    // below also uses. The charging entry that follows takes its text from a
                    // differently named resource, ProductGuideTelveroExploreChargingPageContent,
                    // converted with ReplaceBreakKeywordsWithNewLines, and reuses the E8mk2 USB-C
                    // video. The pairing body is also an Explore-named resource and is stored raw.
                    ContentBody = FeatureResources.ProductGuideMusicOperationPageContent,
                    ContentTableList = ProductGuideInformation.TelveroDp3DailyList,
                    AssetImageType = ProductImageType.Dp3DailyUse
                },
                new(FeatureResources.PageTitlsolleDexGuideCharge, ProductGuideType.ChargingWithUSBC, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductGuideTelveroExploreChargingPageContent.ReplaceBreakKeywordsWithNewLines(),
                    AssetVideoType = VideoType.ChargingWithUSBCE8mk2
                },
                new(FeatureResources.ProductSupportLightIndicator, ProductGuideType.StatusLight, SupportCategory.Anywhere)
                {
                    ContentTableList = ProductGuideInformation.TelveroDp3StatusLightList,
                    AssetImageType = ProductImageType.Dp3StatusLight,
                    ContentTableHeader = new ProductGuideModel(FeatureResources.ProductSupportLightIndicator, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Header)
                },
                new(FeatureResources.ProductSupportBatteryLight, ProductGuideType.BatteryLight, SupportCategory.Anywhere)
                {
                    ContentTableList = ProductGuideInformation.TelveroDp3BatteryLightList,
                    AssetImageType = ProductImageType.Dp3BatteryLight,
                    ContentTableHeader = new ProductGuideModel(FeatureResources.ProductSupportBatteryLight, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Header)
                },
                new(FeatureResources.PageTitleBluetoothPairing, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                    ContentBody = FeatureResources.ProductGuideTelveroExploreBluetoothPairingPageContent,
                    AssetImageType = ProductImageType.Dp3DailyUse
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryResetOption2, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductGuidePortableAudioFactoryResetPageContentAlternative,
                    AssetVideoType = VideoType.FactoryResetHalo
                }
            };

        /// <summary>
        /// Ten topics: sources and beam-width control in DailyUse, then tutorial, listening modes,
        /// microphone, curtains, connections, network connections, a bare light indicator, and
        /// access-point reset. Several bodies come from Zaldelio28-named resources, while the
        /// property is S58. Listening modes and microphone use the Option2 types
        /// ListeningModesOption2 and MicrophoneOption2. The curtains topic combines a converted
        /// body with an ExternalLink and no EmbeddedImageType. It is the only entry in this list
        /// that sets a link. Every body in the list passes through ReplaceBreakKeywordsWithNewLines
        /// before it is stored.
        /// </summary>
        public static List<ProductGuide> S58 { get; } = new()
            {
                new(FeatureResources.PageTitlsolleDexGuideSources, ProductGuideType.Sources, SupportCategory.DailyUse)
                {
                    // Sources sets body before title and has no asset. T38's sources topic, by
                    // contrast, uses type SourcesOption2 and the SourcesHalo video, while this one
                    // uses plain Sources. The body is ProductSupportSourcesS58BodyLabel, converted
                    // once at initialization. In this list, beam-width control is the only entry
                    // with a video and connections the only one with an image; the others show
                    // text alone. Only sources, beam-width control and connections set
                    // ContentTitle, each to the same resource as its constructor title.
                    ContentBody = FeatureResources.ProductSupportSourcesS58BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideSources
                },
                new(FeatureResources.PageTitlsolleDexGuideBeamWidthControl, ProductGuideType.BeamWidthControl, SupportCategory.DailyUse)
                {
                    ContentBody = FeatureResources.ProductSupportBeamWidthControlLabel.ReplaceBreakKeywordsWithNewLines(),
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideBeamWidthControl,
                    AssetVideoType = VideoType.BeamWidthControl
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.PageTitlsolleDexGuideListeningModes, ProductGuideType.ListeningModesOption2, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportListeningModesZaldelio28Body.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.PageTitlsolleDexGuideMicrophone, ProductGuideType.MicrophoneOption2, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportMicrophoneBody.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.PageTitlsolleDexGuideCurtains, ProductGuideType.Curtains, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportCurtainsBody.ReplaceBreakKeywordsWithNewLines(),
                    ExternalLink = "http://on.vendor.example/speaker-28-support"
                },
                new(FeatureResources.ProductSupportConnectionsHeader, ProductGuideType.Connections, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportConnectionsHeader,
                    ContentBody = FeatureResources.ProductSupportConnectionsZaldelio28Body.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ConnectionsS58
                },
                new(FeatureResources.PageTitlsolleDexGuideNetworkConnections, ProductGuideType.NetworkConnections, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportNetworkConnectionsZaldelio28Body.ReplaceBreakKeywordsWithNewLines()
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                new(FeatureResources.PageTitlsolleDexGuideAccessPointReset, ProductGuideType.AccessPointReset, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportAccessPointBody.ReplaceBreakKeywordsWithNewLines()
                }
            };

        /// <summary>
        /// Four topics: tutorial, a microphone topic, a bare light indicator, and the shared
        /// ChangeA9Fabric helper as the last element. The microphone entry has type TutorialMute,
        /// takes PageTitlsolleDexGuideMicrophone as its constructor title and
        /// GeneralMicrophoneLabel as its ContentTitle, and uses the A9 fifth-generation mute body
        /// with the MicrophoneA9 image. The body is stored raw. ChangeA9Fabric is the same helper
        /// called by the four TelveroA9 lists, so any change inside it reaches this list too. The
        /// light entry uses the page-title resource, not the ProductSupportLightIndicator title
        /// used by the A9 lists.
        /// </summary>
        public static List<ProductGuide> Jalnoro_A9_5Gen { get; } = new()
            {
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.PageTitlsolleDexGuideMicrophone, ProductGuideType.TutorialMute, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.GeneralMicrophoneLabel,
                    ContentBody = FeatureResources.ProductSupportMuteBodyA9Gen5,
                    AssetImageType = ProductImageType.MicrophoneA9
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere),
                ChangeA9Fabric()
            };

        /// <summary>
        /// Like Jalnoro_A9_5Gen but without the fabric topic, and with the Tokyo microphone body.
        /// </summary>
        public static List<ProductGuide> Jalnoro_2_3Gen { get; } = new()
            {
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.PageTitlsolleDexGuideMicrophone, ProductGuideType.TutorialMute, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.GeneralMicrophoneLabel,
                    ContentBody = FeatureResources.ProductSupportMicrophoneDisableTokyoBody,
                    AssetImageType = ProductImageType.MicrophoneA9
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideLightIndicator, ProductGuideType.LightIndicator, SupportCategory.Anywhere)
            };

        /// <summary>
        /// Seven topics: daily use, surroundings and multi-button in DailyUse, then tutorial,
        /// charging, pairing and line-in in Anywhere. Only daily use carries a table,
        /// TelveroHXDailyList. Surroundings and multi-button show the TelveroHXDailyUse image with
        /// raw bodies. The last three use the HX-specific types ChargingWithUSBCHX and
        /// BluetoothPairingHX, plus LineIn, and convert their bodies with
        /// ReplaceBreakKeywordsWithNewLines. The multi-button topic takes its constructor title
        /// from ProductControlMultiButtonTitle and its ContentTitle from
        /// PageTitlsolleDexGuideMultiButton, so its two headings can differ. No entry in this list
        /// sets a video.
        /// </summary>
        public static List<ProductGuide> TelveroHX { get; } = new List<ProductGuide>
            {
                new(FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUseE8Sport, SupportCategory.DailyUse)
                {
                    // ContentTitle repeats the constructor title resource, and the body
                    // ProductSupportDailyUseHXBody is stored raw. The type is DailyUseE8Sport,
                    // shared with the daily topics of TelveroE8Sport and TelveRoDp3, so the type
                    // alone does not tell these three products' topics apart; their tables and
                    // bodies do. AssetImageType is set to None explicitly, and no video is set.
                    // Because the table is read from ProductGuideInformation during static
                    // initialization, TelveroHXDailyList has to be usable at that point. The entry
                    // keeps whichever list instance that member returns.
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideDailyUse,
                    ContentBody = FeatureResources.ProductSupportDailyUseHXBody,
                    ContentTableList = ProductGuideInformation.TelveroHXDailyList,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideSurroundings, ProductGuideType.Surroundings, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideSurroundings,
                    ContentBody = FeatureResources.ProductSupportSurroundsHXLabel,
                    AssetImageType = ProductImageType.TelveroHXDailyUse
                },
                new(FeatureResources.ProductControlMultiButtonTitle, ProductGuideType.MultiButton, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideMultiButton,
                    ContentBody = FeatureResources.ProductSupportMultiButtonHXBodyLabel,
                    AssetImageType = ProductImageType.TelveroHXDailyUse
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportChargingLabel, ProductGuideType.ChargingWithUSBCHX, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportChargingLabel,
                    ContentBody = FeatureResources.ProductSupportChargingHXBodyLabel.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.PageTitlsolleDexGuideBluetoothPairing, ProductGuideType.BluetoothPairingHX, SupportCategory.Anywhere)
                {
                    ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                    ContentBody = FeatureResources.ProductSupportBluetoothPairingHXBodyLabel.ReplaceBreakKeywordsWithNewLines()
                },
                new(FeatureResources.PageTitlsolleDexGuideLineIn, ProductGuideType.LineIn, SupportCategory.Anywhere)
                {
                     ContentTitle =  FeatureResources.ProductSupportLineInHeaderLabel,
                     ContentBody = FeatureResources.ProductSupportLineInHXBodyLabel.ReplaceBreakKeywordsWithNewLines()
                },
            };

        /// <summary>
        /// Nineteen topics. Music, calls and gaming share ProductSupportTouchControlsBody and
        /// differ in their tables from ProductGuideInformation.Dh2. A bare tutorial follows, then
        /// three topics in one SupportCategory and four in SupportCategory.Pc. Each of those groups
        /// ends with a mute entry that has the shared mute body and the DH2TutorialMute image,
        /// typed TutorialMuteXbox and TutorialMute respectively. The remaining topics are in
        /// Anywhere, except pairing under Troubleshooting, and all of them convert their bodies
        /// with ReplaceBreakKeywordsWithNewLines. The entry with the hard-coded title takes its
        /// body from a DH2-specific resource.
        /// </summary>
        public static List<ProductGuide> DH2 { get; } = new List<ProductGuide>
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.DailyUse)
                {
                    // The touch-controls body is shared by music, calls and gaming and stored raw,
                    // so any break keywords in it appear as written in all three. Each of them
                    // sets AssetImageType to None and its own table, Dh2.MusicTable,
                    // Dh2.CallsTable or Dh2.GamingTable, all read during ProductGuide's static
                    // initialization. DH2PS uses separate Dh2Ps tables and per-topic bodies for
                    // the same three topics. TortaniaPortalMS and TortaniaPortalUC pass the same
                    // ProductSupportTouchControlsBody resource through SafeFormat with a display
                    // name, while this list stores it unformatted.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody =FeatureResources.ProductSupportTouchControlsBody,
                    ContentTableList = ProductGuideInformation.Dh2.MusicTable,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportCallsTitle, ProductGuideType.Call, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody =FeatureResources.ProductSupportTouchControlsBody,
                    ContentTableList = ProductGuideInformation.Dh2.CallsTable,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportGamingTitle, ProductGuideType.Gaming, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportGamingTitle,
                    ContentBody =FeatureResources.ProductSupportTouchControlsBody,
                    ContentTableList = ProductGuideInformation.Dh2.GamingTable,
                    AssetImageType = ProductImageType.None
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportPairAndConnectLabel, ProductGuideType.TutorialPairAndConnect, SupportCategory.Xbox)
                {
                    ContentBody = FeatureResources.ProductSupportXboxPairAndConnectBody,
                    AssetImageType = ProductImageType.DH2Tutorial
                },
                new(FeatureResources.ProductSupportXboxAndBluetoothLabel, ProductGuideType.TutorialXboxAndBluetooth, SupportCategory.Xbox)
                {
                    ContentBody = FeatureResources.ProductSupportXboxAndBluetoothBodyPortal,
                    AssetImageType = ProductImageType.DH2Tutorial
                },
                new(FeatureResources.ProductSupportMute, ProductGuideType.TutorialMuteXbox, SupportCategory.Xbox)
                {
                    ContentBody = FeatureResources.ProductSupportMuteBodyPortal,
                    AssetImageType = ProductImageType.DH2TutorialMute
                },
                new(FeatureResources.ProductSupportWiredGaming, ProductGuideType.TutorialWiredGamingPc, SupportCategory.Pc)
                {
                    ContentBody = FeatureResources.ProductSupportPcWiredGamingBody,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportWirelessGaming, ProductGuideType.TutorialWirelessGamingPc, SupportCategory.Pc)
                {
                    ContentBody = FeatureResources.ProductSupportPcWirelessGamingBody,
                    AssetImageType = ProductImageType.DH2Tutorial
                },
                new(FeatureResources.ProductSupportPcAndBluetoothLabel, ProductGuideType.TutorialPcAndBluetooth, SupportCategory.Pc)
                {
                    ContentBody = FeatureResources.ProductSupportPcAndBluetoothBodyPortal,
                    AssetImageType = ProductImageType.DH2Tutorial
                },
                new(FeatureResources.ProductSupportMute, ProductGuideType.TutorialMute, SupportCategory.Pc)
                {
                    ContentBody = FeatureResources.ProductSupportMuteBodyPortal,
                    AssetImageType = ProductImageType.DH2TutorialMute
                },
                new("Dolby Atmos®", ProductGuideType.DolbyAtmos, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportAtmosBodyLabelDH2.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.PageTitlsolleDexGuideBluetoothPairing, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                    ContentBody = FeatureResources.ProductSupportBluetoothPairingDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None,
                    AssetVideoType = VideoType.BluetoothPairingE8MKIII
                },
                new(FeatureResources.GeneralUSBC, ProductGuideType.ChargingWithUSBCHX, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportChargingDH2Body.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.PageTitlsolleDexGuideLineIn, ProductGuideType.LineIn, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportLineInDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.ProductSupportInGameAppingTitle, ProductGuideType.InGameApping, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportInGameAppingBody.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportANCDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportTransparencyDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportOwnVoiceDH2Body.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None
                },
            };

        /// <summary>
        /// Thirteen topics. Music, calls, gaming, dual mode, dongle and light indicators share one
        /// SupportCategory and take their tables from ProductGuideInformation.Dh2Ps. Then come the
        /// entry with the hard-coded title, in-game, mute, ANC, transparency and own voice in
        /// Anywhere, and pairing last, under Troubleshooting. There is no tutorial and no
        /// SupportCategory.Pc group, unlike DH2. ANC, transparency, own voice and pairing reuse the
        /// DH2 resources, while mute uses ProductSupportMuteBodyPortalPS with the DH2TutorialMute
        /// image. Two entries set ContentTableHeader to null explicitly. Dual mode and dongle have
        /// types named Dh2PsDualMode and Dh2PsDongle.
        /// </summary>
        public static List<ProductGuide> DH2PS { get; } = new List<ProductGuide>
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.Playstation)
                {
                    // Music, calls, gaming and dongle each have their own touch-controls body
                    // resource, while dual mode uses the generic ProductSupportTouchControlsBody
                    // that DH2 uses. Of the six entries in this first group, only the
                    // light-indicator body is converted with ReplaceBreakKeywordsWithNewLines.
                    // Dual mode and light indicators set ContentTableHeader to null. If
                    // ProductGuide already defaults that property to null, the assignment changes
                    // nothing; if it does not, these two entries differ from the other table
                    // topics in that respect. Every entry in this group sets AssetImageType to
                    // None.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody = FeatureResources.ProductSupportTouchControlsBodyDh2psMusic,
                    ContentTableList = ProductGuideInformation.Dh2Ps.MusicTable,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportCallsTitle, ProductGuideType.Call, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportTouchControlsBodyDh2psCall,
                    ContentTableList = ProductGuideInformation.Dh2Ps.CallsTable,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportGamingTitle, ProductGuideType.Gaming, SupportCategory.Playstation)
                {
                     ContentTitle = FeatureResources.ProductSupportGamingTitle,
                     ContentBody = FeatureResources.ProductSupportTouchControlsBodyDh2psGaming,
                     ContentTableList = ProductGuideInformation.Dh2Ps.GamingTable,
                     AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportDualModeTitle, ProductGuideType.Dh2PsDualMode, SupportCategory.Playstation)
                {
                     ContentTitle = FeatureResources.ProductSupportDualModeTitle,
                     ContentBody = FeatureResources.ProductSupportTouchControlsBody,
                     ContentTableHeader = null,
                     ContentTableList = ProductGuideInformation.Dh2Ps.DualTable,
                     AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportDongleTitle, ProductGuideType.Dh2PsDongle, SupportCategory.Playstation)
                {
                     ContentTitle = FeatureResources.ProductSupportDongleTitle,
                     ContentBody = FeatureResources.ProductSupportTouchControlsBodyDh2psDongle,
                     ContentTableList = ProductGuideInformation.Dh2Ps.DongleTable,
                     AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideLightIndicators, ProductGuideType.EarbudLight, SupportCategory.Playstation)
                {
                     ContentTitle = FeatureResources.PageTitlsolleDexGuideLightIndicators,
                     ContentBody = FeatureResources.ProductSupportDailyUseLightBodyDh2ps.ReplaceBreakKeywordsWithNewLines(),
                     ContentTableHeader = null,
                     ContentTableList = ProductGuideInformation.Dh2Ps.LightsTable,
                     AssetImageType = ProductImageType.None
                },
                new("Dolby Atmos®", ProductGuideType.DolbyAtmos, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportAtmosBodyLabelDH2PS.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportInGameAppingTitle, ProductGuideType.InGameApping, SupportCategory.Anywhere)
                {
                      ContentBody = FeatureResources.ProductSupportInGameAppingBody.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.ProductSupportMute, ProductGuideType.TutorialMute, SupportCategory.Anywhere)
                {
                      ContentBody = FeatureResources.ProductSupportMuteBodyPortalPS,
                      AssetImageType = ProductImageType.DH2TutorialMute
                },
                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                      ContentBody = FeatureResources.ProductSupportANCDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                      ContentBody = FeatureResources.ProductSupportTransparencyDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                      ContentBody = FeatureResources.ProductSupportOwnVoiceDH2Body.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideBluetoothPairing, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                      ContentBody = FeatureResources.ProductSupportBluetoothPairingDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None,
                      AssetVideoType = VideoType.BluetoothPairingE8MKIII
                }
            };

        /// <summary>
        /// Calranex980 topics. The USB-C adapter entry supplies two named links through Links
        /// instead of ExternalLink. Its "calranexUsbAdapterLink" value matches the USB-A entry's
        /// ExternalLink.
        /// </summary>
        public static List<ProductGuide> Calranex980 { get; } = new List<ProductGuide>
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.Playstation)
                {
                    // Twelve topics. Music and calls share
                    // ProductSupportTouchControlsBodyCalranex, stored raw, and the
                    // Calranex980Music image, and take their rows from
                    // ProductGuideInformation.Calranex980. The voice-assistant topic after them
                    // uses type VoiceAssistantControls with an out-of-call body and its own image.
                    // The USB cable, USB-A and USB-C entries share SupportCategory.UsbCable. The
                    // two adapter entries have hard-coded titles, so those headings are not
                    // localized through FeatureResources. The dictionary literal for Links calls
                    // Add for each pair, so a repeated key throws ArgumentException and fails
                    // ProductGuide's type initialization.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody = FeatureResources.ProductSupportTouchControlsBodyCalranex,
                    ContentTableList = ProductGuideInformation.Calranex980.MusicTable,
                    AssetImageType = ProductImageType.Calranex980Music
                },
                new(FeatureResources.ProductSupportCallsTitle, ProductGuideType.Call, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportTouchControlsBodyCalranex,
                    ContentTableList = ProductGuideInformation.Calranex980.CallsTable,
                    AssetImageType = ProductImageType.Calranex980Music
                },
                new(FeatureResources.ProductSupportVoiceAssistant, ProductGuideType.VoiceAssistantControls, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.ProductSupportVoiceAssistant,
                    ContentBody = FeatureResources.ProductSupportVoiceAssistantOnlyOutOfCall,
                    ContentTableList = ProductGuideInformation.Calranex980.VoiceAssistantTable,
                    AssetImageType = ProductImageType.Calranex980VoiceAssistant
                },
                new(FeatureResources.GeneralUSBCable, ProductGuideType.ChargingExBase, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportChargingCalranexBody,
                    AssetImageType = ProductImageType.Calranex980UsbCable
                },
                new("USB-A Adapter", ProductGuideType.UsbAAdapter, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportCalranex980UsbAAdapterBody.ReplaceBreakKeywordsWithNewLines(),
                    ExternalLink = "https://partner.example/go/USBadapter",
                    AssetImageType = ProductImageType.TortaniaPortalMSDongle
                },
                new("USB-C Adapter", ProductGuideType.Calranex980UsbC980, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportCalranex980UsbCAdapterBody.ReplaceBreakKeywordsWithNewLines(),
                    Links = new Dictionary<string, string>{
                        {"calranexUsbAdapterLink", "https://partner.example/go/USBadapter"},
                        {"calranexAccessoryHubLink", "https://upgrade.partner.example/accessories"},
                    },
                    AssetImageType = ProductImageType.Calranex980UsbCAdapter
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportMute, ProductGuideType.TutorialMute, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportMuteBodyCalranex,
                    AssetImageType = ProductImageType.Calranex980VoiceAssistant
                },
                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                      ContentBody = FeatureResources.ProductSupportANCCalranexBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                      ContentBody = FeatureResources.ProductSupportTransparencyCalranexBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                      ContentBody = FeatureResources.ProductSupportOwnVoiceCalranexBody.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideBluetoothPairing, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                      ContentBody = FeatureResources.ProductSupportBluetoothPairingCalranexBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None,
                      AssetVideoType = VideoType.BluetoothPairingE8MKIII
                }
            };

        /// <summary>
        /// Thirteen topics: music, incoming call, meeting, headset lights and dongle lights in one
        /// SupportCategory; USB-C charging, dongle charging and a Bluetooth pairing topic in
        /// UsbCable; then tutorial, ANC, transparency, own voice, and another pairing topic under
        /// Troubleshooting. Both pairing entries carry the DH2 pairing body and the MKIII pairing
        /// video. Control and light tables come from ProductGuideInformation.TortaniaPortalMS, and
        /// the ANC, transparency and own-voice topics reuse DH2 resources. The lights topics set
        /// ContentTableHeader to null and use separate headset and dongle explanation bodies, both
        /// converted.
        /// </summary>
        public static List<ProductGuide> TortaniaPortalMS { get; } = new List<ProductGuide>()
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.Playstation)
                {
                    // The shared ProductSupportTouchControlsBody is passed through SafeFormat with
                    // ProductTypeFactory.AllProducts.TortaniaPortalMS.DisplayName as its one
                    // argument. The display name is read from the factory while ProductGuide is
                    // being initialized, and the formatted result is what the entry stores.
                    // ProductTypeFactory.AllProducts must therefore be usable at that point. The
                    // same formatting is repeated for the call and meeting topics. DH2 uses this
                    // resource unformatted and TortaniaPortalUC formats it with the UC display
                    // name, so a change to the resource's text reaches all of these lists.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody = FeatureResources.ProductSupportTouchControlsBody.SafeFormat(ProductTypeFactory.AllProducts.TortaniaPortalMS.DisplayName),
                    ContentTableList = ProductGuideInformation.TortaniaPortalMS.MusicTable,
                    AssetImageType = ProductImageType.TortaniaPortalMS
                },
                new(FeatureResources.TutorialStepIncomingCall, ProductGuideType.Call, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.TutorialStepIncomingCall,
                    ContentBody = FeatureResources.ProductSupportTouchControlsBody.SafeFormat(ProductTypeFactory.AllProducts.TortaniaPortalMS.DisplayName),
                    ContentTableList = ProductGuideInformation.TortaniaPortalMS.CallsTable,
                    AssetImageType = ProductImageType.TortaniaPortalMS
                },
                new(FeatureResources.ProductSupportCallMeeting, ProductGuideType.Meeting, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.ProductSupportCallMeeting,
                    ContentBody = FeatureResources.ProductSupportTouchControlsBody.SafeFormat(ProductTypeFactory.AllProducts.TortaniaPortalMS.DisplayName),
                    ContentTableList = ProductGuideInformation.TortaniaPortalMS.MeetingTable,
                    AssetImageType = ProductImageType.TortaniaPortalMS
                },
                new(FeatureResources.PageTitlsolleDexGuideLightIndicators, ProductGuideType.EarbudLight, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideLightIndicators,
                    ContentBody = FeatureResources.ProductSupportLightIndicatorMeaningExplanationHeadset.ReplaceBreakKeywordsWithNewLines(),
                    ContentTableHeader = null,
                    ContentTableList = ProductGuideInformation.TortaniaPortalMS.LightsTableMS,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideLightIndicatorDongle, ProductGuideType.Dh2PsDongle, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideLightIndicatorDongle,
                    ContentBody = FeatureResources.ProductSupportLightIndicatorMeaningExplanationDongle.ReplaceBreakKeywordsWithNewLines(),
                    ContentTableHeader = null,
                    ContentTableList = ProductGuideInformation.TortaniaPortalMS.LightsTableMSDongle,
                    AssetImageType = ProductImageType.TortaniaPortalMSDongle
                },
                new(FeatureResources.GeneralUSBC, ProductGuideType.ChargingExBase, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportChargingExplanation,
                    AssetImageType = ProductImageType.Calranex980UsbCable
                },
                new(FeatureResources.GeneralDongle, ProductGuideType.ChargingWithDongle, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportDongleExplanationTextMS.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.TortaniaPortalMSDongle
                },
                new(FeatureResources.PageTitlsolleDexGuideBluetoothPairing, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportBluetoothPairingDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None,
                    AssetVideoType = VideoType.BluetoothPairingE8MKIII
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                   ContentBody = FeatureResources.ProductSupportANCDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                   AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportTransparencyDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportOwnVoiceDH2Body.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideBluetoothPairing, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                      ContentBody = FeatureResources.ProductSupportBluetoothPairingDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None,
                      AssetVideoType = VideoType.BluetoothPairingE8MKIII
                }
            };
        /// <summary>
        /// Mirrors TortaniaPortalMS but formats in the UC display name and uses the UC tables and
        /// dongle text. The images are the MS ones.
        /// </summary>
        public static List<ProductGuide> TortaniaPortalUC { get; } = new List<ProductGuide>()
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.Playstation)
                {
                    // The display name comes from ProductTypeFactory.AllProducts.TortaniaPortalUC,
                    // read during ProductGuide's static initialization, and the formatted text is
                    // stored. Rows come from ProductGuideInformation.TortaniaPortalUC.MusicTable,
                    // and the lights topics use LightsTableUC and LightsTableUCDongle. The blank
                    // line between the tutorial and ANC entries is ignored by C#, so the element
                    // count, thirteen, and the order match TortaniaPortalMS. Nothing ties the two
                    // lists together, so an entry added to one is absent from the other. Category
                    // assignments, including both pairing entries, follow the MS list.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody = FeatureResources.ProductSupportTouchControlsBody.SafeFormat(ProductTypeFactory.AllProducts.TortaniaPortalUC.DisplayName),
                    ContentTableList = ProductGuideInformation.TortaniaPortalUC.MusicTable,
                    AssetImageType = ProductImageType.TortaniaPortalMS
                },
                new(FeatureResources.TutorialStepIncomingCall, ProductGuideType.Call, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.TutorialStepIncomingCall,
                    ContentBody = FeatureResources.ProductSupportTouchControlsBody.SafeFormat(ProductTypeFactory.AllProducts.TortaniaPortalUC.DisplayName),
                    ContentTableList = ProductGuideInformation.TortaniaPortalUC.CallsTable,
                    AssetImageType = ProductImageType.TortaniaPortalMS
                },
                new(FeatureResources.ProductSupportCallMeeting, ProductGuideType.Meeting, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.ProductSupportCallMeeting,
                    ContentBody = FeatureResources.ProductSupportTouchControlsBody.SafeFormat(ProductTypeFactory.AllProducts.TortaniaPortalUC.DisplayName),
                    ContentTableList = ProductGuideInformation.TortaniaPortalUC.MeetingTable,
                    AssetImageType = ProductImageType.TortaniaPortalMS,
                },
                new(FeatureResources.PageTitlsolleDexGuideLightIndicators, ProductGuideType.EarbudLight, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideLightIndicators,
                    ContentBody = FeatureResources.ProductSupportLightIndicatorMeaningExplanationHeadset.ReplaceBreakKeywordsWithNewLines(),
                    ContentTableHeader = null,
                    ContentTableList = ProductGuideInformation.TortaniaPortalUC.LightsTableUC,
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideLightIndicatorDongle, ProductGuideType.Dh2PsDongle, SupportCategory.Playstation)
                {
                    ContentTitle = FeatureResources.PageTitlsolleDexGuideLightIndicatorDongle,
                    ContentBody = FeatureResources.ProductSupportLightIndicatorMeaningExplanationDongle.ReplaceBreakKeywordsWithNewLines(),
                    ContentTableHeader = null,
                    ContentTableList = ProductGuideInformation.TortaniaPortalUC.LightsTableUCDongle,
                    AssetImageType = ProductImageType.TortaniaPortalMSDongle
                },
                new(FeatureResources.GeneralUSBC, ProductGuideType.ChargingExBase, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportChargingExplanation,
                    AssetImageType = ProductImageType.Calranex980UsbCable
                },
                new(FeatureResources.GeneralDongle, ProductGuideType.ChargingWithDongle, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportDongleExplanationTextUC.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.TortaniaPortalMSDongle
                },
                new(FeatureResources.PageTitlsolleDexGuideBluetoothPairing, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.UsbCable)
                {
                      ContentBody = FeatureResources.ProductSupportBluetoothPairingDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None,
                      AssetVideoType = VideoType.BluetoothPairingE8MKIII
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),

                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportANCDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None,
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportTransparencyDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                    ContentBody = FeatureResources.ProductSupportOwnVoiceDH2Body.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideBluetoothPairing, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                      ContentBody = FeatureResources.ProductSupportBluetoothPairingDH2BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.None,
                      AssetVideoType = VideoType.BluetoothPairingE8MKIII
                }
            };

        /// <summary>
        /// EX earbud topics. Case-light rows come from TelveRoEX.CaseLightTable, which is also
        /// used by the DE10 lists below.
        /// </summary>
        public static List<ProductGuide> TelveRoEX { get; } = new()
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.DailyUse)
                {
                    // Thirteen topics: music, calls, single earbud, pad charging, USB-C charging
                    // and case lights in DailyUse, then tutorial, pairing under Troubleshooting,
                    // ANC, transparency, own voice, eartips and factory reset. Music and calls
                    // share the raw ProductSupportDailyUseEarbuds body and the EXBaseMusic image
                    // and take their rows from ProductGuideInformation.TelveRoEX. Pairing and
                    // reset use the Eq pairing and reset bodies with the ChargingCaseEQ image,
                    // while ANC and transparency use EX-specific bodies, converted. The case-light
                    // topic is the only one here with a ContentTableHeader. Eartips shows the
                    // ChargingPadEX image.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.TelveRoEX.MusicTable,
                    AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportCallsTitle, ProductGuideType.Call, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.TelveRoEX.CallsTable,
                    AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.PageTitlsolleDexGuideSingleEarbud, ProductGuideType.SingleEarbud, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbudSingle,
                    ContentTableList = ProductGuideInformation.TelveRoEX.SingleTable,
                    AssetImageType = ProductImageType.DailyUseSingleEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithPad, ProductGuideType.ChargingWithPadOption2, SupportCategory.DailyUse)
                {
                    ContentTitle =  FeatureResources.ProductSupportVideoChargingPadHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithPad.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingWithPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithUSBC, ProductGuideType.ChargingExBase, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargeWithUsbHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithUsbC.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingStepsCaseBaseEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator, ProductGuideType.CaseLights, SupportCategory.DailyUse)
                {
                       ContentTitle =  FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator,
                       ContentBody = FeatureResources.ProductSupportDailyUseLightCaseBody,
                       ContentTableHeader = new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorHeader, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Header),
                       ContentTableList = ProductGuideInformation.TelveRoEX.CaseLightTable,
                       AssetImageType = ProductImageType.ChargingStepsCaseBaseEX
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportBluetoothPairingLabel, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                     ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                     ContentBody = FeatureResources.ProductSupportBluetoothPairingEqBodyLabel,
                     NoteBody = FeatureResources.ProductSupportBluetoothPairingEqNoteLabel,
                     AssetImageType = ProductImageType.ChargingCaseEQ
                },
                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportANCExBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportTransparencyExBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportOwnVoiceGenericBody.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.PageTitlsolleDexGuideEartips, ProductGuideType.Eartips, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportEartips.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.ChargingPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportFactoryResetEqBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingCaseEQ
                },
            };

        /// <summary>
        /// Same structure as TelveRoEX but with the TelveRoEX_UC control tables, and
        /// without the tutorial entry.
        /// </summary>
        public static List<ProductGuide> DE10_WFH_UC { get; } = new List<ProductGuide>()
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.DailyUse)
                {
                    // Music, calls and single earbud take their rows from
                    // ProductGuideInformation.TelveRoEX_UC, while the case-light topic still reads
                    // TelveRoEX.CaseLightTable, the same source as TelveRoEX and the other DE10
                    // lists. There are twelve topics in all. Every body, image, type and category
                    // is the same resource or value as in TelveRoEX, written out again here rather
                    // than shared. Pairing follows the case-light topic directly because no
                    // tutorial entry sits between them. The object initializers here use the same
                    // property order as TelveRoEX.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.TelveRoEX_UC.MusicTable,
                    AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportCallsTitle, ProductGuideType.Call, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.TelveRoEX_UC.CallsTable,
                    AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.PageTitlsolleDexGuideSingleEarbud, ProductGuideType.SingleEarbud, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbudSingle,
                    ContentTableList = ProductGuideInformation.TelveRoEX_UC.SingleTable,
                    AssetImageType = ProductImageType.DailyUseSingleEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithPad, ProductGuideType.ChargingWithPadOption2, SupportCategory.DailyUse)
                {
                    ContentTitle =  FeatureResources.ProductSupportVideoChargingPadHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithPad.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingWithPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithUSBC, ProductGuideType.ChargingExBase, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargeWithUsbHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithUsbC.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingStepsCaseBaseEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator, ProductGuideType.CaseLights, SupportCategory.DailyUse)
                {
                       ContentTitle =  FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator,
                       ContentBody = FeatureResources.ProductSupportDailyUseLightCaseBody,
                       ContentTableHeader = new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorHeader, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Header),
                       ContentTableList = ProductGuideInformation.TelveRoEX.CaseLightTable,
                       AssetImageType = ProductImageType.ChargingStepsCaseBaseEX
                },
                new(FeatureResources.ProductSupportBluetoothPairingLabel, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                     ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                     ContentBody = FeatureResources.ProductSupportBluetoothPairingEqBodyLabel,
                     NoteBody = FeatureResources.ProductSupportBluetoothPairingEqNoteLabel,
                     AssetImageType = ProductImageType.ChargingCaseEQ
                },
                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportANCExBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportTransparencyExBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportOwnVoiceGenericBody.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.PageTitlsolleDexGuideEartips, ProductGuideType.Eartips, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportEartips.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.ChargingPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportFactoryResetEqBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingCaseEQ
                },
            };

        /// <summary>
        /// Same as DE10_WFH_UC except that the music, calls and single tables come from
        /// TelveRoEX_MS.
        /// </summary>
        public static List<ProductGuide> DE10_WFH_MS { get; } = new List<ProductGuide>()
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.DailyUse)
                {
                    // Rows for music, calls and single earbud come from
                    // ProductGuideInformation.TelveRoEX_MS; every other entry repeats
                    // DE10_WFH_UC's resources, including TelveRoEX.CaseLightTable for case lights.
                    // TelveRoEX, DE10_WFH_UC and this list are separate initializers, so a body or
                    // image edited in one stays as it was in the other two. Each has twelve
                    // entries except TelveRoEX, which has thirteen because of its tutorial. All
                    // three use the same ReplaceBreakKeywordsWithNewLines calls on the same
                    // resources, so the stored text for those topics matches across them.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.TelveRoEX_MS.MusicTable,
                    AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportCallsTitle, ProductGuideType.Call, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.TelveRoEX_MS.CallsTable,
                    AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.PageTitlsolleDexGuideSingleEarbud, ProductGuideType.SingleEarbud, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbudSingle,
                    ContentTableList = ProductGuideInformation.TelveRoEX_MS.SingleTable,
                    AssetImageType = ProductImageType.DailyUseSingleEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithPad, ProductGuideType.ChargingWithPadOption2, SupportCategory.DailyUse)
                {
                    ContentTitle =  FeatureResources.ProductSupportVideoChargingPadHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithPad.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingWithPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithUSBC, ProductGuideType.ChargingExBase, SupportCategory.DailyUse)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargeWithUsbHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithUsbC.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingStepsCaseBaseEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator, ProductGuideType.CaseLights, SupportCategory.DailyUse)
                {
                       ContentTitle =  FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator,
                       ContentBody = FeatureResources.ProductSupportDailyUseLightCaseBody,
                       ContentTableHeader = new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorHeader, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Header),
                       ContentTableList = ProductGuideInformation.TelveRoEX.CaseLightTable,
                       AssetImageType = ProductImageType.ChargingStepsCaseBaseEX
                },
                new(FeatureResources.ProductSupportBluetoothPairingLabel, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                     ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                     ContentBody = FeatureResources.ProductSupportBluetoothPairingEqBodyLabel,
                     NoteBody = FeatureResources.ProductSupportBluetoothPairingEqNoteLabel,
                     AssetImageType = ProductImageType.ChargingCaseEQ
                },
                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportANCExBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportTransparencyExBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportOwnVoiceGenericBody.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.PageTitlsolleDexGuideEartips, ProductGuideType.Eartips, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportEartips.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.ChargingPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportFactoryResetEqBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingCaseEQ
                },
            };

        /// <summary>
        /// The control topics use the Calranex950DE80And85 category and the charging and adapter
        /// topics use UsbCable. Transparency formats the shared EX body with the Calranex 950
        /// display name.
        /// </summary>
        public static List<ProductGuide> DE10_Calranex_950 { get; } = new List<ProductGuide>()
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.Calranex950DE80And85)
                {
                    // Sixteen topics. The control rows come from ProductGuideInformation.DE10_950,
                    // and case lights again from TelveRoEX.CaseLightTable. Compared with
                    // TelveRoEX, this list adds USB-A and USB-C adapter entries with hard-coded
                    // titles, built like Calranex980's but with 950 bodies. It also adds a fit
                    // topic whose body, ProductSupportFitCalranex950, is stored raw. USB-C
                    // charging uses the Calranex charging body, and ANC and own voice use
                    // 950-specific bodies. The Links dictionary repeats Calranex980's two keys and
                    // values, and the USB-A ExternalLink literal matches Calranex980's.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.DE10_950.MusicTable,
                    AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportCallsTitle, ProductGuideType.Call, SupportCategory.Calranex950DE80And85)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbuds,
                    ContentTableList = ProductGuideInformation.DE10_950.CallsTable,
                    AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.PageTitlsolleDexGuideSingleEarbud, ProductGuideType.SingleEarbud, SupportCategory.Calranex950DE80And85)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbudSingle,
                    ContentTableList = ProductGuideInformation.DE10_950.SingleTable,
                    AssetImageType = ProductImageType.DailyUseSingleEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithPad, ProductGuideType.ChargingWithPadOption2, SupportCategory.UsbCable)
                {
                    ContentTitle =  FeatureResources.ProductSupportVideoChargingPadHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithPad.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingWithPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithUSBC, ProductGuideType.ChargingExBase, SupportCategory.UsbCable)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargeWithUsbHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithUsbCCalranex.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingStepsCaseBaseEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator, ProductGuideType.CaseLights, SupportCategory.UsbCable)
                {
                       ContentTitle =  FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator,
                       ContentBody = FeatureResources.ProductSupportDailyUseLightCaseBody,
                       ContentTableHeader = new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorHeader, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Header),
                       ContentTableList = ProductGuideInformation.TelveRoEX.CaseLightTable,
                       AssetImageType = ProductImageType.ChargingStepsCaseBaseEX
                },
                new("USB-A Adapter", ProductGuideType.UsbAAdapter, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportCalranex950UsbAAdapterBody.ReplaceBreakKeywordsWithNewLines(),
                    ExternalLink = "https://partner.example/go/USBadapter",
                    AssetImageType = ProductImageType.TortaniaPortalMSDongle
                },
                new("USB-C Adapter", ProductGuideType.Calranex980UsbC980, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportCalranex950UsbCAdapterBody.ReplaceBreakKeywordsWithNewLines(),
                    Links = new Dictionary<string, string>{
                        {"calranexUsbAdapterLink", "https://partner.example/go/USBadapter"},
                        {"calranexAccessoryHubLink", "https://upgrade.partner.example/accessories"},
                    },
                    AssetImageType = ProductImageType.Calranex980UsbCAdapter
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportBluetoothPairingLabel, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                     ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                     ContentBody = FeatureResources.ProductSupportBluetoothPairingEqBodyLabel,
                     NoteBody = FeatureResources.ProductSupportBluetoothPairingEqNoteLabel,
                     AssetImageType = ProductImageType.ChargingCaseEQ
                },
                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportANCCalranex950BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportTransparencyExBodyLabel.SafeFormat(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950.DisplayName),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportOwnVoiceCalranex950Body.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.PageTitlsolleDexGuideEartips, ProductGuideType.Eartips, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportEartips.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.ChargingPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideFit, ProductGuideType.FitEX, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportFitCalranex950,
                     AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportFactoryResetEqBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingCaseEQ
                },
            };



        /// <summary>
        /// Same as DE10_Calranex_950 but with the MS tables, the MS-specific music and calls body,
        /// and the MS adapter bodies.
        /// </summary>
        public static List<ProductGuide> DE10_Calranex_950_MS { get; } = new List<ProductGuide>()
            {
                new(FeatureResources.ProductSupportMusicTitle, ProductGuideType.Music, SupportCategory.Calranex950DE80And85)
                {
                    // Music and calls use ProductSupportDailyUseEarbud950MS converted with
                    // ReplaceBreakKeywordsWithNewLines, whereas DE10_Calranex_950 stores the
                    // generic earbud body raw; single earbud keeps the generic single body. Rows
                    // come from ProductGuideInformation.DE10_950_MS. Transparency formats the EX
                    // body with the same TortaniaEX_Calranex_950 display name as the non-MS list.
                    // There are sixteen topics, in the same order and categories as
                    // DE10_Calranex_950. Case lights still read TelveRoEX.CaseLightTable, and the
                    // Links dictionary again repeats the two Calranex keys, so a duplicate key
                    // would fail type initialization.
                    ContentTitle = FeatureResources.ProductSupportMusicTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbud950MS.ReplaceBreakKeywordsWithNewLines(),
                    ContentTableList = ProductGuideInformation.DE10_950_MS.MusicTable,
                    AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportCallsTitle, ProductGuideType.Call, SupportCategory.Calranex950DE80And85)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbud950MS.ReplaceBreakKeywordsWithNewLines(),
                    ContentTableList = ProductGuideInformation.DE10_950_MS.CallsTable,
                    AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.PageTitlsolleDexGuideSingleEarbud, ProductGuideType.SingleEarbud, SupportCategory.Calranex950DE80And85)
                {
                    ContentTitle = FeatureResources.ProductSupportCallsTitle,
                    ContentBody = FeatureResources.ProductSupportDailyUseEarbudSingle,
                    ContentTableList = ProductGuideInformation.DE10_950_MS.SingleTable,
                    AssetImageType = ProductImageType.DailyUseSingleEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithPad, ProductGuideType.ChargingWithPadOption2, SupportCategory.UsbCable)
                {
                    ContentTitle =  FeatureResources.ProductSupportVideoChargingPadHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithPad.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingWithPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingWithUSBC, ProductGuideType.ChargingExBase, SupportCategory.UsbCable)
                {
                    ContentTitle = FeatureResources.ProductSupportVideoChargeWithUsbHeadline,
                    ContentBody = FeatureResources.ProductSupportChargeWithUsbCCalranex.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingStepsCaseBaseEX
                },
                new(FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator, ProductGuideType.CaseLights, SupportCategory.UsbCable)
                {
                       ContentTitle =  FeatureResources.PageTitlsolleDexGuideChargingCaseIndicator,
                       ContentBody = FeatureResources.ProductSupportDailyUseLightCaseBody,
                       ContentTableHeader = new ProductGuideModel(FeatureResources.ProductSupportLightIndicatorHeader, FeatureResources.ProductSupportLightIndicatorMeaning, ProductGuideCellTypeEnum.Header),
                       ContentTableList = ProductGuideInformation.TelveRoEX.CaseLightTable,
                       AssetImageType = ProductImageType.ChargingStepsCaseBaseEX
                },
                new("USB-A Adapter", ProductGuideType.UsbAAdapter, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportCalranex950MSUsbAAdapterBody.ReplaceBreakKeywordsWithNewLines(),
                    ExternalLink = "https://partner.example/go/USBadapter",
                    AssetImageType = ProductImageType.TortaniaPortalMSDongle
                },
                new("USB-C Adapter", ProductGuideType.Calranex980UsbC980, SupportCategory.UsbCable)
                {
                    ContentBody = FeatureResources.ProductSupportCalranex950MSUsbCAdapterBody.ReplaceBreakKeywordsWithNewLines(),
                    Links = new Dictionary<string, string>{
                        {"calranexUsbAdapterLink", "https://partner.example/go/USBadapter"},
                        {"calranexAccessoryHubLink", "https://upgrade.partner.example/accessories"},
                    },
                    AssetImageType = ProductImageType.Calranex980UsbCAdapter
                },
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.Anywhere),
                new(FeatureResources.ProductSupportBluetoothPairingLabel, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                     ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                     ContentBody = FeatureResources.ProductSupportBluetoothPairingEqBodyLabel,
                     NoteBody = FeatureResources.ProductSupportBluetoothPairingEqNoteLabel,
                     AssetImageType = ProductImageType.ChargingCaseEQ
                },
                new(FeatureResources.ProductSupportANCLabel, ProductGuideType.ANC, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportANCCalranex950BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportTransparencyModeLabel, ProductGuideType.TransparancyModeEX, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportTransparencyExBodyLabel.SafeFormat(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950.DisplayName),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.ProductSupportOwnVoiceTitle, ProductGuideType.OwnVoice, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportOwnVoiceCalranex950Body.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.EXBaseMusic
                },
                new(FeatureResources.PageTitlsolleDexGuideEartips, ProductGuideType.Eartips, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportEartips.ReplaceBreakKeywordsWithNewLines(),
                     AssetImageType = ProductImageType.ChargingPadEX
                },
                new(FeatureResources.PageTitlsolleDexGuideFit, ProductGuideType.FitEX, SupportCategory.Anywhere)
                {
                     ContentBody = FeatureResources.ProductSupportFitCalranex950,
                     AssetImageType = ProductImageType.None
                },
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.Anywhere)
                {
                    ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                    ContentBody = FeatureResources.ProductSupportFactoryResetEqBodyLabel.ReplaceBreakKeywordsWithNewLines(),
                    AssetImageType = ProductImageType.ChargingCaseEQ
                }
            };

        /// <summary>
        /// Nine topics, all in SupportCategory.General except pairing, which is under
        /// Troubleshooting: tutorial, pairing, spatial audio, factory reset, and five
        /// ExternalSupportLink entries. Those five take their titles from the TalmeVikFit,
        /// TalmeVikClean, battery-behaviour, TalmeVikTransparency and FAQ-header resources. The
        /// tutorial and spatial-audio entries carry only constructor arguments. Pairing combines a
        /// DE16 body and a DE16 note with the DE16 image, and the reset body is converted with
        /// ReplaceBreakKeywordsWithNewLines. Each link entry sets ExternalLink and
        /// EmbeddedImageType FitInducator and has no body.
        /// </summary>
        public static List<ProductGuide> DE16 { get; } = new()
            {
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.General),
                new(FeatureResources.ProductSupportBluetoothPairingLabel, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
                {
                     ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                     ContentBody = FeatureResources.ProductSupportBluetoothPairingBodyLabelDE16,
                     NoteBody = FeatureResources.ProductGuideStartBlueoothPairingExplanationTextDE16,
                     AssetImageType = ProductImageType.DE16
                },
                new ProductGuide(FeatureResources.GeneralSpatialAudio, ProductGuideType.SpatialAudio, SupportCategory.General),
                new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.General)
                {
                      ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                      ContentBody = FeatureResources.ProductSupportFactoryResetDE16BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                      AssetImageType = ProductImageType.DE16
                },
                new(FeatureResources.ProductGuideTalmeVikFit, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                      ExternalLink = "https://support.vendor.example/hc/articles/39166940967953",
                      EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.ProductGuideTalmeVikClean, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                      ExternalLink = "https://support.vendor.example/hc/articles/39167687431057",
                      EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.TutorialBatteryBehaviournfoLabel, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                      ExternalLink = "https://support.vendor.example/hc/articles/39167475949713",
                      EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.ProductGuideTalmeVikTransparency, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                      ExternalLink = "https://support.vendor.example/hc/articles/39167575123473",
                      EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.DiagnosticsFAQHeader, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                      ExternalLink = "https://support.vendor.example/hc/sections/37056769586065",
                      EmbeddedImageType = ImageType.FitInducator
                },
            };

        /// <summary>
        /// Four topics, each an ExternalSupportLink in SupportCategory.General with
        /// EmbeddedImageType FitInducator, and no body or title beyond the constructor title:
        /// pairing, factory reset, light indicator and an FAQ section. The reset title comes from
        /// TroubleshootButtonFactoryReset rather than the PageTitlsolleDexGuideFactoryReset
        /// resource used by the other reset topics. Nothing here reads ProductGuideInformation,
        /// body resources or ProductTypeFactory, so this list depends only on FeatureResources
        /// titles and its link literals. No entry sets a video, an asset image or a table.
        /// </summary>
        public static List<ProductGuide> DP9 { get; } = new List<ProductGuide>
            {
                new(FeatureResources.PageTitleBluetoothPairing, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                    // The first link entry takes PageTitleBluetoothPairing as its title, the same
                    // resource TelveRoH9GVA, TelveRoH4MKII and TelveRoDp3 use for their pairing
                    // topics, but its type is ExternalSupportLink, so the entry holds a link
                    // target instead of a body. Each ExternalLink literal is assigned separately,
                    // so changing one leaves the others as they are. Every ExternalSupportLink
                    // entry in this file sets EmbeddedImageType to FitInducator. Entries that add
                    // a link to a body, such as the curtains and USB-A topics, leave that property
                    // unset.
                    ExternalLink = "https://support.vendor.example/hc/articles/33466088675601-How-do-I-set-up-my-Jalnoro-A1-3rd-Generation-without-using-the-app",
                    EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.TroubleshootButtonFactoryReset, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                      ExternalLink = "https://support.vendor.example/hc/articles/33465854674577-How-do-I-reset-Jalnoro-A1-3rd-Generation-and-remove-all-paired-Bluetooth-devices",
                      EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.PageTitlsolleDexGuideLightIndicator, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                      ExternalLink = "https://support.vendor.example/hc/articles/33465961696913-What-do-the-indicator-lights-on-my-Jalnoro-A1-3rd-Generation-mean",
                      EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.DiagnosticsFAQHeader, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                      ExternalLink = "https://support.vendor.example/hc/sections/33461733261201",
                      EmbeddedImageType = ImageType.FitInducator
                }
            };

        /// <summary>
        /// Seven topics in SupportCategory.General: bare tutorial and spatial-audio entries, four
        /// ExternalSupportLink entries titled by the hi-res audio, headset cleaning, battery
        /// behaviour and ANC resources, and a final FAQ entry. That last entry sets ExternalLink
        /// and FitInducator like the link entries, but its type is ProductGuideType.Faq, not
        /// ExternalSupportLink. Code that picks entries by type therefore sees it as a FAQ topic
        /// that also has a link. None of the entries in this list has a body, a table or an asset
        /// image.
        /// </summary>
        public static List<ProductGuide> TelveroH100 { get; } = new List<ProductGuide>
            {
                new ProductGuide(FeatureResources.PageTitlsolleDexGuideTutorial, ProductGuideType.Tutorial, SupportCategory.General),
                new ProductGuide(FeatureResources.GeneralSpatialAudio, ProductGuideType.SpatialAudio, SupportCategory.General),
                new(FeatureResources.GeneralHiResAudio, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                    ExternalLink = "https://support.vendor.example/hc/articles/27277372268945-How-do-I-play-high-resolution-audio-on-Telvero-H100",
                    EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.TutorialHowToCleanTheHeadsetLabel, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                    ExternalLink = "https://support.vendor.example/hc/articles/26904570627473-How-do-I-clean-my-Telvero-H100-and-leather-pouch",
                    EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.TutorialBatteryBehaviournfoLabel, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                    ExternalLink = "https://support.vendor.example/hc/articles/26904613093393-What-is-the-battery-life-of-my-Telvero-H100",
                    EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.TutorialHowToANCLabel, ProductGuideType.ExternalSupportLink, SupportCategory.General)
                {
                    ExternalLink = "https://support.vendor.example/hc/articles/26904569275665-Telvero-H100-Active-Noise-Cancellation-and-TrueTransparency",
                    EmbeddedImageType = ImageType.FitInducator
                },
                new(FeatureResources.DiagnosticsFAQHeader, ProductGuideType.Faq, SupportCategory.General)
                {
                    ExternalLink = "https://support.vendor.example/hc/sections/19395175792529",
                    EmbeddedImageType = ImageType.FitInducator
                },
            };

        /// <summary>
        /// TelveroEleven reuses the EQ note and case image for pairing and reset. Fit, battery,
        /// transparency and FAQ are external articles.
        /// </summary>
        public static List<ProductGuide> TelveroEleven { get; } = new List<ProductGuide>
        {
            new(FeatureResources.ProductSupportBluetoothPairingLabel, ProductGuideType.BluetoothPairingE8Sport, SupportCategory.Troubleshooting)
            {
                // Seven topics: pairing first, under Troubleshooting, then a bare
                // TelveroElevenInEarSound entry titled PageTitleSettingsControls, then factory
                // reset, then four ExternalSupportLink entries in General. Pairing uses the
                // Eleven-specific body ProductSupportBluetoothPairingE11BodyLabel, stored raw. The
                // reset body is the DE11 resource converted with ReplaceBreakKeywordsWithNewLines.
                // The FAQ entry takes ProductSupportFAQ as its title, where DE16, DP9 and
                // TelveroH100 use DiagnosticsFAQHeader, and it has type ExternalSupportLink,
                // whereas TelveroH100's FAQ entry has type Faq. This list has no tutorial entry.
                ContentTitle =  FeatureResources.ProductSupportBluetoothPairingLabel,
                ContentBody = FeatureResources.ProductSupportBluetoothPairingE11BodyLabel,
                NoteBody = FeatureResources.ProductSupportBluetoothPairingEqNoteLabel,
                AssetImageType = ProductImageType.ChargingCaseEQ
            },
            new ProductGuide(FeatureResources.PageTitleSettingsControls, ProductGuideType.TelveroElevenInEarSound, SupportCategory.General),
            new(FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.General)
            {
                ContentTitle = FeatureResources.ProductSupportFactoryResetHeaderLabel,
                ContentBody = FeatureResources.ProductSupportFactoryResetDE11BodyLabel.ReplaceBreakKeywordsWithNewLines(),
                AssetImageType = ProductImageType.ChargingCaseEQ
            },
            new(FeatureResources.PageTitlsolleDexGuideFit, ProductGuideType.ExternalSupportLink, SupportCategory.General)
            {
                ExternalLink = "https://support.vendor.example/hc/articles/29123967131665-How-to-correctly-fit-your-Telvero-Eleven",
                EmbeddedImageType = ImageType.FitInducator
            },
            new(FeatureResources.TutorialBatteryBehaviournfoLabel, ProductGuideType.ExternalSupportLink, SupportCategory.General)
            {
                ExternalLink = "https://support.vendor.example/hc/articles/29123811112977-What-is-the-battery-life-of-Telvero-Eleven",
                EmbeddedImageType = ImageType.FitInducator
            },
            new(FeatureResources.TutorialHowToANCLabel, ProductGuideType.ExternalSupportLink, SupportCategory.General)
            {
                ExternalLink = "https://support.vendor.example/hc/articles/29123860380817-Telvero-Eleven-Transparency",
                EmbeddedImageType = ImageType.FitInducator
            },
            new(FeatureResources.ProductSupportFAQ, ProductGuideType.ExternalSupportLink, SupportCategory.General)
            {
                ExternalLink = "https://support.vendor.example/hc/sections/29122754962961",
                EmbeddedImageType = ImageType.FitInducator
            }
        };
    }
}
