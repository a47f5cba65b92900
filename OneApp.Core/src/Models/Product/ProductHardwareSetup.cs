/*
 * Holds the text of a product's hardware setup hint as two header and body pairs, one for powering
 * the product and one for its status lights. It exposes one fixed, read-only instance per product
 * family or accessory. Each static instance is built once, on first use of the type, from
 * localized strings in FeatureResources. Callers pick the instance that fits the product rather
 * than building their own. Many instances reuse the same strings, and an empty string in any of
 * the four slots means that part has nothing to show.
 */
using OneApp.Strings;

namespace OneApp.Core.Models.Product
{
    public class ProductHardwareSetup
    {
        /// <summary>
        /// Not read by any member shown in this class.
        /// </summary>
        private const string LoremIpsum = "Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua.";

        /// <summary>
        /// An empty header or body means that part of the hint has nothing to show; TV, Zaldelio and
        /// the accessories carry no lights text.
        /// </summary>
        public ProductHardwareSetup(string powerLabelHeader, string powerLabelBody, string lightsLabelHeader, string lightsLabelBody)
        {
            // Values are stored exactly as given with no null check, so a null passed here stays
            // null rather than becoming empty.
            PowerLabelHeader = powerLabelHeader;
            PowerLabelBody = powerLabelBody;
            LightsLabelHeader = lightsLabelHeader;
            LightsLabelBody = lightsLabelBody;
        }

        /// <summary>
        /// All four are get-only, so the shared static instances below can't be changed by one
        /// caller for every other.
        /// </summary>
        public string PowerLabelHeader { get; }
        public string PowerLabelBody { get; }
        public string LightsLabelHeader { get; }
        public string LightsLabelBody { get; }

       /// <summary>
       /// Carries the same four strings as Edge, the standard power pair with the standard lights
       /// pair. They are still separate objects, so comparing the two by reference gives false.
       /// </summary>
       public static ProductHardwareSetup Flexible { get; } = new(FeatureResources.PowerSetupLabelHeader,
            FeatureResources.PowerSetupLabelBody, FeatureResources.LightsSetupLabelHeader, FeatureResources.LightsSetupLabelBody);

        public static ProductHardwareSetup Edge { get; } = new(FeatureResources.PowerSetupLabelHeader, FeatureResources.PowerSetupLabelBody,
            FeatureResources.LightsSetupLabelHeader, FeatureResources.LightsSetupLabelBody);

        /// <summary>
        /// Swaps in the PA power header and body and keeps the standard lights pair.
        /// </summary>
        public static ProductHardwareSetup BT { get; } = new(FeatureResources.PowerSetupPALabelHeader, FeatureResources.PowerSetupPALabelBody,
            FeatureResources.LightsSetupLabelHeader, FeatureResources.LightsSetupLabelBody);

        /// <summary>
        /// TV-specific power text; both lights strings are empty, so there is no lights part.
        /// </summary>
        public static ProductHardwareSetup TV { get; } = new(FeatureResources.PowerSetupTVLabelHeader, FeatureResources.PowerSetupTVLabelBody,
            string.Empty, string.Empty);

        /// <summary>
        /// Standard power header with its own body; no lights part.
        /// </summary>
        public static ProductHardwareSetup Harmony { get; } = new(FeatureResources.PowerSetupLabelHeader, FeatureResources.PowerSetupTVHarmonyLabelBody,
            string.Empty, string.Empty);

        /// <summary>
        /// The only instance with its own lights header and lights body; the power header is the
        /// standard one.
        /// </summary>
        public static ProductHardwareSetup Moment { get; } = new(FeatureResources.PowerSetupLabelHeader, FeatureResources.PowerSetupMomentBodyLabel,
            FeatureResources.LightsSetupMomentLabelHeader, FeatureResources.LightsSetupMomentLabelBody);

        /// <summary>
        /// Standard power header with its own body; no lights part.
        /// </summary>
        public static ProductHardwareSetup Zaldelio { get; } = new(FeatureResources.PowerSetupLabelHeader, FeatureResources.PowerSetupZaldelioLabelBody,
            string.Empty, string.Empty);

        /// <summary>
        /// This and the next two instances differ from the standard set only in the power body.
        /// </summary>
        public static ProductHardwareSetup Core { get; } = new(FeatureResources.PowerSetupLabelHeader, FeatureResources.PowerSetupCoreLabelBody, 
            FeatureResources.LightsSetupLabelHeader, FeatureResources.LightsSetupLabelBody);

        public static ProductHardwareSetup Essence { get; } = new(FeatureResources.PowerSetupLabelHeader,
            FeatureResources.PowerSetupEssenceLabelBody, FeatureResources.LightsSetupLabelHeader, FeatureResources.LightsSetupLabelBody);

        public static ProductHardwareSetup Playmaker { get; } = new(FeatureResources.PowerSetupLabelHeader,
            FeatureResources.PowerSetupPlaymakerLabelBody, FeatureResources.LightsSetupLabelHeader, FeatureResources.LightsSetupLabelBody);

        #region Streaming accessories

        /// <summary>
        /// Every instance in this region uses the PA power header except DE16, which has its own
        /// header, and none of them has lights text.
        /// </summary>
        public static ProductHardwareSetup H4 { get; } = new(FeatureResources.PowerSetupPALabelHeader, FeatureResources.PowerSetupH4H5LabelBody,
            string.Empty, string.Empty);

        public static ProductHardwareSetup E6H5Earset { get; } = new(FeatureResources.PowerSetupPALabelHeader,
            FeatureResources.PowerSetupE6LabelBody, string.Empty, string.Empty);

        public static ProductHardwareSetup E8 { get; } = new(FeatureResources.PowerSetupPALabelHeader,
            FeatureResources.PowerSetupPAE8LabelBody, string.Empty, string.Empty);

        public static ProductHardwareSetup H8I { get; } = new(FeatureResources.PowerSetupPALabelHeader, FeatureResources.PowerSetupH8ILabelBody,
            string.Empty, string.Empty);

        public static ProductHardwareSetup HeadphoneSlider { get; } = new(FeatureResources.PowerSetupPALabelHeader,
            FeatureResources.PowerSetupPASliderLabelBody, string.Empty, string.Empty);

        /// <summary>
        /// Own power header and body, unlike the rest of this region.
        /// </summary>
        public static ProductHardwareSetup DE16 { get; } = new(FeatureResources.PowerSetupDE16LabelHeader, FeatureResources.PowerSetupDE16LabelBody,
            string.Empty, string.Empty);
        
        public static ProductHardwareSetup HeadphoneButtonRight { get; } = new(FeatureResources.PowerSetupPALabelHeader,
            FeatureResources.PowerSetupPAButtonRightBody, string.Empty, string.Empty);

        #endregion

        /// <summary>
        /// The lights body is the wait-for-light string instead of the usual lights body, while the
        /// header stays standard.
        /// </summary>
        public static ProductHardwareSetup MozartSetup { get; } = new(FeatureResources.PowerSetupLabelHeader, FeatureResources.PowerSetupLabelBody,
            FeatureResources.LightsSetupLabelHeader, FeatureResources.PowerSetupLabelWaitForLightWithNoTags);

        /// <summary>
        /// Power header left empty, so only the power body shows for this entry; the lights pair
        /// matches the previous instance.
        /// </summary>
        public static ProductHardwareSetup A9_Gen5_Setup { get; } = new(string.Empty, FeatureResources.PowerSetupLabelBody,
            FeatureResources.LightsSetupLabelHeader, FeatureResources.PowerSetupLabelWaitForLightWithNoTags);

        /// <summary>
        /// This and the next two instances share exactly the same strings: the BodyBack power body,
        /// the NotRounded lights header and the wait-for-light lights body.
        /// </summary>
        public static ProductHardwareSetup CA44Setup { get; } = new(FeatureResources.PowerSetupLabelHeader, FeatureResources.PowerSetupLabelBodyBack,
            FeatureResources.LightsSetupLabelHeaderNotRounded, FeatureResources.PowerSetupLabelWaitForLightWithNoTags);

        public static ProductHardwareSetup CA33Setup { get; } = new(FeatureResources.PowerSetupLabelHeader, FeatureResources.PowerSetupLabelBodyBack,
            FeatureResources.LightsSetupLabelHeaderNotRounded, FeatureResources.PowerSetupLabelWaitForLightWithNoTags);

        public static ProductHardwareSetup Harmony2ndGen { get; } = new(FeatureResources.PowerSetupLabelHeader, FeatureResources.PowerSetupLabelBodyBack,
            FeatureResources.LightsSetupLabelHeaderNotRounded, FeatureResources.PowerSetupLabelWaitForLightWithNoTags);

        /// <summary>
        /// Standard power header with the Halo power body; no lights part.
        /// </summary>
        public static ProductHardwareSetup ZenithSetup { get; } = new(FeatureResources.PowerSetupLabelHeader, FeatureResources.PowerSetupLabelBodyHalo,
            string.Empty, string.Empty);

        /// <summary>
        /// Generic power pair and no lights part; BaldwinEvaluationBoard, DP8 and DP9 reuse exactly
        /// these strings.
        /// </summary>
        public static ProductHardwareSetup GenericPower { get; } = new(FeatureResources.PowerSetupGenericLabelHeader,
            FeatureResources.PowerSetupGenericLabelBody, string.Empty, string.Empty);
        
        public static ProductHardwareSetup BaldwinEvaluationBoard { get; } = new(FeatureResources.PowerSetupGenericLabelHeader,
            FeatureResources.PowerSetupGenericLabelBody, string.Empty, string.Empty);

        public static ProductHardwareSetup DP8 { get; } = new(FeatureResources.PowerSetupGenericLabelHeader,
            FeatureResources.PowerSetupGenericLabelBody, string.Empty, string.Empty);

        /// <summary>
        /// Both body slots are empty and the level strings fill the two header slots, so each part
        /// is a header without a body.
        /// </summary>
        public static ProductHardwareSetup JalnoroLevel { get; } = new(FeatureResources.PowerSetupLabelBodyLevel,
            string.Empty, FeatureResources.LightsSetupLabelBodyLevel, string.Empty);

        /// <summary>
        /// Standard power pair, plus a lights header that waits for the play button, with an empty
        /// lights body.
        /// </summary>
        public static ProductHardwareSetup JalnoroEmerge { get; } = new(FeatureResources.PowerSetupLabelHeader,
            FeatureResources.PowerSetupLabelBody, FeatureResources.LightsSetupLabelHeaderWaitForPlayButton, string.Empty);

        /// <summary>
        /// Own power header and body; no lights part.
        /// </summary>
        public static ProductHardwareSetup Contour { get; } = new(FeatureResources.PowerSetupContourLabelHeader,
            FeatureResources.PowerSetupContourLabelBody, string.Empty, string.Empty);

        /// <summary>
        /// Identical strings to GenericPower.
        /// </summary>
        public static ProductHardwareSetup DP9 { get; } = new(FeatureResources.PowerSetupGenericLabelHeader,
            FeatureResources.PowerSetupGenericLabelBody, string.Empty, string.Empty);
    }
}
