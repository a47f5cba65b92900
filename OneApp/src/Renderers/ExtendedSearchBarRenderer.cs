/*
 * SearchBar subclass that adds no behaviour of its own.
 */
using Xamarin.Forms;


namespace OneApp.Renderers
{
  public class ExtendedSearchBarRenderer : SearchBar
  {
    public ExtendedSearchBarRenderer()
    {

    }
  }
}
