/*
 * Shows a slider per speaker for setting its level (gain) in half-decibel steps, and saves the
 * speaker group through SaveSpeakerGroup. InitList sorts visible speakers into the external and
 * internal lists before handing over to the base implementation. Calibration noise plays on a
 * speaker while its slider is being dragged. Each slider change writes the gain into that
 * speaker's item and feeds a throttler whose callback saves the whole group.
 */
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.ExpandingIconTextCell;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Helpers.ListeningPosition;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.Speakers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using OneApp.VisualHelpers.ImageTypes;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit
{
    internal class ListeningPositionEditLevelPageModel : ListeningPositionEditListBasePageModel
    {
        private ThrottlingExecutor<int> _saveThrottler;

        public ListeningPositionEditLevelPageModel(IProductList productList) : base(productList)
        {
            PageTitle = FeatureResources.ListeningPositionSpeakerLevel;

            // Every slider change feeds this throttler, so continuous sliding does not have to
            // write the group once per step.
            _saveThrottler = new(SaveSpeakerSettingsAsync, 1000);
            HeaderBodyText = new() { Text = FeatureResources.ListeningPositionSpeakerLevelDescription };
        }

        public BodyTextViewModel HeaderBodyText { get; }

        /// <summary>
        /// Internal outputs are added straight to InternalSpeakers here; they are not held behind a
        /// toggle as on the distance page. Virtual outputs still get a cell built but are never
        /// listed.
        /// </summary>
        protected override void InitList(List<SpeakerItem> items, List<OutputSpeaker> outputs)
        {
            foreach (var output in items)
            {
                if (output.Role == SpeakerGroupMemberRole.Hidden)
                {
                    continue;
                }
                var cell = CreateCell(output);

                if (string.Equals(output.Type, "other", StringComparison.InvariantCultureIgnoreCase))
                {
                    cell.Title = SpeakerGroupIdHelper.GetFriendlyOtherName(output.Id) ?? string.Empty;
                }

                if (SpeakerGroupIdHelper.IsVirtualOutput(output.Id))
                {
                    continue;
                }

                if (SpeakerGroupIdHelper.IsInternalOutput(output.Id))
                {
                    cell.ProductImageType = SpeakerGroupIdHelper.GetImageFromId(output.Id);
                    cell.ProductInfo = Product?.ProductInfo;
                    InternalSpeakers.Add(cell);
                }
                else
                {
                    ExternalSpeakers.Add(cell);
                }
            }

            base.InitList(items, outputs);
        }

        /// <summary>
        /// Slider units are half decibels, so the range -48 to 12 covers -24.0 dB to 6.0 dB, and a
        /// raw value of -7 displays as "-3.5 dB". The starting value is Gain × 2, truncated toward
        /// zero by the int cast: a gain of 1.25 becomes 2 and shows "1.0 dB". A null gain starts at
        /// 0.
        /// </summary>
        private SliderActionCellViewModel CreateCell(SpeakerItem output)
        {
            SliderActionCellViewModel cell;
            if (output.ProductInfo is { } productInfo)
            {
                cell = new(productInfo.GetProductName(Product.ProductInfo.Serial), output.RoleText, productInfo);
            }
            else
            {
                cell = new(output.FriendlyName ?? output.Type, output.RoleText, output.Type);
            }

            cell.StartSlidingCommand = new Command<SliderActionCellViewModel>(StartSliding);
            cell.StopSlidingCommand = new Command<SliderActionCellViewModel>(StopSliding);
            cell.MinValue = -48;
            cell.MaxValue = 12;
            cell.SetValueFunc = (int value) => string.Format("{0} dB", (value / 2f).ToString("0.0"));
            cell.Value = (int)((output?.Gain ?? 0) * 2);
            cell.SliderValueChangedCommand = new Command<SliderActionCellViewModel>(SaveThrottler);
            cell.IdentificationObject = output;
            cell.UpdateOnSlide = true;
            return cell;
        }

        /// <summary>
        /// Calibration noise is switched on when sliding starts and off again in StopSliding. Both
        /// calls go through BackgroundTask.RunNonBlocking and are not awaited here.
        /// </summary>
        private void StartSliding(SliderActionCellViewModel viewModel)
        {
            if (viewModel.IdentificationObject is SpeakerItem speaker)
            {
                BackgroundTask.RunNonBlocking(Product.Output.ToggleCalibrationNoiseAsync(speaker.Id, true), true);
            }
        }

        private void StopSliding(SliderActionCellViewModel viewModel)
        {
            if (viewModel.IdentificationObject is SpeakerItem speaker)
            {
                BackgroundTask.RunNonBlocking(Product.Output.ToggleCalibrationNoiseAsync(speaker.Id, false), true);
            }
        }

        /// <summary>
        /// Converts back from half-dB slider units before signalling the throttler; for example,
        /// slider value 5 stores a Gain of 2.5. The raw slider value passed along is ignored by the
        /// save callback.
        /// </summary>
        private void SaveThrottler(SliderActionCellViewModel cell)
        {
            if (cell.IdentificationObject is SpeakerItem output)
            {
                output.Gain = cell.Value / 2f;
                _saveThrottler.ChangeValue(cell.Value);
            }
        }

        /// <summary>
        /// Throttler callback that saves the whole group through SaveSpeakerGroup, ignoring the
        /// value argument.
        /// </summary>
        private async void SaveSpeakerSettingsAsync(int value)
        {
            await SaveSpeakerGroup();
        }
    }
}
