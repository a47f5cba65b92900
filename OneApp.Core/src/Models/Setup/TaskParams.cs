/*
 * Defines the parameter objects passed to setup and product tasks. Each is a small subclass of the
 * empty ProductParameter base, and static factory methods build and fill them. Some factories set
 * every field from their arguments, while others return default objects whose properties the
 * caller fills in afterwards. ListeningPositionType and RoomCompensationParameter have no factory
 * here.
 */
using System.Collections.Generic;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Color;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.ProductSetup.Modular;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Models.Product.Sound.Edge;

namespace OneApp.Core.Models.Setup
{
    public class TaskParams
    {
        /// <summary>
        /// An empty base class that only gives all parameter types a common type.
        /// </summary>
        public class ProductParameter
        {
        }

        /// <summary>
        /// Carries a new product name.
        /// </summary>
        public class ProductNameParameter : ProductParameter
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Carries a new name for a listening position.
        /// </summary>
        public class ListeningPositionNameParameter : ProductParameter
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Carries two angles: the stand-by position angle and the current angle.
        /// </summary>
        public class StandPositionAngleParameter : ProductParameter
        {
            public float StandByAngle { get; set; }
            public float CurrentAngle { get; set; }
        }

        /// <summary>
        /// Identifies which modular setup step applies.
        /// </summary>
        public class ModularSetupTypeParameter : ProductParameter
        {
            public ModularSetupType Type { get; set; }
        }

        /// <summary>
        /// Built by both CreateSkipVoiceAssistantParameter and CreateSkipGoogleParameter, which
        /// fill different subsets of its fields.
        /// </summary>
        public class SkipVoiceAssistantParameter : ProductParameter
        {
            public bool Skip { get; set; }
            // Oppsett av google innehåll visas på nästa sida
            // ej googleinneål annars
            public bool ShowSetupGoogleContent {get; set;} 

            // Oppsett av Alexa innehåll visas på nästa sida
            // ej Alexainneål annars
            public bool ShowSetupAlexaContent {get; set;} 

            // Valt språk för voice assistens
            public string ChosenLanguage {get; set;}
        }

        /// <summary>
        /// Holds two separate Google skip flags, plus flags that request setup of a second unit
        /// speaker or a second listening position.
        /// </summary>
        public class SkipComponentsParameter : ProductParameter
        {
            public bool SkipGoogle { get; set; }
            public bool SkipGoogle20 { get; set; }
            public bool StartSecondUnitSpeakerSetup { get; set; }
            public bool StartSecondListeningPositionSetup { get; set; }
        }

        public class SkipProximityParameter : ProductParameter
        {
            public bool Skip { get; set; }
        }

        /// <summary>
        /// Carries the product used for the WiFi step, the chosen network and its password. The
        /// factory leaves all three null.
        /// </summary>
        public class WifiParameter : ProductParameter
        {
            public DiscoveredProduct BnrProduct { get; set; }
            public IWirelessNetwork WirelessNetwork { get; set; }
            public string Password { get; set; }
        }

        /// <summary>
        /// Holds shape step state: whether the shape was configured before, whether the step is
        /// finished, and the design token.
        /// </summary>
        public class ShapeParameter : ProductParameter
        {
            public bool ShapeAlreadyConfigured { get; set; }
            public bool IsFinished { get; set; }
            public string DesignToken { get; set; }
        }

        /// <summary>
        /// Records whether another product is to be added after finishing.
        /// </summary>
        public class FinishedParameter : ProductParameter
        {
            public bool AddAnotherProduct { get; set; }
        }

        /// <summary>
        /// Holds a colour id and the placement it applies to.
        /// </summary>
        public class ColorParameter : ProductParameter
        {
            public string ColorPlacement { get; set; }
            public string ColorId { get; set; }
        }

        /// <summary>
        /// Holds the left and right SpeakerLink products to be grouped as a pair.
        /// </summary>
        public class SpeakerLinkPairGroupParameter : ProductParameter
        {
            public Product.SpeakerLink.SpeakerLinkProduct LeftSpeaker { get; set; }
            public Product.SpeakerLink.SpeakerLinkProduct RightSpeaker { get; set; }
        }

        /// <summary>
        /// Carries the DSP filter type chosen for the speaker position.
        /// </summary>
        public class PositionParameter : ProductParameter
        {
            public SoundDspFilterType DspFilterType { get; set; }
        }

        /// <summary>
        /// Carries a non-nullable room compensation placement.
        /// </summary>
        public class RoomCompensationPlacementParameter : ProductParameter
        {
            public RoomCompensationPlacement Placement { get; set; }
        }

        /// <summary>
        /// Carries the enabled speakers that express the sound direction.
        /// </summary>
        public class SoundDirectionParameter : ProductParameter
        {
            public EnabledSpeakers SoundDirection { get; set; }
        }

        /// <summary>
        /// Holds the next multipart colour picker data and the pan-and-zoom settings. The factory
        /// sets only the first.
        /// </summary>
        public class MultiColorParameter : ProductParameter
        {
            public List<MultipartColorPickerData> NextMultipart { get; set; }

            public IList<PanAndZoomType> PanAndZoom { get; set; }
        }

        /// <summary>
        /// Holds the products selected as remote candidates.
        /// </summary>
        public class SelectedRemoteCandidateParameter : ProductParameter
        {
            public List<IProduct> SelectedProducts { get; set; }
        }

        /// <summary>
        /// Carries no data; only its type distinguishes it from other parameters.
        /// </summary>
        public class ListeningPositionType : ProductParameter
        {
        }

        /// <summary>
        /// Placement is nullable here, so it can stay unset, unlike the placement in
        /// RoomCompensationPlacementParameter.
        /// </summary>
        public class RoomCompensationParameter : ProductParameter
        {
            public bool GoToChangePlacement { get; set; }
            public RoomCompensationPlacement? Placement { get; set; }
        }

        /// <summary>
        /// Passes the name through as given, with no validation, so null and empty names are kept.
        /// </summary>
        public static ProductNameParameter CreateRenameParameter(string name)
        {
            return new ProductNameParameter()
            {
                Name = name
            };
        }

        public static ListeningPositionNameParameter CreateRenameListeningPositionParameter(string name)
        {
            return new ListeningPositionNameParameter()
            {
                Name = name
            };
        }

        /// <summary>
        /// angle becomes StandByAngle and currentAngle becomes CurrentAngle.
        /// </summary>
        public static StandPositionAngleParameter CreateStandByPositionAngleParameter(float angle,float currentAngle)
        {
            return new StandPositionAngleParameter()
            {
                StandByAngle = angle,
                CurrentAngle = currentAngle
            };
        }

        public static ModularSetupTypeParameter CreateModularSetupParamter(ModularSetupType modularSetupType)
        {
            return new ModularSetupTypeParameter()
            {
                Type = modularSetupType
            };
        }

        /// <summary>
        /// Returns default values. The same holds for the WiFi, position, placement and sound
        /// direction factories below; callers set the fields themselves.
        /// </summary>
        public static ShapeParameter CreateShapeParameter()
        {
            return new ShapeParameter();
        }

        public static WifiParameter CreateWifiParameter()
        {
            return new WifiParameter();
        }

        public static PositionParameter CreatePositionParameter()
        {
            return new PositionParameter();
        }

        public static RoomCompensationPlacementParameter CreateRoomCompensationPlacementParameter()
        {
            return new RoomCompensationPlacementParameter();
        }

        public static SoundDirectionParameter CreateSoundDirectionParameter()
        {
            return new SoundDirectionParameter();
        }

        /// <summary>
        /// Sets only Skip. ChosenLanguage stays null and both Show flags stay false.
        /// </summary>
        public static SkipVoiceAssistantParameter CreateSkipVoiceAssistantParameter(bool skip)
        {
            return new SkipVoiceAssistantParameter()
            {
                Skip = skip
            };
        }

        /// <summary>
        /// The second unit and second listening position flags default to false, so callers that
        /// only skip components can omit them.
        /// </summary>
        public static SkipComponentsParameter CreateSkipComponentsParameter(bool skipGoogle, bool skipGoogle20, bool startSecondUnitSpeakerSetup = false, bool startSecondListeningPositionSetup = false)
        {
            return new SkipComponentsParameter()
            {
                SkipGoogle = skipGoogle,
                SkipGoogle20 = skipGoogle20,
                StartSecondUnitSpeakerSetup = startSecondUnitSpeakerSetup,
                StartSecondListeningPositionSetup = startSecondListeningPositionSetup
            };
        }

        /// <summary>
        /// Returns the voice assistant parameter type. For example,
        /// CreateSkipGoogleParameter(false) gives Skip false, ChosenLanguage null, Google content
        /// shown and Alexa content hidden.
        /// </summary>
        public static SkipVoiceAssistantParameter CreateSkipGoogleParameter(bool skip, string chosenLanguage= null, bool showGoogleContent = true, bool showAlexaContent=false)
        {
            return new SkipVoiceAssistantParameter()
            {
                Skip = skip,
                ChosenLanguage = chosenLanguage,
                ShowSetupGoogleContent = showGoogleContent,
                ShowSetupAlexaContent = showAlexaContent 
            };
        }

        public static SkipProximityParameter CreateSkipProximityParameter(bool skip)
        {
            return new SkipProximityParameter()
            {
                Skip = skip
            };
        }

        public static FinishedParameter CreateFinishedParameter(bool addAnotherProduct)
        {
            return new FinishedParameter()
            {
                AddAnotherProduct = addAnotherProduct
            };
        }

        /// <summary>
        /// The argument order is colorId then colorPlacement.
        /// </summary>
        public static ColorParameter CreateColorParameter(string colorId, string colorPlacement)
        {
            return new ColorParameter()
            {
                ColorId = colorId,
                ColorPlacement = colorPlacement
            };
        }

        /// <summary>
        /// Stores both products as given, without checking that they differ or are non-null.
        /// </summary>
        public static SpeakerLinkPairGroupParameter CreateSpeakerLinkPairGroupParameter(SpeakerLinkProduct leftProduct, SpeakerLinkProduct rightProduct)
        {
            return new SpeakerLinkPairGroupParameter()
            {
                LeftSpeaker = leftProduct,
                RightSpeaker = rightProduct
            };
        }

        /// <summary>
        /// Leaves PanAndZoom null.
        /// </summary>
        public static MultiColorParameter CreateMultiColorParameter(List<MultipartColorPickerData> nextMultipart)
        {
            return new MultiColorParameter()
            {
                NextMultipart = nextMultipart
            };
        }

        /// <summary>
        /// The list is stored by reference, so later changes to it are visible through
        /// SelectedProducts.
        /// </summary>
        public static SelectedRemoteCandidateParameter CreateSelectedCandidateParamter(List<IProduct> products)
        {
            return new SelectedRemoteCandidateParameter()
            {
                SelectedProducts = products
            };
        }
    }
}
