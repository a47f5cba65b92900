using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models;
using OneApp.Core.Models.ProductGuide;
using System.Collections.Generic;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers.AppContent;
using System;

namespace OneApp.Application.Providers.ProductGuide
{

    public partial class ProductGuide
    {
        private ImageType _embeddedImageType;

        /// <summary>
        /// Title, Type and Category are get-only and fixed here. Every other property is either
        /// public-settable or set through object initializers inside this class.
        /// </summary>
        public ProductGuide(string title, ProductGuideType type, SupportCategory category)
        {
            Title = title;
            Type = type;
            Category = category;
        }

        /// <summary>
        /// Get-only static lists can be assigned only inside this class's static initialization.
        /// The List itself stays mutable and is shared by every reader, so adding or removing
        /// entries affects all screens that use it.
        /// </summary>
        public static List<ProductGuide> TelveroA9Gva { get; }

        public static List<ProductGuide> TelveroA9 { get; }

        public static List<ProductGuide> TelveroA9mk3mk4 { get; }

        public static List<ProductGuide> TelveroA9mk3mk4GVA { get; }


        public static List<ProductGuide> JalnoRo1and2 { get; }

        public static List<ProductGuide> JalnoRo1and2mk2 { get; }

        public static List<ProductGuide> JalnoRo1and2GVA { get; }

        public static List<ProductGuide> JalnoRo1and2GVAmk2 { get; }

        public static List<ProductGuide> JalnoroEdge { get; }
      

        public static List<ProductGuide> TelveroE8MKII { get; }

        public static List<ProductGuide> TelveroE8MKIII { get; }

        public static List<ProductGuide> TelveroE8Sport { get; }

        public static List<ProductGuide> TelveRoH9GVA { get; }

        public static List<ProductGuide> TelveRoH4MKII { get; }

        public static List<ProductGuide> JalnoroStage { get; }

        public static List<ProductGuide> RalvinexVisionHarmony { get; }

        public static List<ProductGuide> ParisGVA { get; }

        public static List<ProductGuide> Paris { get; }

        public static List<ProductGuide> NewyorkGVA { get; }
        public static List<ProductGuide> Newyork { get; }
        public static List<ProductGuide> Tokyo { get; }

        public static List<ProductGuide> TokyoGVA { get; }

        public static List<ProductGuide> Jalnoro_A5 { get; }

        public static List<ProductGuide> H95 { get; }

        public static List<ProductGuide> T38 { get; }

        public static List<ProductGuide> TelveRoEQ { get; }

        public static List<ProductGuide> TelveRoDp3 { get; }

        public static List<ProductGuide> S58 { get; }
        public static List<ProductGuide> Jalnoro_A9_5Gen { get; }

        public static List<ProductGuide> Jalnoro_2_3Gen { get; }
        public static List<ProductGuide> TelveroHX { get; }

        public static List<ProductGuide> DH2 { get; }
        public static List<ProductGuide> DH2PS { get; }
        public static List<ProductGuide> Calranex980 { get; }

        public static List<ProductGuide> TortaniaPortalMS { get; }

        public static List<ProductGuide> TortaniaPortalUC { get; }

        public static List<ProductGuide> TelveRoEX { get; }

        public static List<ProductGuide> DE10_WFH_UC { get; }

        public static List<ProductGuide> DE10_WFH_MS { get; }

        public static List<ProductGuide> DE10_Calranex_950 { get; }

        public static List<ProductGuide> DE10_Calranex_950_MS { get; }

        public static List<ProductGuide> DE16 { get; }

        public static List<ProductGuide> DP9 { get; }

        public static List<ProductGuide> TelveroH100 { get; }

        public static List<ProductGuide> TelveroEleven { get; }

        public string Title { get; }
        public ProductGuideType Type { get; }
        public SupportCategory Category { get; }

        /// <summary>
        /// The only content property with a public setter, so callers outside this class can
        /// replace it after construction.
        /// </summary>
        public List<ConcentricCircleProperties> ImageCircleProperties { get; set; }
        public string ContentTitle { get; private set; }
        public string ContentBody { get; private set; }
        public string NoteBody { get; private set; }
        /// <summary>
        /// Starts as None so a guide built without a video reports no video rather than the enum's
        /// first member.
        /// </summary>
        public VideoType AssetVideoType { get; private set; } = VideoType.None;
        public ProductImageType AssetImageType { get; private set; }

        public ImageType EmbeddedImageType
        {
            get
            {
                // Reads only the backing field; AssetImageType is not consulted here.
                return _embeddedImageType; // Return the private backing field value
            }
            // Setting the embedded image also switches AssetImageType to Embedded, so the two
            // cannot disagree. In an object initializer the later assignment wins: setting
            // AssetImageType after EmbeddedImageType overrides the Embedded marker.
            private set
            {
                _embeddedImageType = value;
                AssetImageType = ProductImageType.Embedded;
            }
        }

        public string ExternalLink { get; private set; }
        public Dictionary<string, string> Links { get; private set; }
        public List<ProductGuideModel> ContentTableList { get; private set; }
        public List<(string symbol, List<ProductGuideModel> contentList)> LightInformationList { get; private set; }

        /// <summary>
        /// Each instance gets its own header object holding the daily-use action and gesture
        /// captions. The setter is private, so only initializers in this class can swap it.
        /// </summary>
        public ProductGuideModel ContentTableHeader {get; private set; } = new ProductGuideModel(
                OneApp.Strings.FeatureResources.ProductSupportDailyUseAction,
                OneApp.Strings.FeatureResources.ProductSupportDailyUseGesture,
                ProductGuideCellTypeEnum.Large
                );



        /// <summary>
        /// Each factory call returns a fresh ProductGuide, so the product lists never share a guide
        /// instance.
        /// </summary>
        private static ProductGuide GettingStartedA9()
        {
            // Filed under GettingStarted, while mute, fabric, reset and FAQ go under ProductGuide.
            // Changing the category moves the guide between sections.
            return new ProductGuide(OneApp.Strings.FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUse, SupportCategory.GettingStarted)
            {
                ContentBody = StringExtensions.ReplaceBreakKeywordsWithNewLines(OneApp.Strings.FeatureResources.ProductSupportDailyUseA9Body),
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportDailyUseHeaderLabel,
                AssetVideoType = VideoType.None
            };
        }

        private static ProductGuide MuteMicrophone()
        {
            // The body is assigned as is, without break-keyword replacement, and the asset is the
            // mute-microphone product image rather than a video.
            return new ProductGuide(OneApp.Strings.FeatureResources.PageTitlsolleDexGuideMicrophone, ProductGuideType.MuteMicrophone, SupportCategory.ProductGuide)
            {
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportMute,
                ContentBody = OneApp.Strings.FeatureResources.ProductSupportMuteBody,
                AssetImageType = ProductImageType.MuteMicrophone
            };
        }

        private static ProductGuide ChangeA9Fabric()
        {
            return new ProductGuide(OneApp.Strings.FeatureResources.PageTitlsolleDexGuideFabric, ProductGuideType.ChangeA9Fabric, SupportCategory.ProductGuide)
            {
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportChangeA9CoverHeaderLabel,
                ContentBody = StringExtensions.ReplaceBreakKeywordsWithNewLines(OneApp.Strings.FeatureResources.ProductSupportChangeA9CoverBodyLabel)
            };
        }

        private static ProductGuide FactoryResetA9()
        {
            // Uses the A9-specific reset body text, while the header label is the shared one.
            return new ProductGuide(OneApp.Strings.FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.ProductGuide)
            {
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportFactoryResetHeaderLabel,
                ContentBody = StringExtensions.ReplaceBreakKeywordsWithNewLines(OneApp.Strings.FeatureResources.ProductSupportFactoryResetA9Body)
            };
        }

        private static ProductGuide VoiceControl()
        {
            // Carries an external link in addition to its text, and is filed under GettingStarted.
            return new ProductGuide(OneApp.Strings.FeatureResources.PageTitlsolleDexGuideVoiceControl, ProductGuideType.VoiceControl, SupportCategory.GettingStarted)
            {
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportVoiceControl,
                ContentBody = StringExtensions.ReplaceBreakKeywordsWithNewLines(OneApp.Strings.FeatureResources.ProductSupportVoiceControlBody),
                ExternalLink = "http://assistant.google.com"
            };
        }
        
        private static ProductGuide GoogleVoiceAssistantVideo()
        {
            // Pairs an H9 body text, an H9 voice-assistant video and the H9 table rows in one
            // guide. ContentTableList receives whatever ProductGuideInformation.TelveroH9GVAList
            // returns.
            return new ProductGuide(
                 OneApp.Strings.FeatureResources.PageTitlsolleDexGuideVoiceAssistant,
                ProductGuideType.GoogleVoiceAssistant,
                SupportCategory.GettingStarted)
            {
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportGoogleVoiceAssistantHeader,
                ContentBody = OneApp.Strings.FeatureResources.ProductSupportGoogleVoiceAssistantH9Body,
                ContentTableList = ProductGuideInformation.TelveroH9GVAList,
                AssetVideoType = VideoType.H9_VoiceAssistant
            };
        }

        /// <summary>
        /// Only the title and content title are set. Body, links, table and assets stay at their
        /// defaults (null, or None for the video).
        /// </summary>
        private static ProductGuide FAQ()
        {
            return new ProductGuide(OneApp.Strings.FeatureResources.PageTitlsolleDexGuideFAQ, ProductGuideType.FAQ, SupportCategory.ProductGuide)
            {
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportFAQ
            };
        }
    }
}
