/*
 * One source row in product info details. It has a fixed Id and a name, listening mode and
 * reordering flag that raise change notifications.
 */
using OneApp.Core.Models;

namespace OneApp.ViewModels.Product.InfoDetails
{
	public class ProductInfoSourceItemViewModel : ViewModelBase
	{
		private string _name;
		private string _listeningMode;
		private bool _isReordering;

		public ProductInfoSourceItemViewModel(string id, string name, string mode)
		{
			Id = id;
			// The constructor goes through the property setters, so the initial values pass
			// through Set.
			Name = name;
			ListeningMode = mode;
		}

		public string Id { get; }

		public string Name 
		{
			get => _name; 
			set => Set(ref _name, value); 
		}

		public string ListeningMode 
		{
			get => _listeningMode; 
			set => Set(ref _listeningMode, value);
		}

		public bool IsReordering 
		{
			get => _isReordering; 
			set => Set(ref _isReordering, value);
		}
	}
}
