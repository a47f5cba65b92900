/*
 * Describes support-guide entries: a constructor fixes the title, guide type and support category,
 * and the other content properties are filled in by this class's private static factory methods
 * through object initializers. The content setters are private, so only code inside the class can
 * assign them, except ImageCircleProperties. Setting EmbeddedImageType also switches
 * AssetImageType to Embedded. Every instance starts with a large-cell header row of action and
 * gesture labels for its content table.
 */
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
        /// <summary>
        /// Backing field kept apart from the property so that its setter can also change
        /// AssetImageType.
        /// </summary>
        private ImageType _embeddedImageType;

        /// <summary>
        /// Fields not set here keep their defaults until an initializer assigns them: null for the
        /// strings and lists, VideoType.None for AssetVideoType, and the enum default for
        /// AssetImageType.
        /// </summary>
        public ProductGuide(string title, ProductGuideType type, SupportCategory category)
        {
            Title = title;
            Type = type;
            Category = category;
        }

        public string Title { get; }
        public ProductGuideType Type { get; }
        public SupportCategory Category { get; }

        /// <summary>
        /// This is the only content property with a public setter, so callers may assign it after
        /// the guide is built.
        /// </summary>
        public List<ConcentricCircleProperties> ImageCircleProperties { get; set; }
        public string ContentTitle { get; private set; }
        public string ContentBody { get; private set; }
        public string NoteBody { get; private set; }
        /// <summary>
        /// Defaults to None, so a guide without a video still reports a defined value.
        /// </summary>
        public VideoType AssetVideoType { get; private set; } = VideoType.None;
        /// <summary>
        /// Keeps the enum default unless it is assigned directly or through EmbeddedImageType.
        /// </summary>
        public ProductImageType AssetImageType { get; private set; }

        public ImageType EmbeddedImageType
        {
            get
            {
                return _embeddedImageType; // Return the private backing field value
            }
            // Initializers run in written order, so { EmbeddedImageType = x, AssetImageType =
            // ProductImageType.MuteMicrophone } ends with MuteMicrophone. In the reverse order, it
            // ends with Embedded.
            private set
            {
                _embeddedImageType = value;
                AssetImageType = ProductImageType.Embedded;
            }
        }

        public string ExternalLink { get; private set; }
        public Dictionary<string, string> Links { get; private set; }
        public List<ProductGuideModel> ContentTableList { get; private set; }
        /// <summary>
        /// Each tuple holds one symbol string and the rows listed under it.
        /// </summary>
        public List<(string symbol, List<ProductGuideModel> contentList)> LightInformationList { get; private set; }

        /// <summary>
        /// Each instance builds its own header model, and the private setter stops outside code
        /// from replacing it.
        /// </summary>
        public ProductGuideModel ContentTableHeader {get; private set; } = new ProductGuideModel(
                OneApp.Strings.FeatureResources.ProductSupportDailyUseAction,
                OneApp.Strings.FeatureResources.ProductSupportDailyUseGesture,
                ProductGuideCellTypeEnum.Large
                );



        /// <summary>
        /// The body text passes through StringExtensions.ReplaceBreakKeywordsWithNewLines before it
        /// is stored. Setting AssetVideoType to None here only restates the default.
        /// </summary>
        private static ProductGuide GettingStartedA9()
        {
            return new ProductGuide(OneApp.Strings.FeatureResources.PageTitlsolleDexGuideDailyUse, ProductGuideType.DailyUse, SupportCategory.GettingStarted)
            {
                ContentBody = StringExtensions.ReplaceBreakKeywordsWithNewLines(OneApp.Strings.FeatureResources.ProductSupportDailyUseA9Body),
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportDailyUseHeaderLabel,
                AssetVideoType = VideoType.None
            };
        }

        /// <summary>
        /// The body is stored exactly as the resource gives it. The image type is set directly
        /// rather than through EmbeddedImageType, so the Embedded override never applies.
        /// </summary>
        private static ProductGuide MuteMicrophone()
        {
            return new ProductGuide(OneApp.Strings.FeatureResources.PageTitlsolleDexGuideMicrophone, ProductGuideType.MuteMicrophone, SupportCategory.ProductGuide)
            {
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportMute,
                ContentBody = OneApp.Strings.FeatureResources.ProductSupportMuteBody,
                AssetImageType = ProductImageType.MuteMicrophone
            };
        }

        /// <summary>
        /// Only the title and the processed body are set, so the image and video values stay at
        /// their defaults.
        /// </summary>
        private static ProductGuide ChangeA9Fabric()
        {
            return new ProductGuide(OneApp.Strings.FeatureResources.PageTitlsolleDexGuideFabric, ProductGuideType.ChangeA9Fabric, SupportCategory.ProductGuide)
            {
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportChangeA9CoverHeaderLabel,
                ContentBody = StringExtensions.ReplaceBreakKeywordsWithNewLines(OneApp.Strings.FeatureResources.ProductSupportChangeA9CoverBodyLabel)
            };
        }

        /// <summary>
        /// Built the same way as ChangeA9Fabric, with a fixed title, a processed body, and default
        /// image and video values.
        /// </summary>
        private static ProductGuide FactoryResetA9()
        {
            return new ProductGuide(OneApp.Strings.FeatureResources.PageTitlsolleDexGuideFactoryReset, ProductGuideType.FactoryReset, SupportCategory.ProductGuide)
            {
                ContentTitle = OneApp.Strings.FeatureResources.ProductSupportFactoryResetHeaderLabel,
                ContentBody = StringExtensions.ReplaceBreakKeywordsWithNewLines(OneApp.Strings.FeatureResources.ProductSupportFactoryResetA9Body)
            };
        }

        /// <summary>
        /// Among the factories here, only this one fills ExternalLink, and it uses a fixed web
        /// address.
        /// </summary>
        private static ProductGuide VoiceControl()
        {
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
        /// Only ContentTitle is set, so ContentBody stays null for this guide.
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
