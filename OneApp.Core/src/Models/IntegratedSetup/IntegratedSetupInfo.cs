using System;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using System.Text.Json.Serialization;


namespace OneApp.Core.Models.IntegratedSetup
{
    /// <summary>
    ///     <para>Represents integrated setup state of a product</para>
    ///     <para>
    ///         When product is part of integrated setup this property contains infomation
    ///         about its peer in that setup, when product is not part of integrated setup property is null.
    ///     </para>
    /// </summary>
    #pragma warning disable SA1649
    public class IntegratedSetupInfo : IEquatable<IntegratedSetupInfo>
    #pragma warning restore SA1649
    {
        /// <summary>
        /// Jabber ID of the slave in an integrated setup, empty when not part of one.
        /// </summary>
        public string SlaveJid { get; set; } = string.Empty;

        /// <summary>
        /// Friendly name of the slave in an integrated setup, empty when not part of one.
        /// </summary>
        public string SlaveFriendlyName { get; set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegratedSetupInfo"/> class.
        /// </summary>
        public IntegratedSetupInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegratedSetupInfo"/> class.
        /// </summary>
        /// <param name="master">Product object belonging to an master in an integrated setup.</param>
        /// <param name="slave">Product object belonging to an slave in an integrated setup.</param>
        public IntegratedSetupInfo(IProduct master, IProduct? slave)
        {
            // Master must not be null. With a null slave the slave fields are empty, so the
            // instance is not part of a setup even though the master fields are set.
            MasterJid          = master.ProductInfo.JabberId;
            MasterFriendlyName = master.ProductInfo.FriendlyName;
            SlaveJid           = slave?.ProductInfo.JabberId ?? string.Empty;
            SlaveFriendlyName  = slave?.ProductInfo.FriendlyName ?? string.Empty;
        }

        /// <summary>
        /// Occurs when the current <see cref="IntegratedSetupInfo"/> is updated.
        /// </summary>
        public event EventHandler<EventArgs>? Updated;

        /// <summary>
        /// Not null when part of integrated setup, returns friendly name from the product info of the master.
        /// </summary>
        public string? MasterFriendlyName { get; set; }

        /// <summary>
        /// Not null when part of integrated setup, returns jabberID from the product info of the master.
        /// </summary>
        public string? MasterJid { get; set; }

        /// <summary>
        /// Gets a value indicating whether an product is currently part of integrated setup.
        /// </summary>
        [JsonIgnore]
        public bool IsPartOfIntegratedSetup => !string.IsNullOrEmpty(SlaveJid);

        /// <summary>
        /// Gets a value indicating whether a product does not contain any integrated setup information.
        /// </summary>
        [JsonIgnore]
        public bool IsCleared => !IsPartOfIntegratedSetup;

        /// <summary>
        /// Gets a value indicating whether a product is master of an integrated setup.
        /// </summary>
        /// <param name="product">Product that needs to be check for master.</param>
        /// <returns><c>true</c> if this product is master in an integrated setup.</returns>
        public bool IsIntegratedMaster(ProductInfo product) =>
            IsPartOfIntegratedSetup && MasterJid == product.JabberId;

        /// <summary>
        /// Gets a value indicating whether a product is slave of an integrated setup.
        /// </summary>
        /// <param name="product">Product that needs to be check for slave.</param>
        /// <returns><c>true</c> if this product is slave in an integrated setup.</returns>
        public bool IsIntegratedSlave(ProductInfo product) =>
            IsPartOfIntegratedSetup && SlaveJid == product.JabberId;

        /// <inheritdoc/>
        public bool Equals(IntegratedSetupInfo? other) =>
            other is not null &&
            (ReferenceEquals(other, this) ||
             Match(other));

        /// <inheritdoc/>
        public override string ToString() =>
            IsPartOfIntegratedSetup
                ? $"{MasterFriendlyName} ({MasterJid}) master of {SlaveFriendlyName} ({SlaveJid})"
                : "None";

        /// <summary>
        /// To preserve PII show device names instead of JIDs.
        /// </summary>
        /// <returns>"None" when not part of config or {Master device name} master of {Slave Device Name} when part of config.</returns>
        public string ToLogString() =>
            IsPartOfIntegratedSetup
                ? $"{MasterFriendlyName} master of {SlaveFriendlyName}"
                : "None";

        /// <summary>
        /// Update existing set of properties containing integrated setup details.
        /// </summary>
        /// <param name="info">New <see cref="IntegratedSetupInfo"/> to be applied.</param>
        /// <returns>The <c>true</c> if was updated.</returns>
        public bool UpdateWith(IntegratedSetupInfo? info)
        {
            // Only the master and slave JIDs are compared, so a change of friendly name alone is
            // not an update. A null info never matches, not even an already cleared instance, so
            // it always clears the slave and reports true.
            if (!Match(info))
            {
                // The master fields are copied from info when it is given; a null info leaves
                // them as they are.
                MasterJid          = info is null ? MasterJid : info.MasterJid;
                MasterFriendlyName = info is null ? MasterFriendlyName : info.MasterFriendlyName;
                SlaveJid          = info?.SlaveJid ?? string.Empty;
                SlaveFriendlyName = info?.SlaveFriendlyName ?? string.Empty;
                // Raised after the fields are assigned, so handlers see the new values.
                Updated?.Invoke(this, EventArgs.Empty);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Clear integration details.
        /// </summary>
        /// <returns> The <c>true</c> if was cleared. </returns>
        public bool Clear()
        {
            // The event fires only if a slave was set. The master fields are left as they are, so
            // IsIntegratedMaster turns false while MasterJid stays set.
            if (!IsCleared)
            {
                SlaveJid          = string.Empty;
                SlaveFriendlyName = string.Empty;
                Updated?.Invoke(this, EventArgs.Empty);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns if instance of <see cref="IntegratedSetupInfo"/> contains  specific <paramref name="productJabberId"/>.
        /// </summary>
        /// <param name="productJabberId"></param>
        /// <returns>
        /// <c>True</c> if <paramref name="productJabberId"/> is not empty and it's either master or slave else <c>false</c>.
        /// </returns>
        public bool Contains(string productJabberId) =>
            !string.IsNullOrEmpty(productJabberId) &&
            (MasterJid == productJabberId || SlaveJid == productJabberId);

        /// <summary>
        /// The static object.Equals copes with null on either side. With a null info, a null
        /// MasterJid matches, but the slave check fails because SlaveJid is never null after these
        /// methods.
        /// </summary>
        private bool Match(IntegratedSetupInfo? info) =>
            Equals(MasterJid, info?.MasterJid) &&
            Equals(SlaveJid, info?.SlaveJid);
    }
}
