/*
 * Holds the contents of a media details page, either as a flat Items sequence or as Groups.
 * AreItemsGrouped decides which one applies. Both setters store the value either way but log an
 * error when it does not match the current mode. GetAllItems reads the active source to collect
 * the page's tracks.
 */
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models;
using OneApp.Logging;
using OneApp.Sources.Shared.Models;

namespace OneApp.ViewModels.Media;

public class MediaDetailsCollectionViewModel : ControlViewModelBase
{
		private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaDetailsCollectionViewModel));
		private bool _areItemsGrouped;
		private IEnumerable<IMediaDetailsItem> _items = new List<IMediaDetailsItem>();
		private DispatchedObservableCollection<MediaDetailsGroup> _groups = new DispatchedObservableCollection<MediaDetailsGroup>();

		public MediaDetailsCollectionViewModel()
		{
				HeaderVM = new MediaDetailsHeaderViewModel();
		}

		public bool AreItemsGrouped
		{
				get => _areItemsGrouped;
				set => Set(ref _areItemsGrouped, value);
		}

		public MediaDetailsHeaderViewModel HeaderVM { get; }
		
		public IEnumerable<IMediaDetailsItem> Items
		{
				get => _items;
				set
				{
						Set(ref _items, value);
						// The check reads the mode at assignment time, so AreItemsGrouped should
						// be set before Items or Groups.
						if (AreItemsGrouped) _logger.Error("Groups should be used instead of Items");
				}
		}

		public DispatchedObservableCollection<MediaDetailsGroup> Groups
		{
				get => _groups;
				set
				{
						Set(ref _groups, value);
						if (!AreItemsGrouped) _logger.Error("Items should be used instead of Groups");
				}
		}

		/// <summary>
		/// In grouped mode only groups of type Tracks contribute. If any data source is not an
		/// ITrack, the cast throws and the whole result becomes an empty list rather than a partial
		/// one.
		/// </summary>
		public IEnumerable<ITrack> GetAllItems()
		{
				try
				{
						if (_areItemsGrouped)
						{
								return Groups
										.Where(x => x.GroupType is MediaDetailsGroupType.Tracks)
										.SelectMany(x => x.Select(a => a.DataSource))
										.Cast<ITrack>()
										.ToList();
						}

						// Flat mode expects every item to be a MediaListItemCellViewModelBase. Any
						// other item type also ends in the empty list.
						return Items
								.Cast<MediaListItemCellViewModelBase>()
								.Select(x => x.DataSource)
								.Cast<ITrack>()
								.ToList();
				}
				catch (InvalidCastException e)
				{
						_logger.Error(e, "Failed to cast media detials data source to ITrack");
						return new List<ITrack>();
				}
		}
}
