/*
 * Turns the speakers of a listening position into slider cells that set each speaker's redirection
 * level. The cells are split into internal and external lists. The base class supplies the speaker
 * items, the product and SaveSpeakerGroup. Slider changes are written into the matching
 * SpeakerItem, then handed to a ThrottlingExecutor that calls SaveSpeakerSettingsAsync, which
 * saves the whole speaker group.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Core.Extensions;
using OneApp.Core.Helpers.ListeningPosition;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit
{
    internal class ListeningPositionEditRedirectionLevelPageModel : ListeningPositionEditListBasePageModel
    {
        private ThrottlingExecutor<int> _saveThrottler;

        public ListeningPositionEditRedirectionLevelPageModel(IProductList productList)
            : base(productList)
        {
            PageTitle = Strings.FeatureResources.ListeningPositionRedirectionLevel;
            _saveThrottler = new ThrottlingExecutor<int>(SaveSpeakerSettingsAsync, 1000, false);
        }

        /// <summary>
        /// Speakers with the Off role get no cell. Virtual outputs are skipped after their cell is
        /// built, and internal outputs are listed only when they support redirection level. Every
        /// other output goes to ExternalSpeakers.
        /// </summary>
        protected override void InitList(List<SpeakerItem> items, List<OutputSpeaker> outputs)
        {
            foreach (var item in items)
            {
                if (item.Role == SpeakerGroupMemberRole.Off)
                {
                    continue;
                }

                var cell = CreateCell(item);

                // Speakers of type "other" (any letter case) get a friendly name from their id,
                // falling back to an empty title.
                if (string.Equals(item.Type, "other", StringComparison.InvariantCultureIgnoreCase))
                {
                    cell.Title = SpeakerGroupIdHelper.GetFriendlyOtherName(item.Id) ?? string.Empty;
                }

                if (SpeakerGroupIdHelper.IsVirtualOutput(item.Id))
                {
                    continue;
                }

                if (SpeakerGroupIdHelper.IsInternalOutput(item.Id))
                {
                    if (SpeakerGroupIdHelper.InternalRedirectionLevelSupport(item.Id))
                    {
                        cell.ProductImageType = SpeakerGroupIdHelper.GetImageFromId(item.Id);
                        cell.ProductInfo = Product?.ProductInfo;
                        InternalSpeakers.Add(cell);
                    }
                }
                else
                {
                    ExternalSpeakers.Add(cell);
                }
            }

            base.InitList(items, outputs);
        }

        private SliderActionCellViewModel CreateCell(SpeakerItem output)
        {
            SliderActionCellViewModel cell;
            if (output.ProductInfo is { } productInfo)
            {
                // A speaker with product info is titled by its product name, using this product's
                // serial; otherwise the friendly name or, failing that, the type is used.
                cell = new SliderActionCellViewModel(productInfo.GetProductName(Product.ProductInfo.Serial), output.RoleText, productInfo);
            }
            else
            {
                cell = new SliderActionCellViewModel(output.FriendlyName ?? output.Type, output.RoleText, output.Type);
            }

            cell.StartSlidingCommand = new Command<SliderActionCellViewModel>(StartSliding);
            // The slider range is -100 to 6, shown in dB; for example, a value of -12 displays as
            // "-12 dB". A speaker with no stored level starts at 0.
            cell.MinValue = -100;
            cell.MaxValue = 6;
            cell.SetValueFunc = (int value) => $"{value} dB";
            cell.Value = output.RedirectionLevel ?? 0;
            cell.SliderValueChangedCommand = new Command<SliderActionCellViewModel>(SaveThrottler);
            // The SpeakerItem travels with the cell so the handlers can find which speaker a
            // slider belongs to.
            cell.IdentificationObject = output;
            cell.UpdateOnSlide = true;

            return cell;
        }

        private void StartSliding(SliderActionCellViewModel viewModel)
        {
            if (viewModel.IdentificationObject is SpeakerItem output)
            {
                // Starts a test sound on the speaker's channel when the user begins dragging.
                BackgroundTask.RunNonBlocking(Product.Output.StartStopSoundForChannelAsync(output.Id, true), true);
            }
        }

        private void SaveThrottler(SliderActionCellViewModel cell)
        {
            if (cell.IdentificationObject is SpeakerItem output)
            {
                // The level is stored on the SpeakerItem first, because the save writes the whole
                // speaker group rather than the single value passed to the throttler.
                output.RedirectionLevel = cell.Value;
                _saveThrottler.ChangeValue(cell.Value);
            }
        }

        private async void SaveSpeakerSettingsAsync(int value)
        {
            await SaveSpeakerGroup();
        }
    }
}
