/*
 * Builds an in-memory table of choices for the beta feedback form and answers two kinds of query
 * against it. Each entry pairs a MozartBetaFeedbackDictionaryEnum category with a string code and
 * a display text. The constructor runs the overridable builder, which sends every entry through
 * one protected add helper into a single private list. The public getters then scan that list,
 * either by category alone or by category and code together. The base builder adds 50 Features, 7
 * Occurrance, 2 YesNo, 13 Products and 24 Sources entries, and the list getter returns each
 * category in the order its entries were added.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models.Enums;
using OneApp.Strings;
using GALDALIA.Mobile.Features.Products.MozartBetaFeedback;

namespace OneApp.Utilities.Helpers
{
    /// <summary>
    /// Holds the fixed choice lists for the beta feedback form. Each entry pairs a category, a code
    /// and a display text. The whole list is built once, in the constructor, and nothing in this
    /// class changes it afterwards.
    /// </summary>
    public class MozartBetaFeedbackDictionaryHelper
    {
        /// <summary>
        /// Feature codes are 32-character hex strings, while the other categories use numeric
        /// strings. Lookups always match on both category and code, so the two formats only need to
        /// be unique within their own category.
        /// </summary>
        protected const string AdaptiveTuningKey = "be76fe69dfaa4a7bac300d06901ab670";
        /// <summary>
        /// These are const, so any derived class in another assembly that uses them gets the values
        /// compiled in; changing a code here also means rebuilding that assembly. Lookups compare
        /// codes with string ==, which is ordinal and case-sensitive, so an upper-case spelling of
        /// one of these lower-case codes matches nothing.
        /// </summary>
        protected const string AlarmsAndTimersKey = "5fb896a27f2a4b34935ea21b97cbca98";
        protected const string BeamWidthControlKey = "3d7bff07c728446bbd58d494b5d632d8";
        protected const string DranolorMultiroomKey = "d87ed18de2854f9689be033ac42dddaf";
        protected const string DranolorSurroundKey = "1009927afc5f4e16ba652b4b7be5e00c";
        protected const string BelsabexKey = "0356bb4ca3144b36871865043f6b2bf8";
        protected const string JalnoroLevelBatteryKey = "15ae0b6ccc12456093525fcb84a39181";
        protected const string BluetoothKey = "55ae24ed2cc24f38809f1787fccb5f07";
        protected const string CableKey = "15ab9ebb3042406495cec03d109432db";
        protected const string ChangeBassKey = "70625eda180c48cbb41a897345e51e4f";
        protected const string ChangeProductColorInAppKey = "3d1c238ea4a0741cbb02cf5251cacdf4";
        protected const string ChangeTrebleKey = "02b103c640a5482d8e0dd784a206bed3";
        protected const string DesignKey = "4752abb804234039bed18fd886f17e0d";
        protected const string ExplorativeTestingKey = "2bf2315702414ae88ac5ac9e4c2a6304";
        protected const string FavoritesKey = "717c5f28e3dc4d9e8be8c7d2e3159610";
        protected const string GlassTopTouchControlKey = "3ab27c5e80014bb6b34dcf37115a33f8";
        protected const string GoogleCastKey = "2894fd186dc84ddab223265c53faeaaf";
        protected const string GoogleHomeKey = "66d705714a534718ae27fa7ecfdd93fd";
        protected const string HardwareKey = "63089721f15843b9962012b8299024d3";
        protected const string HomeAutomationKey = "3445aaae622c4fda81aa79489446de05";
        protected const string IssueRetestKey = "555357ddcb244c6ab288973981b4c114";
        protected const string LEDsKey = "c7e2a3d79537403bacaa263719de40b0";
        protected const string ManualKey = "af38a345f16e437c94ba8803da715c20";
        protected const string MicrophoneKey = "10267aaed3de4cb7a1adef1f68d92f50";
        protected const string MobileApplicationKey = "555c5498b3e14693807feeef5bd27abe";
        protected const string MozartDigitalPlatformKey = "09077e8942a64a61bcb9e9b84df95420";
        protected const string NameProductInAppKey = "24baa9eb7a7eaf0322ce92f35d2dbc32";
        protected const string OtherKey = "0e69044b60a7422d9a2e01a85b2a62f0";
        protected const string PowerlinkKey = "1c91f6775e48415d9d380ef3d4e4ec8b";
        protected const string PresetsKey = "9f4dc7b31b5a46628aa695d3024f6363";
        protected const string QuickStartGuideKey = "555d8a6fb38747cc97621f55157bddba";
        protected const string RegressionTestKey = "5591c114e8bf4e82a9f82502c582483e";
        protected const string RemoteKey = "f46b9420427a44ebb02bfdce1940a61c";
        protected const string RoomCompensationKey = "feec8aa84f8a4ce0ae86164dee0dcdce";
        protected const string SetupKey = "ce76da7d6801443aafac03ec3d4e86a3";
        protected const string SetupTheProductKey = "c5d34da759c84d7593b1e5a2a070fba2";
        protected const string SoftwareUpdateKey = "d3aef75ec14246ff9d5787ab05a66252";
        protected const string SoundModesKey = "3c5f476c05da4691965679ca6da4690a";
        protected const string SoundQualityKey = "7ff0187b7720427180416799cde9b9e7";
        protected const string SpotifyConnectKey = "d2d83824e02d4d2b98617f29286dfa01";
        protected const string StabilityAndConnectivityKey = "9618e2b8ee13480793a619bbcd0b7e54";
        protected const string StandAloneExperienceKey = "92bf75f776834688b523b38875b91edf";
        protected const string StereoPairExperienceKey = "f84d1cdcd756462c8139618625c5f9ad";
        protected const string TidalConnectKey = "b4680264d9224777b1aba89b9bf3ef32";
        protected const string TouchControlKey = "32580855c1fb4d73821e6236b462f086";
        protected const string UnboxingExperienceKey = "fcfaffac87014ff68f1c0948b295a0aa";
        protected const string UpdatingMobileAppKey = "ea541955d0c346f4619a097565c4c5eb";
        protected const string ViewPariedDevicesKey = "1757c00b51ab476b9415705b933eb78d";
        protected const string VoiceAssistanceKey = "898838c1548142f49a644087176da5cf";
        protected const string WirelessPowerlinkKey = "c51ca6c709954d79adf018e6235a2fac";

        /// <summary>
        /// Occurrence codes form the consecutive run 30283 to 30289. YesNo codes continue that run
        /// at 30290 and 30291.
        /// </summary>
        protected const string EveryTimeKey = "30283";
        protected const string AlmostEveryTimeKey = "30284";
        protected const string InconsistentButFrequentlyKey = "30285";
        protected const string InconsistentButRarelyKey = "30286";
        /// <summary>
        /// The list getter does not sort by code, so the Occurrance choices come out in the order
        /// of the Add calls below; for this category that order happens to match the rising codes.
        /// </summary>
        protected const string VeryFrequentlyKey = "30287";
        protected const string RarelyKey = "30288";
        protected const string OnlyOnceKey = "30289";

        /// <summary>
        /// The YesNo codes share the plain numeric format of the other categories, but a lookup
        /// still needs the YesNo category: GetValueForKeyAndType with Occurrance and "30290" finds
        /// no entry, because 30290 is registered only under YesNo.
        /// </summary>
        protected const string NoKey = "30290";
        protected const string YesKey = "30291";

        /// <summary>
        /// Product codes are not in numeric order. 25879 comes first, then the run 21000 to 21006,
        /// then 42674, 35661 to 35663 and 47019. The list getter keeps insertion order, so the
        /// Products choices appear in this order and not sorted by code.
        /// </summary>
        protected const string JalnoroTheatreKey = "25879";
        protected const string JalnoroLevelKey = "21000";
        protected const string JalnoroLevelGoogleAssistantKey = "21001";
        protected const string JalnoroEmergeKey = "21002";
        protected const string JalnoroEmergeGoogleAssistantKey = "21003";
        protected const string JalnoroBalanceKey = "21004";
        protected const string JalnoroBalanceGoogleAssistantKey = "21005";
        protected const string Zaldelio28Key = "21006";
        protected const string Zaldelio8Key = "42674";
        protected const string JalnoroA95thGenKey = "35661";
        protected const string Jalnoro23rdGenKey = "35662";
        protected const string JalnoroA5Key = "35663";
        /// <summary>
        /// This is the highest product code and is also added last, so it ends the Products list.
        /// Codes are not required to rise, as 25879 before 21000 shows.
        /// </summary>
        protected const string BeoconnectCoreKey = "47019";


        /// <summary>
        /// Source codes reuse display names that Features also uses, such as "Bluetooth" or "Google
        /// Cast", but with different codes. Pass the category that matches the form field, or the
        /// lookup will not find the entry.
        /// </summary>
        protected const string NotOnListKey = "20917";
        /// <summary>
        /// Source codes are not sorted either: the first Sources entries added below carry 20925,
        /// 30180 and 52846, in that order. Anyone who expects the form list to be ordered by code
        /// has to sort the copy returned by GetKeyValuePairsForType.
        /// </summary>
        protected const string AirplayKey = "20925";
        protected const string AppleTVKey = "30180";
        protected const string DranolorSurroundSourceKey = "52846";
        protected const string WisaKey = "24901";
        protected const string WiredPowerlinkKey = "24902";
        protected const string StereoPairKey = "24899";
        protected const string GoogleHomeSourceKey = "20924";
        protected const string GoogleCastSourceKey = "36594";
        protected const string SpotifyConnectSourceKey = "20926";
        protected const string TidalKey = "29454";
        protected const string RalvinexRadioKey = "20927";
        protected const string DeezerKey = "20928";
        protected const string TuneInKey = "20922";
        protected const string MobileAppSourceKey = "48246";
        protected const string DranolorMultiroomSourceKey = "20929";
        protected const string BluetoothSourceKey = "20918";
        protected const string USBSourceKey = "20919";
        protected const string LineInKey = "20920";
        protected const string DigitalAnalogKey = "20921";
        protected const string HDMIeARCKey = "29241";
        protected const string HDMIARCKey = "29242";
        protected const string OpticalDigitalCableKey = "20930";
        protected const string NotOnListSourceKey = "20923";
        /// <summary>
        /// 20933 is not the highest source code, yet this entry ends the Sources list, because it
        /// is the last one added.
        /// </summary>
        protected const string NotConnectedToAnythingKey = "20933";

        /// <summary>
        /// Initialised by a field initializer, so the list already exists when the constructor
        /// calls the overridable builder below.
        /// </summary>
        private readonly List<MozartBetaFeedbackKeyValue> _listOfKeyValuePairs = new List<MozartBetaFeedbackKeyValue>();

        /// <summary>
        /// CreateListOfKeyValuePairs is virtual and is called from here. An override therefore runs
        /// before the derived class's constructor body, so it must not depend on state that body
        /// sets up.
        /// </summary>
        public MozartBetaFeedbackDictionaryHelper()
        {
            // The list is filled only by this call. If an override does not call the base builder,
            // none of the base entries exist. GetValueForKeyAndType then finds nothing even for
            // codes such as YesKey, and GetKeyValuePairsForType returns empty lists for every
            // category the override leaves out.
            CreateListOfKeyValuePairs();
        }

        /// <summary>
        /// Returns the display text for a code within one category. If the same pair was added
        /// twice, the first one added wins. The result of FirstOrDefault is dereferenced directly,
        /// so callers should only pass a code that is registered under the given category.
        /// </summary>
        public string GetValueForKeyAndType(MozartBetaFeedbackDictionaryEnum type, string key)
        {
            // Where walks the whole list on every call, so each lookup is one pass over the 96
            // entries the base builder adds; nothing is cached or indexed. Both conditions must
            // hold. For example, type Sources with "20918" matches the Bluetooth source entry,
            // while type Features with "20918" matches nothing, because that code is registered
            // only under Sources.
            return _listOfKeyValuePairs
    .Where(x => x.Type == type && x.Key == key)
    .FirstOrDefault().Value;
        }

        /// <summary>
        /// Returns a new list each call, so callers may sort or modify it without affecting the
        /// stored entries. Where keeps insertion order, so the order of the Add calls below is the
        /// order returned. A category with no entries yields an empty list, not null.
        /// </summary>
        public List<MozartBetaFeedbackKeyValue> GetKeyValuePairsForType(MozartBetaFeedbackDictionaryEnum type)
        {
            // Example: YesNo gives two entries, Yes then No, and Occurrance gives seven with codes
            // 30283 to 30289 in that order. The cost is one full pass over the list per call,
            // whichever category is asked for.
            return _listOfKeyValuePairs
                .Where(x => x.Type == type)
                .ToList();
        }

        /// <summary>
        /// Entries are grouped by category, and within each group the call order becomes the order
        /// returned by GetKeyValuePairsForType. Derived classes can override this to supply a
        /// different set. They can call the base method first to extend it, and can reuse the
        /// protected code constants.
        /// </summary>
        protected virtual void CreateListOfKeyValuePairs()
        {
            // Some texts come from FeatureResources and some are literal brand or protocol names.
            // Both are captured as strings at construction time, so later changes to what a
            // resource property returns do not reach an existing instance.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, AdaptiveTuningKey, FeatureResources.ProductBetaFeedbackKeysAdaptiveTuning);
            // The Features entries are added in the same order in which the feature constants are
            // declared above, and that order is what the form shows. A new feature added at the
            // matching place in both keeps the declarations and the form list in step.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, AlarmsAndTimersKey, FeatureResources.ProductControlAlarmsAndTimers);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, BeamWidthControlKey, FeatureResources.ProductBetaFeedbackKeysBeamWidthControl);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, DranolorMultiroomKey, "Dranolor Multiroom");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, DranolorSurroundKey, "Dranolor Surround");
            // This text, like the favourites, presets and remote texts further down, comes from a
            // resource that belongs to other screens. Rewording such a resource there also changes
            // what this form shows.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, BelsabexKey, FeatureResources.RemoteControlsBelsabexTitle);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, JalnoroLevelBatteryKey, FeatureResources.ProductBetaFeedbackKeysJalnoroLevelBattery);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, BluetoothKey, "Bluetooth");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, CableKey, FeatureResources.ProductBetaFeedbackKeysCable);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, ChangeBassKey, FeatureResources.ProductBetaFeedbackKeysChangeBass);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, ChangeProductColorInAppKey, FeatureResources.ProductBetaFeedbackKeysChangsolleDexColorInApp);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, ChangeTrebleKey, FeatureResources.ProductBetaFeedbackKeysChangeTreble);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, DesignKey, FeatureResources.ProductBetaFeedbackKeysDesign);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, ExplorativeTestingKey, FeatureResources.ProductBetaFeedbackKeysExplorativeTesting);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, FavoritesKey, FeatureResources.ProductSupportFavourites);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, GlassTopTouchControlKey, FeatureResources.ProductBetaFeedbackKeysGlassTopTouchControl);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, GoogleCastKey, "Google Cast");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, GoogleHomeKey, "Google Home");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, HardwareKey, FeatureResources.ProductBetaFeedbackKeysHardware);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, HomeAutomationKey, FeatureResources.ProductBetaFeedbackKeysHomeAutomation);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, IssueRetestKey, FeatureResources.ProductBetaFeedbackKeysIssueRetest);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, LEDsKey, "LEDs");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, ManualKey, FeatureResources.ProductBetaFeedbackKeysManual);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, MicrophoneKey, FeatureResources.ProductBetaFeedbackKeysMicrophone);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, MobileApplicationKey, FeatureResources.ProductBetaFeedbackKeysMobileApplication);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, MozartDigitalPlatformKey, FeatureResources.ProductBetaFeedbackKeysMozartDigitalPlatform);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, NameProductInAppKey, FeatureResources.ProductBetaFeedbackKeysNamsolleDexInApp);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, OtherKey, FeatureResources.ProductBetaFeedbackKeysOther);
            // Literal texts are not localised, and similar items carry different texts in
            // different categories. This Features entry reads "Power link", while Sources has a
            // fixed literal for the wireless kind and a resource text for the wired kind. Each
            // category shows only its own text.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, PowerlinkKey, "Power link");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, PresetsKey, FeatureResources.ProductControlAncPresetsTitle);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, QuickStartGuideKey, FeatureResources.ProductBetaFeedbackKeysQuickStartGuide);
            // "Regression test" and "Room Compensation" are fixed literals among localised
            // resource texts. They stay the same in every app language, so the Features list can
            // mix translated and untranslated items.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, RegressionTestKey, "Regression test");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, RemoteKey, FeatureResources.RemoteListOptionRemote);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, RoomCompensationKey, "Room Compensation");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, SetupKey, FeatureResources.ProductBetaFeedbackKeysSetup);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, SetupTheProductKey, FeatureResources.ProductBetaFeedbackKeysSetupThsolleDex);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, SoftwareUpdateKey, FeatureResources.ProductBetaFeedbackKeysSoftwareUpdate);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, SoundModesKey, FeatureResources.ProductBetaFeedbackKeysSoundModes);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, SoundQualityKey, FeatureResources.ProductBetaFeedbackKeysSoundQuality);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, SpotifyConnectKey, "Spotify Connect");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, StabilityAndConnectivityKey, FeatureResources.ProductBetaFeedbackKeysStabilityAndConnectivity);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, StandAloneExperienceKey, FeatureResources.ProductBetaFeedbackKeysStandAloneExperience);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, StereoPairExperienceKey, FeatureResources.ProductBetaFeedbackKeysStereoPairExperience);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, TidalConnectKey, "TIDAL Connect");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, TouchControlKey, FeatureResources.ProductBetaFeedbackKeysTouchControl);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, UnboxingExperienceKey, FeatureResources.ProductBetaFeedbackKeysUnboxingExperience);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, UpdatingMobileAppKey, FeatureResources.ProductBetaFeedbackKeysUpdatingMobileApp);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, ViewPariedDevicesKey, FeatureResources.ProductBetaFeedbackKeysViewPariedDevices);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, VoiceAssistanceKey, FeatureResources.ProductBetaFeedbackKeysVoiceAssistance);
            // This is the last Features entry, so it ends the Features list unless a derived
            // builder adds more Features entries after calling the base.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Features, WirelessPowerlinkKey, "Wireless Powerlink (WISA) / Powerlink");

            // The category member is spelled Occurrance, as in the enum, and must be used as it
            // stands.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Occurrance, EveryTimeKey, FeatureResources.ProductBetaFeedbackKeysOccurranceEveryTime);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Occurrance, AlmostEveryTimeKey, FeatureResources.ProductBetaFeedbackKeysOccurranceAlmostEveryTime);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Occurrance, InconsistentButFrequentlyKey, FeatureResources.ProductBetaFeedbackKeysOccurranceInconsistentButFrequently);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Occurrance, InconsistentButRarelyKey, FeatureResources.ProductBetaFeedbackKeysOccurranceInconsistentButRarely);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Occurrance, VeryFrequentlyKey, FeatureResources.ProductBetaFeedbackKeysOccurranceVeryFrequently);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Occurrance, RarelyKey, FeatureResources.ProductBetaFeedbackKeysOccurranceRarely);
            // This completes the run 30283 to 30289 in rising order. Occurrance is the only
            // category here whose returned order equals numeric code order; in Products and
            // Sources the two orders differ.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Occurrance, OnlyOnceKey, FeatureResources.ProductBetaFeedbackKeysOccurranceOnlyOnce);

            // Yes is added before No even though NoKey is declared first. The insertion order
            // here, not the declaration order, decides which comes first in the returned list.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.YesNo, YesKey, FeatureResources.GeneralYes);
            // NoKey is 30290, one below YesKey, yet it comes second in the returned list. A caller
            // that sorts the YesNo list by code would put No first.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.YesNo, NoKey, FeatureResources.GeneralNo);

            // Product names are plain literals, so they are the same in every language.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, JalnoroTheatreKey, "Jalnoro Theatre");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, JalnoroLevelKey, "Jalnoro Level");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, JalnoroLevelGoogleAssistantKey, "Jalnoro Level Google Assistant");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, JalnoroEmergeKey, "Jalnoro Emerge");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, JalnoroEmergeGoogleAssistantKey, "Jalnoro Emerge Google Assistant");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, JalnoroBalanceKey, "Jalnoro Balance");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, JalnoroBalanceGoogleAssistantKey, "Jalnoro Balance Google Assistant");
            // 21006 ends the consecutive product run, while the next product, added just below,
            // uses 42674 outside it. The two texts differ only by a number, so only the codes tell
            // these products apart in stored answers.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, Zaldelio28Key, "Zaldelio 28");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, Zaldelio8Key, "Zaldelio 8");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, JalnoroA95thGenKey, "Jalnoro A9 5th Gen");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, Jalnoro23rdGenKey, "Jalnoro 2 3rd Gen");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, JalnoroA5Key, "Jalnoro A5");
            // This is the thirteenth and last Products entry; its code 47019 is also the highest
            // product code.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Products, BeoconnectCoreKey, "Beoconnect Core");

            // Sources are matched by code, not by display text. "Dranolor Surround", "Google Home"
            // and others have different codes here than in Features.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, AirplayKey, "AirPlay");
            // The Sources list comes out in this call order. The first three entries carry 20925,
            // 30180 and 52846, so the list is not ordered by code.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, AppleTVKey, "Apple TV");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, DranolorSurroundSourceKey, "Dranolor Surround");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, WisaKey, "WISA (Wireless Powerlink)");
            // The wired Powerlink and stereo pair texts come from resources and follow the app
            // language, while their neighbours are fixed literals. The Sources list therefore
            // mixes translated and untranslated items.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, WiredPowerlinkKey, FeatureResources.ProductBetaFeedbackKeysWiredPowerlink);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, StereoPairKey, FeatureResources.GeneralStereoPair);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, GoogleHomeSourceKey, "Google Home");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, GoogleCastSourceKey, "Google Cast");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, SpotifyConnectSourceKey, "Spotify Connect");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, TidalKey, "TIDAL");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, RalvinexRadioKey, "Example Audio Radio");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, DeezerKey, "Deezer");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, TuneInKey, "TuneIn");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, MobileAppSourceKey, "Example Audio App");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, DranolorMultiroomSourceKey, "Dranolor Multiroom");
            // Example: GetValueForKeyAndType with Sources and BluetoothSourceKey returns
            // "Bluetooth". Passing BluetoothKey, the Features code, with Sources finds no entry,
            // even though both entries have the text "Bluetooth".
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, BluetoothSourceKey, "Bluetooth");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, USBSourceKey, "USB");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, LineInKey, FeatureResources.ProductSupportLineInHeaderLabel);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, DigitalAnalogKey, FeatureResources.ProductBetaFeedbackKeysDigitalAnalog);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, HDMIeARCKey, "HDMI eARC");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, HDMIARCKey, "HDMI ARC");
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, OpticalDigitalCableKey, FeatureResources.ProductBetaFeedbackKeysOpticalDigitalCable);
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, NotOnListSourceKey, FeatureResources.ProductBetaFeedbackKeysNotOnList);
            // This entry is added last, so it is the final item of the Sources list unless a
            // derived builder adds more Sources entries after calling the base.
            CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum.Sources, NotConnectedToAnythingKey, FeatureResources.ProductBetaFeedbackKeysNotConnectedToAnything);
        }

        /// <summary>
        /// No duplicate check is made. Adding an existing category and code pair again leaves both
        /// entries in the list. GetKeyValuePairsForType then returns both, while
        /// GetValueForKeyAndType returns only the first.
        /// </summary>
        protected void CreateKeyValuePairAndAddToList(MozartBetaFeedbackDictionaryEnum type, string key, string value)
        {
            // The code and the text are both strings, so the compiler cannot catch them swapped. A
            // swapped call stores the text as the code, and a lookup by the real code then finds
            // nothing.
            var keyValue = new MozartBetaFeedbackKeyValue(type, key, value);
            // List.Add appends, which is why the returned order equals the call order. This method
            // is protected, so a derived class can also call it after construction; any entry
            // added that way goes to the end of the list and to the end of its category.
            _listOfKeyValuePairs.Add(keyValue);
        }
    }
}
