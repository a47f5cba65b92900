/*
 * Builds the instruction page shown before a software update, with a bullet list and product image
 * chosen by product type and, for TelveRoEX, by software version. On view initialization it reads
 * the product and its info from the setup conductor's parameters and sets BulletMessage. It adds a
 * Later button only when no update is required and the flow did not come from settings. The
 * primary button runs Next, which checks the earbuds' charging state through
 * SoftwareUpdateRequirementChecker. Next then advances the setup conductor once, guarded by
 * _nextLock, or shows a dialog if the check fails.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.SoftwareUpdate.ProductErrorHandling;
using OneApp.Application.SoftwareUpdate.UpdateChecking;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate
{
    public class BothSidesMustBeTurnedOnViewModel : ImageContentArchetypeViewModel
    {
        /// <summary>
        /// Created here rather than injected, and used only to decide whether the Later button is
        /// offered.
        /// </summary>
        private readonly KnownProductErrorEvaluator _knownProductErrorEvaluator = new();
        private readonly SoftwareUpdateRequirementChecker _softwareUpdateRequirementChecker;
        private readonly IAppServices _appServices;

        private FormattedText _bulletMessage;
        /// <summary>
        /// Holds 0 or 1. Next sets it to 1 with Interlocked.Exchange so repeated taps while
        /// NextComponentAsync runs cannot advance the flow twice, and sets it back to 0 after the
        /// call returns.
        /// </summary>
        private int _nextLock;

        public BothSidesMustBeTurnedOnViewModel(
            IAppServices appServices,
            INetworkService networkService,
            IAppManagers appManagers)
        {
            _appServices = appServices;
            _softwareUpdateRequirementChecker = new(networkService);

            PageTitle = FeatureResources.PageTitleSoftwareUpdate;

            // The primary button is registered in the constructor for every product. The optional
            // Later button is added afterwards, in OnViewInitializedAsync, once the conductor
            // parameters are available.
            FooterViewModel.UsePrimaryButton(FeatureResources.BothSidesMustBeTurnedOnButtonTitle, new RelayCommand(Next));
        }

        public FormattedText BulletMessage
        {
            get => _bulletMessage;
            set => Set(ref _bulletMessage, value);
        }

        /// <summary>
        /// Threshold for TelveRoEX: at or above this version the lid open/close step is left
        /// out of the instructions.
        /// </summary>
        private Version DE10SoftwareVersionToNotCloseLid => new Version(5, 2, 0);

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // Becomes null when the conductor or its parameters are null. The evaluator below
            // receives that value as it is.
            ProductInfo = SetupConductor?.Parameters?.ProductInfo;

            bool isUpdateRequired = _knownProductErrorEvaluator.EvaluateProduct(ProductInfo).IsSetupUpdateRequired;

            // Because of the comparison with false, a null conductor, null parameters or a null
            // IsFromSettings all leave the Later button out. Only an explicit false adds it.
            if (!isUpdateRequired && SetupConductor?.Parameters?.IsFromSettings == false)
            {
                FooterViewModel.UseSecondaryButton(FeatureResources.GeneralLater, new GuardedRelayCommand(Later));
            }

            bool isEXType = (SetupConductor?.Parameters?.Product).CheckIfProductIsEXType();
            // The null-coalescing fallback makes a missing product or product type count as not
            // DE16.
            bool isReadyToUseDE16SW = SetupConductor?.Parameters?.Product?.ProductType
                .Equals(ProductTypeFactory.AllProducts.DE16) ?? false;

            if (isEXType || isReadyToUseDE16SW)
            {
                ProductImageType = ProductImageType.TelveroEx;
                // The product's software version is read here only to choose between the two EX
                // lists for TelveRoEX.
                var softwareVersion = SetupConductor?.Parameters?.Product?.ProductInfo?.ProductSoftwareVersion();

                var eXPreContent = new FormattedText(
                        FeatureResources.BothSidesMustBeTurnedOnLabelHeader)
                    .AddEmptyLine()
                    .AddBullet(FeatureResources.SoftwareUpdatePreEx1PutInCase)
                    .AddBullet(FeatureResources.SoftwareUpdatePreEx2OpenCloseLid)
                    .AddBullet(FeatureResources.SoftwareUpdatePreEx3Start)
                    .AddBullet(FeatureResources.SoftwareUpdatePreEx4LeaveInCase)
                    .AddBullet(FeatureResources.SoftwareUpdatePreEx5AfterUpdate);

                var eXwithoutHinge = new FormattedText(
                        FeatureResources.BothSidesMustBeTurnedOnLabelHeader)
                    .AddEmptyLine()
                    .AddBullet(FeatureResources.SoftwareUpdatePreEx1PutInCase)
                    .AddBullet(FeatureResources.SoftwareUpdatePreEx3Start)
                    .AddBullet(FeatureResources.SoftwareUpdatePreEx4LeaveInCase)
                    .AddBullet(FeatureResources.SoftwareUpdatePreEx5AfterUpdate);

                // Only TelveRoEX picks between the two lists by version. Every other EX-type
                // or DE16 product always gets the list without the open/close-lid step.
                if (SetupConductor?.Parameters?.Product?.ProductType == ProductTypeFactory.AllProducts.TelveRoEX)
                {
                    // For example, a reported version of 5.1.9 is below 5.2.0 and keeps the
                    // open/close-lid bullet, while 5.2.0 or later uses the shorter list.
                    BulletMessage = softwareVersion >= DE10SoftwareVersionToNotCloseLid ? eXwithoutHinge : eXPreContent;
                }
                else
                {
                    BulletMessage = eXwithoutHinge;
                }
            }
            else
            {
                // Non-EX, non-DE16 products get no product image and a two-bullet generic list.
                ProductImageType = ProductImageType.None;

                BulletMessage = new FormattedText(
                        FeatureResources.BothSidesMustBeTurnedOnLabelHeader)
                    .AddEmptyLine()
                    .AddBullet(FeatureResources.BothSidesMustBeTurnedOnBulletOne)
                    .AddBullet(FeatureResources.BothSidesMustBeTurnedOnBulletTwo);
            }

            // The base initialization runs after ProductImageType and BulletMessage are set, so
            // both are populated by the time it executes.
            return base.OnViewInitializedAsync(parameters);
        }

        /// <summary>
        /// Skips the software update phase of the setup conductor. It is reachable only through the
        /// Later button added during initialization.
        /// </summary>
        private async void Later()
        {
            await SetupConductor.SkipCurrentPhaseAsync();
        }

        private async void Next()
        {
            // The charging-state check runs before the lock is taken, so a second tap during this
            // await also runs the check.
            bool canContinue =
                await _softwareUpdateRequirementChecker.PortableChecker.AreEarbudsChargingStateOkAsync(
                    SetupConductor.Parameters?.Product, false);

            if (canContinue)
            {
                // Exchange returns the previous value, so only the caller that sees 0 proceeds.
                // Others return silently while a navigation is in progress.
                if (Interlocked.Exchange(ref _nextLock, 1) == 0)
                {
                    // The loading indicator stays up until NextComponentAsync completes and the
                    // scope is disposed.
                    using (PageLoader.CreateLoadingScope())
                    {
                        await SetupConductor.NextComponentAsync();
                        _nextLock = 0;
                    }
                }
            }
            else
            {
                // On a failed check the lock is never taken, so the user can tap again after
                // closing the dialog.
                await _appServices.Dialog.ShowMessageAsync(
                    FeatureResources.GeneralTryAgain,
                    FeatureResources.GeneralEarbudsNotInCase);
            }
        }
    }
}
