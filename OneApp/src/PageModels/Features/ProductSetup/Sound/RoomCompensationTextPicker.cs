/*
 * Chooses the body, info, measuring and button texts for each room compensation state. The
 * constructor fixes the inputs once: whether the product type supports Mozart, whether the screen
 * was opened from settings, and the display name used in formatted bodies. GetTextBlock switches
 * on the state and hands off to one builder per state. The builders branch further on those flags
 * and on whether the product supports orientation. Any state not listed falls back to a texts
 * object whose properties are all null.
 */
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Core.Extensions;
using OneApp.Application.Factories;
using OneApp.Core.Models.Product;

namespace OneApp.PageModels.Features.ProductSetup.Sound
{
    public class RoomCompensationTextPicker
    {
        private readonly ProductType _productType;
        private readonly bool _isMozartProduct;
        private readonly bool _isFromSettings;
        private readonly string _productDisplayName;

        public RoomCompensationTextPicker(ProductType productType, bool isFromSettings, string productDisplayName)
        {
            _productType = productType;
            // A null product type gives false here, so it is handled as a non-Mozart product.
            _isMozartProduct = productType?.Capabilities.TypeCapabilities.SupportsMozart == true;
            _isFromSettings = isFromSettings;
            _productDisplayName = productDisplayName;
        }

        /// <summary>
        /// Example: a Mozart product started outside settings in the Success state gets the
        /// formatted complete body, the complete info, Continue as primary and no secondary. From
        /// settings, the info is empty and the primary reads Done.
        /// </summary>
        public RoomCompensationTexts GetTextBlock(RoomCompensationProcessState state) => state switch
        {
            RoomCompensationProcessState.Initial => GetInitialState(),
            RoomCompensationProcessState.InProgressPreparing => GetPreparingText(),
            RoomCompensationProcessState.InProgressEmpty => GetEmptyText(),
            RoomCompensationProcessState.InProgressListening => GetListeningText(),
            RoomCompensationProcessState.InProgressCruchingNumbers => GetCrunchingNumbersText(),
            RoomCompensationProcessState.InitialComplete => GetInitialCompleteText(),
            RoomCompensationProcessState.Success => GetCompleteState(),
            _ => new RoomCompensationTexts()
        };

        /// <summary>
        /// The measuring states set only MeasuringText and leave every other text empty.
        /// </summary>
        private RoomCompensationTexts GetListeningText()
        {
            return new RoomCompensationTexts()
            {
                Body = string.Empty,
                Info = string.Empty,
                MeasuringText = FeatureResources.GeneralListening,
                PrimaryButton = string.Empty,
                SecondaryButton = string.Empty
            };
        }

        private RoomCompensationTexts GetCrunchingNumbersText()
        {
            return new RoomCompensationTexts()
            {
                Body = string.Empty,
                Info = string.Empty,
                MeasuringText = FeatureResources.GeneralProcessing,
                PrimaryButton = string.Empty,
                SecondaryButton = string.Empty
            };
        }

        private static RoomCompensationTexts GetEmptyText()
        {
            return new RoomCompensationTexts() { Body = string.Empty, Info = string.Empty, MeasuringText = string.Empty, PrimaryButton = string.Empty, SecondaryButton = string.Empty };
        }

        private static RoomCompensationTexts GetPreparingText()
        {
            return new RoomCompensationTexts()
            {
                Body = string.Empty,
                Info = string.Empty,
                MeasuringText = FeatureResources.GeneralPreparing,
                PrimaryButton = string.Empty,
                SecondaryButton = string.Empty
            };
        }

        /// <summary>
        /// MeasuringText is not set here, so it stays null.
        /// </summary>
        private RoomCompensationTexts GetInitialCompleteText()
        {
            // Mozart products with orientation support get the orientation body with break
            // keywords turned into new lines. Other Mozart products get the complete body
            // formatted with the display name, and non-Mozart products get the plain success body.
            return new RoomCompensationTexts()
            {
                Body = _isMozartProduct ? _productType?.Capabilities.SetupCapabilities.SupportsProductOrientation == true ? FeatureResources.RoomCompensationNewYorkCompleteBody.ReplaceBreakKeywordsWithNewLines() : FeatureResources.RoomCompensationNewCompleteBody.SafeFormat(_productDisplayName) : FeatureResources.RoomCompensationSuccesBody,
                Info = FeatureResources.RoomCompensationNewBNRInitialCompleteInfo,
                PrimaryButton = FeatureResources.GeneralTurnOff,
                SecondaryButton = string.Empty,
            };
        }       

        private RoomCompensationTexts GetInitialState()
        {
            var texts = new RoomCompensationTexts()
            {
                Body = _productType?.Capabilities.SetupCapabilities.SupportsProductOrientation == true ? FeatureResources.RoomCompensationNewYorkBody.ReplaceBreakKeywordsWithNewLines() : FeatureResources.RoomCompensationNewStartingBody.ReplaceBreakKeywordsWithNewLines(),
                Info = _isMozartProduct ? _productType.Capabilities.SetupCapabilities.SupportsProductOrientation ? FeatureResources.RoomCompensationNewYorkInfo : FeatureResources.RoomCompensationNewStartingInfo : FeatureResources.RoomCompensationNewBNRStartingInfo,
                PrimaryButton = FeatureResources.GeneralStart,
                SecondaryButton = _isMozartProduct ? _isFromSettings ? string.Empty : FeatureResources.GeneralLater : _isFromSettings ? string.Empty : FeatureResources.GeneralLater
            };

            // Paris and ParisGVA products replace the info chosen above with the distance variant,
            // overriding the Mozart and orientation choice.
            if (_productType != null && (_productType.Equals(ProductTypeFactory.AllProducts.Paris) || _productType.Equals(ProductTypeFactory.AllProducts.ParisGVA)))
            {
                texts.Info = FeatureResources.RoomCompensationNewStartingInfoWithDistance;
            }

            return texts;
        }

        private RoomCompensationTexts GetCompleteState()
        {
            // Success differs by product family: Mozart products get no secondary button, while
            // other products offer Turn off as the secondary.
            return _isMozartProduct ? GetMozartCompleteState() : GetBNRCompleteState();
        }

        private RoomCompensationTexts GetBNRCompleteState()
        {
            return new RoomCompensationTexts()
            {
                Body = FeatureResources.RoomCompensationSuccesBody,
                Info = _isFromSettings ? string.Empty : FeatureResources.RoomCompensationNewCompleteInfo,
                MeasuringText = FeatureResources.RoomCompensationComplete,
                PrimaryButton = _isFromSettings ? FeatureResources.GeneralDone : FeatureResources.GeneralContinue,
                SecondaryButton = FeatureResources.GeneralTurnOff
            };
        }

        private RoomCompensationTexts GetMozartCompleteState()
        {
            return new RoomCompensationTexts()
            {
                Body = FeatureResources.RoomCompensationNewCompleteBody.SafeFormat(_productDisplayName),
                Info = _isFromSettings ? string.Empty : FeatureResources.RoomCompensationNewCompleteInfo,
                MeasuringText = FeatureResources.RoomCompensationComplete,
                PrimaryButton = _isFromSettings ? FeatureResources.GeneralDone : FeatureResources.GeneralContinue,
                SecondaryButton = string.Empty
            };
        }
    }

    /// <summary>
    /// Holds one screen's texts; a property left out of an initializer stays null, not empty.
    /// </summary>
    public class RoomCompensationTexts
    {
        public string Body { get; set; }
        public string Info { get; set; }
        public string PrimaryButton { get; set; }
        public string SecondaryButton { get; set; }
        public string MeasuringText { get; set; }
    }
}
