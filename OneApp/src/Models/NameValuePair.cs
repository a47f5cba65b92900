/*
 * Plain pair of a string name and a string value.
 */
namespace OneApp.Models
{
  public class NameValuePair
  {
    public string Name { get; set; }

    public string Value { get; set; }
  }
}
