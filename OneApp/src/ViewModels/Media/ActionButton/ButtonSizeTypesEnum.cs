/*
 * Sizes whose values are parts of 20: Full is 20, Half is 10, TwoFifths is 8 (2/5 of 20), Fourth
 * is 5 and Fifth is 4. Compare sizes by value, not by declaration order.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core;
using OneApp.Core.Models.TeleMore;
using OneApp.Sources.Shared.Models.Media;
using OneApp.ViewModels.Media.HomeMedia;
using DlnaMediaItem = OneApp.Sources.Dlna.Models.MediaItem;
using LocalMediaItem = OneApp.Sources.Dlna.Models.LocalMediaItem;
using PfuMediaItem = OneApp.Core.Models.TeleMore.PfuMediaItem;

namespace OneApp.ViewModels.Media.ActionButton;

public enum ButtonSizeTypesEnum
{
    Full = 20,
    Half = 10,
    TwoFifths = 8,
    Fifth = 4,
    Fourth = 5
}
