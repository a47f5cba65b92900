/*
 * Decides whether zero-day update steps apply to a product, using its capabilities for its
 * software version or an A/B toggle that forces both checks on.
 */
using System;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.ABToggles;

namespace OneApp.Syrotec.Utilities
{
    public class CustomisableUIPolicy
    {
        private IABToggleManager _abToggleManager;

        public CustomisableUIPolicy(IABToggleManager abToggleManager)
        {
            _abToggleManager = abToggleManager;
        }

        /// <summary>
        /// True when the capabilities report a pre-zero-day update or SkipZeroDayUpdateCheck is on.
        /// A null ProductType makes the capability part false, a missing software version is
        /// checked as an empty Version, and product itself must not be null.
        /// </summary>
        public bool HasPreZeroDayUpdate(IProduct product)
        {
            return (product.ProductType?.Capabilities.PortableAudioCapabilities.HasPreZeroDayUpdate(product.ProductInfo?.ProductSoftwareVersion() ?? new Version())) == true || _abToggleManager.SkipZeroDayUpdateCheck.IsOn;
        }

        /// <summary>
        /// Same rule as HasPreZeroDayUpdate, applied to the zero-day update capability.
        /// </summary>
        public bool HasZeroDayUpdate(IProduct product)
        {
            return (product.ProductType?.Capabilities.PortableAudioCapabilities.HasZeroDayUpdate(product.ProductInfo?.ProductSoftwareVersion() ?? new Version())) == true || _abToggleManager.SkipZeroDayUpdateCheck.IsOn;
        }
    }
}
