/*
 * Drives the Xbox pairing step of a setup flow. It reads the setup product's Xbox status, shows
 * text and two footer buttons for either a new pairing or an existing one, and hands control back
 * to the setup conductor by advancing or skipping. UpdateState sets _alreadyPaired, which decides
 * what each footer button does, so labels and actions swap between the two layouts. While a wired
 * audio source is active, the button that starts a scan is disabled. This state is kept current
 * through the AudioSourceChanged subscription, which is added on init and removed on unload.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Pages;
using OneApp.Core;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Dependencies;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Xbox;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.ProductControl.Xbox
{
    /// <summary>
    /// The view model for the Xbox pairing page. 
    /// </summary>
    public class XboxPairingPageModel : ImageContentArchetypeViewModel
    {
        /// <summary>
        /// One static logger is shared by every instance of this page model.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(XboxPairingPageModel));

        /// <summary>
        /// Being Lazy, the hub is resolved only when the first analytics message is published.
        /// </summary>
        private readonly Lazy<ITinyMessengerHub> _messengerHub;

        private string _bodyText = string.Empty;
        private bool _alreadyPaired;
        private bool _isEnabled = true;

        private XboxStatus _xboxStatus;

        public XboxPairingPageModel(Lazy<ITinyMessengerHub> messengerHub)
        {
            FooterViewModel.IsStatic = true;

            // Both buttons start with empty text; UpdateState gives them labels once the status
            // and product name are known.
            FooterViewModel.UsePrimaryButton(string.Empty, new RelayCommand(PrimaryAction));
            FooterViewModel.UseSecondaryButton(string.Empty, new RelayCommand(SecondaryAction));

            PageTitle = FeatureResources.XboxPairTitle;
            _messengerHub = messengerHub;
        }

        public override BackButtonTypesEnum BackButtonType { get => BackButtonTypesEnum.Close; }

        public string BodyText
        {
            get => _bodyText;
            private set => Set(ref _bodyText, value);
        }

        /// <summary>
        /// This value is computed, so UpdateState raises its change by hand after setting the
        /// buttons. It is false whenever the scan button is disabled by a wired source.
        /// </summary>
        public bool IsEnabled => FooterViewModel.Primary.IsEnabled && FooterViewModel.Secondary.IsEnabled;

        public string WiredWarningText => FeatureResources.XboxPairWiredWarning;

        private ITinyMessengerHub MessengerHub => _messengerHub.Value;

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // The loading scope is disposed when the method returns, after the status and audio
            // source have been read.
            using var scope = PageLoader.CreateLoadingScope();

            ProductInfo = SetupConductor.Parameters.ProductInfo;
            ProductImageType = ProductImageType.WirelessTopology;

            var product = SetupConductor.Parameters.Product;

            if (product is IPortableProduct portableProduct)
            {
                _xboxStatus = await portableProduct.Xbox.GetXboxStatusAsync();
                // This first UpdateState runs with _isEnabled still at its default of true. The
                // direct OnAudioSourceChanged call below then recomputes it for the real source.
                UpdateState();
                portableProduct.Playback.AudioSourceChanged += OnAudioSourceChanged;
                // Calling the handler directly applies the current source at once instead of
                // waiting for the first change event.
                OnAudioSourceChanged(this, await portableProduct.Playback.GetAudioSourceAsync());
            }
            else
            {
                _logger.Error("You should not be able to get in here, if you use a non portable product.");
            }
        }

        protected override Task OnDerivedUnloadAsync()
        {
            if (SetupConductor.Parameters.Product is IPortableProduct portableProduct)
            {
                portableProduct.Playback.AudioSourceChanged -= OnAudioSourceChanged;
            }

            return base.OnDerivedUnloadAsync();
        }

        private void PrimaryAction()
        {
            // In the already-paired layout, the primary button keeps the existing pairing. It
            // records Connected with true and skips the rest of the phase.
            if (_alreadyPaired)
            {
                MessengerHub.Publish(XBoxPairingAnalyticsMessageBase.CreateFromSetup(SetupConductor.Parameters.ProductInfo, XBoxPairingAnalyticsMessageBase.PairingStatus.Connected, true));
                Skip();
            }
            else
            {
                StartScan();
            }
        }

        private void SecondaryAction()
        {
            if (_alreadyPaired)
            {
                // In the already-paired layout, the secondary button is the one that starts a new
                // pairing scan.
                StartScan();
            }
            else
            {
                // In the fresh layout, the secondary button is "Later". It records Connected with
                // false and skips the phase.
                MessengerHub.Publish(XBoxPairingAnalyticsMessageBase.CreateFromSetup(SetupConductor.Parameters.ProductInfo, XBoxPairingAnalyticsMessageBase.PairingStatus.Connected, false));
                Skip();
            }
        }

        private void StartScan()
        {
            // Advancing to the next setup component is what starts the pairing scan.
            BackgroundTask.RunNonBlocking(SetupConductor.NextComponentAsync(), abortOnFail: true);
        }

        private void Skip()
        {
            BackgroundTask.RunNonBlocking(SetupConductor.SkipCurrentPhaseAsync(), abortOnFail: true);
        }

        private void UpdateState()
        {
            // Returns early until both the status and the speaker's friendly name exist, leaving
            // the buttons as they were.
            if (_xboxStatus is null || ProductInfo?.FriendlyName is not string speakerName)
            {
                return;
            }

            XboxConnectStatus connectStatus = _xboxStatus.ConnectStatus;
            XboxPairStatus pairStatus = _xboxStatus.PairStatus;

            // The Connected-and-Paired branch and the final else set identical text and button
            // state; only AlreadyPaired produces the other layout.
            if (connectStatus == XboxConnectStatus.Connected && pairStatus == XboxPairStatus.Paired)
            {
                BodyText = FeatureResources.XboxPairNormal.SafeFormat(speakerName);
                FooterViewModel.Primary.Text = FeatureResources.XboxPairButtonStart;
                FooterViewModel.Secondary.Text = FeatureResources.GeneralLater;
                _alreadyPaired = false;
                FooterViewModel.Primary.IsEnabled = _isEnabled;
                FooterViewModel.Secondary.IsEnabled = true;
                RaisePropertyChanged(nameof(IsEnabled));
            }
            else if (pairStatus == XboxPairStatus.AlreadyPaired)
            {
                // Break keywords are turned into new lines before the speaker name is formatted
                // into the text.
                BodyText = FeatureResources.XboxPairOverwritePairing.ReplaceBreakKeywordsWithNewLines().SafeFormat(speakerName);
                FooterViewModel.Primary.Text = FeatureResources.XboxPairButtonAllGood;
                FooterViewModel.Secondary.Text = FeatureResources.XboxPairButtonMakeNew;
                _alreadyPaired = true;
                FooterViewModel.Primary.IsEnabled = true;
                FooterViewModel.Secondary.IsEnabled = _isEnabled;
                RaisePropertyChanged(nameof(IsEnabled));
            }
            else
            {
                BodyText = FeatureResources.XboxPairNormal.SafeFormat(speakerName);
                FooterViewModel.Primary.Text = FeatureResources.XboxPairButtonStart;
                FooterViewModel.Secondary.Text = FeatureResources.GeneralLater;
                _alreadyPaired = false;
                FooterViewModel.Primary.IsEnabled = _isEnabled;
                FooterViewModel.Secondary.IsEnabled = true;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        private void OnAudioSourceChanged(object sender, AppAudioSources e)
        {
            // Only WIRED disables scanning; any other source re-enables it, and UpdateState
            // applies the change to the scan button.
            _isEnabled = e.AudioSource != AppAudioSource.WIRED;
            UpdateState();
        }
    }
}
