/*
 * Shows and changes a product's speaker sensitivity, which has two parts: a bracket type picked
 * from a two-item sheet and an on/off switch. OnViewInitializedAsync resolves the product, shows a
 * placeholder label and starts an unawaited read that fills both cells. The switch handler is
 * attached on load and detached on unload. Both the switch and the sheet write through
 * UpdateSpeakerSensitivityAsync on a background task. The two Convert overloads map bracket labels
 * to and from SpeakerSensitivityOption and SpeakerSensitivityType.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Enums.ProductControl.SoundControl;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Sound;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.ProductControl.SoundControl
{
    public class EdgeSoundSensitivityPageModel : FixedArchetypeModel
    {
        public const string ParameterKey = "ParameterKey";

        private IProductList _productList;
        private string _productJabberId;
        private IProduct _product;
        private INotificationManager _notificationManager;
        private ISheetManager _sheetManager;

        /// <summary>
        /// These label strings are both the sheet items and the values Convert compares against, so
        /// the sheet's result must equal one of them exactly to be recognized.
        /// </summary>
        private string _boBracket = FeatureResources.BracketTypeBOLabel;
        private string _thirdPartyBracket = FeatureResources.BracketType3rdLabel;
        private CommandActionCellViewModel _bracketTypeCell;
        private SwitchActionCellViewModel _localVolumeCell;

        public EdgeSoundSensitivityPageModel(IProductList productList, INotificationManager notificationManager, ISheetManager sheetManager)
        {
            PageTitle = FeatureResources.PageTitleVolumeControlByRoll;

            _productList = productList;
            _notificationManager = notificationManager;
            _sheetManager = sheetManager;
            _bracketTypeCell = new CommandActionCellViewModel(FeatureResources.BracketTypeLabel, new RelayCommand(OpenBracketTypeSheetAsync));
            _localVolumeCell = new SwitchActionCellViewModel(FeatureResources.VolumeControlSwitchLabel);
        }

        public CommandActionCellViewModel BracketTypeCell => _bracketTypeCell;

        public SwitchActionCellViewModel LocalVolumeCell => _localVolumeCell;

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            _productJabberId = parameters[ParameterKey];
            _product = _productList.ResolveByJabberId(_productJabberId);
            // The placeholder stays in place if the product is null or the read fails or returns
            // null.
            _bracketTypeCell.InfoValue = FeatureResources.ProductControlDetermining;

            if (_product != null)
            {
                // This read is not awaited, so initialization finishes while the product query is
                // still pending.
                LoadSpeakerSensitivityAsync();
            }

            return base.OnViewInitializedAsync(parameters);
        }

        protected override Task OnDerivedLoadAsync()
        {
            _localVolumeCell.ValueChanged += OnLocalVolumeValueChanged;

            return base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            _localVolumeCell.ValueChanged -= OnLocalVolumeValueChanged;

            return base.OnDerivedUnloadAsync();
        }

        private void OnLocalVolumeValueChanged(object sender, bool e)
        {
            // The new state comes from the cell's Value, not the event argument: true maps to
            // SpeakerSensitivityEnabled and false to SpeakerSensitivityDisabled.
            BackgroundTask.RunNonBlocking(UpdateSpeakerSensitivityAsync(_localVolumeCell.Value ? SpeakerSensitivityOption.SpeakerSensitivityEnabled : SpeakerSensitivityOption.SpeakerSensitivityDisabled), abortOnFail: true);
        }

        private async void OpenBracketTypeSheetAsync()
        {
            var options = new List<string> { _boBracket, _thirdPartyBracket };

            // A null or empty result, as when the sheet is dismissed, sends no update.
            var bracketType = await _sheetManager.DisplaySelectListAsync(string.Empty, options, string.Empty);

            if (!string.IsNullOrEmpty(bracketType))
            {
                BackgroundTask.RunNonBlocking(UpdateSpeakerSensitivityAsync(Convert(bracketType)), abortOnFail: true);
            }
        }

        private async Task UpdateSpeakerSensitivityAsync(SpeakerSensitivityOption option)
        {
            try
            {
                var success = await _product.Volume.UpdateSpeakerSensitivityAsync(option);

                // Only the two bracket options change the label, and the label is set even when
                // the product reports failure. Enable and disable options leave the label as it
                // is.
                switch (option)
                {
                    case SpeakerSensitivityOption.SpeakerSensitivityB2B:
                        _bracketTypeCell.InfoValue = _boBracket;
                        break;

                    case SpeakerSensitivityOption.SpeakerSensitivityOther:
                        _bracketTypeCell.InfoValue = _thirdPartyBracket;
                        break;
                }

                if (!success)
                {
                    _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.BnrUpdateGenericMessage));
                }
            }
            catch (Exception e)
            {
                _logger.Warn($"Unable to update sensitivitiy setting {e}");
            }
        }

        private async void LoadSpeakerSensitivityAsync()
        {
            try
            {
                var sensitivity = await _product.Volume.GetSpeakerSensitivityAsync();

                // A null result leaves both cells unchanged.
                if (sensitivity != null)
                {
                    _bracketTypeCell.InfoValue = Convert(sensitivity.Type);
                    _localVolumeCell.Value = sensitivity.Enabled;
                }
            }
            catch (Exception e)
            {
                _logger.Warn($"Unable to get sensitivitiy setting {e}");
            }
        }

        private SpeakerSensitivityOption Convert(string bracketType)
        {
            // Any label other than the two known ones falls back to SpeakerSensitivityB2B.
            return bracketType switch
            {
                _ when bracketType == _boBracket => SpeakerSensitivityOption.SpeakerSensitivityB2B,
                _ when bracketType == _thirdPartyBracket => SpeakerSensitivityOption.SpeakerSensitivityOther,
                _ => SpeakerSensitivityOption.SpeakerSensitivityB2B,
            };
        }

        private string Convert(SpeakerSensitivityType type)
        {
            // Types other than BrakeToBrake and Other are shown as the literal text "...".
            return type switch
            {
                SpeakerSensitivityType.BrakeToBrake => _boBracket,
                SpeakerSensitivityType.Other => _thirdPartyBracket,
                _ => $"...",
            };
        }
    }
}
