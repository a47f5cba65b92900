/*
 * A cell for one home media item. It is created with the default home media image set as its local
 * image.
 */
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Models.Images;

namespace OneApp.ViewModels.Media.Cells;

    public class MediaHomeMediaCellViewModel : MediaItemViewModelBase, ICategoryInnerItem
    {
        public MediaHomeMediaCellViewModel()
            : base()
        {
            ImageVM.LocalImageType = ImageType.DefaultHomeMedia;
        }
    }
