/*
 * Declares a Grid subclass that adds no members of its own.
 */
namespace OneApp.Views.Dialogs;
public class DialogView:Grid
{
   
}
