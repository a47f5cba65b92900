/*
 * Holds the dispatched observable collection of media categories that an overview binds to; it
 * starts empty and can be replaced only from inside this class.
 */
using OneApp.Controls.Common;
using OneApp.Core.Models;

namespace OneApp.ViewModels.Media
{
  public class MediaOverviewContentViewModel : ControlViewModelBase
  {
    private DispatchedObservableCollection<MediaCategoryViewModelBase> _categories = [];

    public MediaOverviewContentViewModel()
    {
    }

    public DispatchedObservableCollection<MediaCategoryViewModelBase> Categories
    {
      get => _categories;
      private set => Set(ref _categories, value);
    }
  }
}
