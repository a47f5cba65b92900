/*
 * A concrete, instantiable form of ButtonBaseViewModel that adds no members.
 */
namespace OneApp.Controls.ViewModels.Buttons;

public class ButtonViewModel : ButtonBaseViewModel
{
}
