/*
 * Describes a source entry with an id, titles, categories and an image type. It is visible only
 * when the image type is not None. These properties do not raise change notifications.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Models.Images;
using OneApp.PageModels.Base;

namespace OneApp.ViewModels.Product.InfoDetails
{
	public class SourceItemViewModel : BindableViewModelBase
	{
		public SourceItemViewModel()
		{
			// The command is created once here and wraps OpenSourceItem.
			OpenSourceItemCommand = new RelayCommand<object>(OpenSourceItem);
		}

		public ICommand OpenSourceItemCommand { get; }

		public string Id { get; set; }
		public string Title { get; set; }
		public string SubTitle { get; set; }
		public List<string> Categories { get; set;  }
		public ImageType ImageType { get; set; }
		public bool IsVisible => ImageType != ImageType.None;

		private void OpenSourceItem(object obj)
		{
		}
	}
}
