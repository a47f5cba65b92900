/*
 * Adds no members of its own. It combines the MediaItemViewModelBase behaviour with the
 * ICategoryInnerItem interface.
 */
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.Common;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.Pages;
using OneApp.Core.Interfaces.Playback;
using OneApp.Sources.Shared.Models;
using FeatureResources = OneApp.Strings.FeatureResources;

namespace OneApp.ViewModels.Media;

public class MediaGridItemCellViewModel : MediaItemViewModelBase, ICategoryInnerItem
{
}
