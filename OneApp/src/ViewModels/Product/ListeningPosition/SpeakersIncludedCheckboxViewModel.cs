/*
 * A checkbox action cell that also carries a speaker type string, which defaults to empty.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;

namespace OneApp.ViewModels.Product.ListeningPosition;

public class SpeakersIncludedCheckboxViewModel : CheckboxActionCellViewModel
{
	public string SpeakerType { get; set; } = string.Empty;

	public SpeakersIncludedCheckboxViewModel(string title, bool checkedValue = false) : base(title, checkedValue)
	{
	}
}
