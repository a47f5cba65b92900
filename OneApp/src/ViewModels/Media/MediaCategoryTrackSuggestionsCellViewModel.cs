/*
 * A titled category cell listing track suggestion rows. The items are copied once into a
 * DispatchedObservableCollection, and the property always returns that same collection instance.
 */
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Media;
using OneApp.Sources.Shared.Models;

namespace OneApp.ViewModels.Media;
public class MediaCategoryTrackSuggestionsCellViewModel : MediaCategoryViewModelBase
{
		public MediaCategoryTrackSuggestionsCellViewModel(string title, MediaDataTypesEnum mediaDataTypesEnum, IEnumerable<MediaListItemCellViewModelBase> items, string contentIdOrPath) : base(title, mediaDataTypesEnum, contentIdOrPath)
		{
				Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(items);
		}

		public DispatchedObservableCollection<MediaListItemCellViewModelBase> Items { get; }
}
