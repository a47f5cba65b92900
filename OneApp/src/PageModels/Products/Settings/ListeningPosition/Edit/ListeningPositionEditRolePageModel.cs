/*
 * Lists a product's speakers so the user can give each one a role. On load it turns on the
 * output's force-on mode and starts an 18-second repeating timer that sends that mode again; on
 * unload it turns the mode off and stops the timer. InitList sorts the speakers into virtual,
 * internal and external cells. Tapping a cell starts the channel sound for an external speaker and
 * opens a role sheet. It then takes the chosen role from any internal speaker that already held it
 * and saves the speaker group, updating the cell text only when the save succeeds.
 */
using System.Runtime.CompilerServices;
using System.Timers;
using Microsoft.Maui.Controls;
using OneApp.Application.Factories;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Helpers.ListeningPosition;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Interfaces;
using OneApp.Strings;
using Timer = System.Timers.Timer;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

internal class ListeningPositionEditRolePageModel : ListeningPositionEditListBasePageModel
{
    /// <summary>
    /// Fires every 18000 ms while the page is loaded, and each tick sends force-on mode again so it
    /// stays active.
    /// </summary>
    private readonly Timer _timer;
    private readonly ISheetManager _sheetManager;
    /// <summary>
    /// Holds the speakers kept after filtering in InitList; it stays null until InitList runs, and
    /// CheckInternalRoles searches it.
    /// </summary>
    private List<SpeakerItem> _items = null;

    public ListeningPositionEditRolePageModel(
        IProductList productList,
        ISheetManager sheetManager) : base(productList)
    {
        PageTitle = FeatureResources.SpeakerRoles;
        _sheetManager = sheetManager;

        _timer = new Timer(18000)
        {
            AutoReset = true
        };

        BodyText = new BodyTextViewModel
        {
            Text = FeatureResources.SetRolesDescriptionForRoleSelection,
            MetaText = FeatureResources.SetRolesDescriptionMeta
        };
    }

    public BodyTextViewModel BodyText { get; }

    protected override async Task OnDerivedLoadAsync()
    {
        if (Product != null)
        {
            await Product.Output.UpdateForceOnModeAsync(true);
        }

        // Load attaches the handler and unload detaches it, so the two must come in pairs; two
        // loads without an unload would run the handler twice per tick.
        _timer.Enabled = true;
        _timer.Elapsed += OnFadeInOutTimerElapsed;
        await base.OnDerivedLoadAsync();
    }

    protected override async Task OnDerivedUnloadAsync()
    {
        if (Product != null)
        {
            await Product.Output.UpdateForceOnModeAsync(false);
        }

        _timer.Enabled = false;
        _timer.Elapsed -= OnFadeInOutTimerElapsed;
        await base.OnDerivedUnloadAsync();
    }

    protected override void InitList(List<SpeakerItem> items, List<OutputSpeaker> outputs)
    {
        // Cells are built from the filtered list, but the base class still receives the unfiltered
        // items and outputs.
        _items = items.RemoveUnusedDisconnectedSpeakers(outputs);
        foreach (var speakerItem in _items)
        {
            // On EZ4 products the speakers with ids shape_l and shape_r get no cell at all.
            if (Product?.ProductType.Equals(ProductTypeFactory.AllProducts.EZ4) is true)
            {
                if (speakerItem.Id is "shape_l" or "shape_r")
                {
                    continue;
                }
            }

            // The name falls back from FriendlyName to Type, and a present ProductInfo overrides
            // both, using the host product's serial.
            var name = speakerItem.FriendlyName ?? speakerItem.Type;

            if (speakerItem.ProductInfo is { } info)
            {
                name = info.GetProductName(Product.ProductInfo.Serial);
            }

            var speakerItemCell = new
                CommandActionCellViewModel(name, new Command<CommandActionCellViewModel>(OpenRoleSelection))
                {
                    ProductInfo = speakerItem.ProductInfo,
                    InfoValue = speakerItem.Role.ToRoleString(),
                    ExternalSpeakerAsString = speakerItem.Type,
                    IdentificationObject = speakerItem
                };

            // Speakers whose type is other, in any letter case, get a title derived from their id
            // instead.
            if (string.Equals(speakerItem.Type, "other", StringComparison.InvariantCultureIgnoreCase))
            {
                speakerItemCell.Title = SpeakerGroupIdHelper.GetFriendlyOtherName(speakerItem.Id);
            }

            // Virtual and internal outputs show the host product's image and info; every other
            // speaker goes to the external list.
            if (SpeakerGroupIdHelper.IsVirtualOutput(speakerItem.Id))
            {
                speakerItemCell.ProductImageType = SpeakerGroupIdHelper.GetImageFromId(speakerItem.Id);
                speakerItemCell.ProductInfo = Product?.ProductInfo;
                VirtualSpeakers.Add(speakerItemCell);
            }
            else if (SpeakerGroupIdHelper.IsInternalOutput(speakerItem.Id))
            {
                speakerItemCell.ProductImageType = SpeakerGroupIdHelper.GetImageFromId(speakerItem.Id);
                speakerItemCell.ProductInfo = Product?.ProductInfo;
                InternalSpeakers.Add(speakerItemCell);
            }
            else
            {
                ExternalSpeakers.Add(speakerItemCell);
            }
        }

        base.InitList(items, outputs);
    }

    private async void OpenRoleSelection(CommandActionCellViewModel speakerItemCell)
    {
        if (speakerItemCell.IdentificationObject is not SpeakerItem speakerItem)
        {
            return;
        }

        // Internal and virtual outputs skip the channel sound; an external speaker has its sound
        // started before the sheet opens.
        if (!SpeakerGroupIdHelper.IsInternalOutput(speakerItem.Id) &&
            !SpeakerGroupIdHelper.IsVirtualOutput(speakerItem.Id))
        {
            await Product.Output.StartStopSoundForChannelAsync(speakerItem.Id, true);
        }

        // A null list is passed when the product is not EZ4; EZ4 products are offered four roles,
        // the last given only by its number.
        List<SpeakerGroupMemberRole> roles = null;
        if (Product?.ProductType?.Equals(ProductTypeFactory.AllProducts.EZ4) is true)
        {
            roles =
            [
                SpeakerGroupMemberRole.Mono, SpeakerGroupMemberRole.LowFrequencyEffects,
                SpeakerGroupMemberRole.Surround, (SpeakerGroupMemberRole)21
            ];
        }

        SpeakerGroupMemberRole? result =
            await _sheetManager.DisplaySpeakerRoleSheetAsync(speakerItem, speakerItem.Role, _sheetManager, roles);
        // When no role comes back, nothing is changed or saved.
        if (result is not { } selectedRole)
        {
            return;
        }

        // The role is written to the item first, because CheckInternalRoles and the save both read
        // the updated item.
        speakerItem.Role = selectedRole;

        CheckInternalRoles(speakerItem, selectedRole);

        if (await SaveSpeakerGroup())
        {
            speakerItemCell.InfoValue = selectedRole.ToRoleString();
        }
    }

    /// <summary>
    /// When a non-internal speaker takes a role, the first internal output already holding that
    /// role is reset to Unknown and its cell text is updated. For example, giving Surround to an
    /// external speaker while an internal output is Surround leaves that internal output Unknown.
    /// Editing an internal speaker returns at once, so internal speakers never displace each other
    /// here.
    /// </summary>
    private void CheckInternalRoles(SpeakerItem speakerItem, SpeakerGroupMemberRole role)
    {
        if (_items is null || SpeakerGroupIdHelper.IsInternalOutput(speakerItem.Id))
        {
            return;
        }

        var outputWithNewRole =
            _items.FirstOrDefault(x => x.Role == role && SpeakerGroupIdHelper.IsInternalOutput(x.Id));
        // Cells are matched by reference to the SpeakerItem stored in IdentificationObject.
        var cell = InternalSpeakers.Cast<CommandActionCellViewModel>()
            .FirstOrDefault(x => x.IdentificationObject == outputWithNewRole);

        if (outputWithNewRole is null || cell is null)
        {
            return;
        }

        outputWithNewRole.Role = SpeakerGroupMemberRole.Unknown;
        cell.InfoValue = outputWithNewRole.Role.ToRoleString();
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this runs off the UI thread.
    /// </summary>
    private async void OnFadeInOutTimerElapsed(object? sender, EventArgs e)
    {
        if (Product != null)
        {
            await Product.Output.UpdateForceOnModeAsync(true);
        }
    }
}
