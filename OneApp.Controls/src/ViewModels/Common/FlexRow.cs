/*
 * A row of flex items whose CharacterCount sums their text lengths; an empty row gives 0.
 */
namespace OneApp.Controls.ViewModels.Common;

public class FlexRow : List<FlexItemViewModel>
{
    public int CharacterCount
    {
        get
        {
            return this.Select(x => x.Text.Length).Sum();
        }
    }
}
