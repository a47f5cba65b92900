/*
 * A radio option that pairs a display name and optional information text with the ConnectMode it
 * stands for.
 */
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.ViewModels.Media.Base;

namespace OneApp.ViewModels.Product.StereoPairing
{
	public class FunctionChoiceViewModel : RadioSelectableViewModelBase
	{
		public FunctionChoiceViewModel(ConnectMode choice, string name, string information = "") : base(name, information)
		{
			Choice = choice;
		}

		public ConnectMode Choice { get; }
	}
}
