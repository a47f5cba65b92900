/*
 * Declares the product feature gates as static objects, each built once from IProductFeature
 * pieces. ProductSoftwareProductFeature picks a software family and VersionedProductFeature sets
 * its lowest version; the two are paired inside CompositeAndFeature and gathered under
 * CompositeOrFeature. This lets one family need a different version for each feature. Callers
 * query a property such as ProductHasTidalSupport about a product. The Version constants hold the
 * thresholds, and how many parts each has decides, in VersionedProductFeature, whether the product
 * version is parsed with or without a revision.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using System;

namespace OneApp.Core.Models.Feature
{
    public static class ProductFeatures
    {
        /// <summary>
        /// The three-part 0.0.0 floor has no revision, so any version string that parses without a
        /// revision passes, and the V300 branch of TouchRemote in effect depends only on the
        /// software family.
        /// </summary>
        internal static readonly Version MinimumVersion = new (0, 0, 0);

        #region Private	Constants
        /// <summary>
        /// Internal rather than private, so other code in this assembly can read it. Its four parts
        /// make the product version parse with a revision: 2.2.24487.0 passes, while 2.2.24486.9
        /// fails because build 24486 is below 24487.
        /// </summary>
        internal static readonly Version MinimumVersionForTouchRemote_V200 = new(2, 2, 24487, 0);

        // getting out the version number rather than stuffing it into code simplifies updates
        private static readonly Version MinimumVersionForEdgeBracket = new(1, 5, 30434, 0);
		/// <summary>
		/// Mozart threshold for ProductHasHaloSupport; with three parts the product version is
		/// parsed without a revision.
		/// </summary>
		private static readonly Version MinimumVersionForMozartWithHalo = new(1, 6, 0);
		/// <summary>
		/// Shared by the DRATEDEX, DRATEDEX_II and DRATEDEX_TurnKey branches of RalvinexRadio. It
		/// has the same value as MinimumVersionForDratedexUiChange but is a separate field, so
		/// changing it leaves UiChange as it is.
		/// </summary>
		private static readonly Version MinimumVersionForASEandRalvinexRadio = new(2, 1, 5);
		/// <summary>
		/// The DRATEDEX families need 3.0.0 for Tidal, below the 6.0.0 that V200, V300 and
		/// DRATEDEX_II_Stage need.
		/// </summary>
		private static readonly Version MinimumVersionForDRATEDEXTidal = new(3, 0, 0);
		/// <summary>
		/// Same 5.3.5 as the next field but used only by the V200 and V300 branches of
		/// RalvinexRadio.
		/// </summary>
		private static readonly Version MinimumVersionForV200V300andRalvinexRadio = new(5, 3, 5);
		/// <summary>
		/// Used for DRATEDEX_II_Stage in both RalvinexRadio and UiChange, so raising it moves that
		/// family's threshold for both features at once.
		/// </summary>
		private static readonly Version MinimumVersionForStageRalvinexRadioAndUiChange = new(5, 3, 5);
		/// <summary>
		/// Used by three Tidal branches: V200, V300 and DRATEDEX_II_Stage.
		/// </summary>
		private static readonly Version MinimumVersionForStageTidal = new(6, 0, 0);
		/// <summary>
		/// Shared by the ZaldeLio50 and ZaldeLio90 Halo branches; 1.5.890 passes and 1.5.889 fails.
		/// </summary>
		private static readonly Version MinimumVersionForBL50and90withHalo = new(1, 5, 890);
		/// <summary>
		/// Used by the DRATEDEX, DRATEDEX_TurnKey and DRATEDEX_II branches of UiChange.
		/// </summary>
		private static readonly Version MinimumVersionForDratedexUiChange = new(2, 1, 5);
		/// <summary>
		/// Only two parts, so Build and Revision are -1 and any 2.2.x version, such as 2.2.0,
		/// compares as greater or equal.
		/// </summary>
		private static readonly Version MinimumVersionForRemoteMozartApi = new(2, 2);
        /// <summary>
        /// Two-part threshold for StereoPairDigitalPowerLinkApi: 3.4.0 passes and 3.3.9 fails.
        /// </summary>
        private static readonly Version MinimumVersionForDigitalPowerLinkApi = new(3, 4);
        private static readonly Version MinimumVersionForMozartTidal = new(3, 4, 2, 0);


        #endregion

        /// <summary>
        /// V300 qualifies from 0.0.0 and V200 only from 2.2.24487.0; no other software family is
        /// listed.
        /// </summary>
        public static IProductFeature TouchRemote { get; } = new CompositeOrFeature 
	        (
                new CompositeAndFeature
                (
                    new ProductSoftwareProductFeature(ProductSoftware.V300),
                    new VersionedProductFeature(MinimumVersion)
                ),
                new CompositeAndFeature
                (
                    new ProductSoftwareProductFeature(ProductSoftware.V200),
                    new VersionedProductFeature(MinimumVersionForTouchRemote_V200)
                )
	        );
		
		/// <summary>
		/// DRATEDEX, DRATEDEX_TurnKey and DRATEDEX_II share 2.1.5; DRATEDEX_II_Stage needs 5.3.5.
		/// </summary>
		public static IProductFeature UiChange { get; } = new CompositeOrFeature(

           new CompositeAndFeature
           (
                new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX),
                new VersionedProductFeature(MinimumVersionForDratedexUiChange)
           ),
           new CompositeAndFeature
           (
                new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX_TurnKey),
                new VersionedProductFeature(MinimumVersionForDratedexUiChange)
           ),
           new CompositeAndFeature
           (
                new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX_II),
                new VersionedProductFeature(MinimumVersionForDratedexUiChange)
           ),
           new CompositeAndFeature
           (
               new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX_II_Stage),
               new VersionedProductFeature(ProductFeatures.MinimumVersionForStageRalvinexRadioAndUiChange) // 5.3.5
           )
       );

		/// <summary>
		/// Wraps only a version check, with no ProductSoftwareProductFeature, so the software
		/// family plays no part in this feature.
		/// </summary>
		public static IProductFeature EdgeBracket { get; } = new CompositeAndFeature
		(
			new VersionedProductFeature(MinimumVersionForEdgeBracket)
		);

		/// <summary>
		/// A ZaldeLio50 at 1.5.900 meets its 1.5.890 threshold, while a Mozart at 1.5.900 is below
		/// its 1.6.0 threshold.
		/// </summary>
		public static IProductFeature ProductHasHaloSupport { get; } = new CompositeOrFeature
        (
			new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.Mozart),
                new VersionedProductFeature(MinimumVersionForMozartWithHalo)
            ),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.ZaldeLio50),
                new VersionedProductFeature(MinimumVersionForBL50and90withHalo)
            ),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.ZaldeLio90),
                new VersionedProductFeature(MinimumVersionForBL50and90withHalo)
            )
		);
		 
		/// <summary>
		/// DRATEDEX families from 2.1.5; V200, V300 and DRATEDEX_II_Stage from 5.3.5.
		/// </summary>
		public static IProductFeature RalvinexRadio { get; } = new CompositeOrFeature
		(
			new CompositeAndFeature
			(
				new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX),
				new VersionedProductFeature(MinimumVersionForASEandRalvinexRadio)
			),
			new CompositeAndFeature
			(
				new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX_II),
				new VersionedProductFeature(MinimumVersionForASEandRalvinexRadio)
			),
			new CompositeAndFeature
			(
				new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX_TurnKey),
				new VersionedProductFeature(MinimumVersionForASEandRalvinexRadio)
			),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.V200),
                new VersionedProductFeature(MinimumVersionForV200V300andRalvinexRadio)
            ),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.V300),
                new VersionedProductFeature(MinimumVersionForV200V300andRalvinexRadio)
            ),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX_II_Stage),
                new VersionedProductFeature(MinimumVersionForStageRalvinexRadioAndUiChange)
            )
		);

        public static IProductFeature ProductHasTidalSupport { get; } = new CompositeOrFeature
        (
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX),
                new VersionedProductFeature(MinimumVersionForDRATEDEXTidal)
            ),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX_II),
                new VersionedProductFeature(MinimumVersionForDRATEDEXTidal)
            ),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX_TurnKey),
                new VersionedProductFeature(MinimumVersionForDRATEDEXTidal)
            ),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.V200),
                new VersionedProductFeature(MinimumVersionForStageTidal)
            ),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.V300),
                new VersionedProductFeature(MinimumVersionForStageTidal)
            ),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.DRATEDEX_II_Stage),
                new VersionedProductFeature(MinimumVersionForStageTidal)
            ),
            new CompositeAndFeature
            (
                new ProductSoftwareProductFeature(ProductSoftware.Mozart),
                new VersionedProductFeature(MinimumVersionForMozartTidal)
            )
        );

        /// <summary>
        /// Covers Mozart only, from 2.2; other families are not listed.
        /// </summary>
        public static IProductFeature RemoteApiForMozart { get; } = new CompositeAndFeature
        (
            new ProductSoftwareProductFeature(ProductSoftware.Mozart),
            new VersionedProductFeature(MinimumVersionForRemoteMozartApi)
        );

        /// <summary>
        /// Covers Mozart only, from 3.4, above the 2.2 that RemoteApiForMozart needs.
        /// </summary>
        public static IProductFeature StereoPairDigitalPowerLinkApi { get; } = new CompositeAndFeature
        (
            new ProductSoftwareProductFeature(ProductSoftware.Mozart),
            new VersionedProductFeature(MinimumVersionForDigitalPowerLinkApi)
        );
    }
}
